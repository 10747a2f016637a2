namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// API to configure Application
    /// </summary>
    internal interface IApplicationAdapter
    {
        /// <summary>
        /// Wrapper of Application.Run
        /// </summary>
        /// <param name="frmMain">The main form</param>
        void Run(IFrmMainAdapter frmMain);

        /// <summary>
        /// Wrapper of Application.Exit
        /// </summary>
        void Exit();
    }
}
