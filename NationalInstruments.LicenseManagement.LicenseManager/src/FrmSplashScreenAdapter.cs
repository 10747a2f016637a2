using NationalInstruments.LicenseManagement.LicenseManager.View;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// This lets RunApplication receive a substitute in place of the static splash screen.
    /// </summary>
    internal class FrmSplashScreenAdapter : IFrmSplashScreenAdapter
    {
        public void HideSplashScreen()
        {
            FrmSplashScreen.HideSplashScreen();
        }
    }
}
