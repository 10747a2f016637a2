namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Wrapper of FrmSplashScreen
    /// </summary>
    internal interface IFrmSplashScreenAdapter
    {
        /// <summary>
        /// Wrapper of FrmSplashScreen.HideSplashScreen
        /// </summary>
        void HideSplashScreen();
    }
}
