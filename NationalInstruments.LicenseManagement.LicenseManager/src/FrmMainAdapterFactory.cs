using NationalInstruments.LicenseManagement.LicenseManager.View;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    internal class FrmMainAdapterFactory : IFrmMainAdapterFactory
    {
        /// <summary>
        /// Each call builds a new main form; the adapter returned owns it.
        /// </summary>
        public IFrmMainAdapter Create()
        {
            return new FrmMainAdapter(new FrmMain());
        }
    }
}
