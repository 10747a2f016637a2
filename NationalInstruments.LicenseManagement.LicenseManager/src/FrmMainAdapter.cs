using NationalInstruments.LicenseManagement.LicenseManager.View;
using System;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    internal class FrmMainAdapter : IFrmMainAdapter, IDisposable
    {
        public FrmMainAdapter(FrmMain frmMain)
        {
            this.InnerFrmMain = frmMain;
        }

        public FrmMain InnerFrmMain { get; }

        /// <summary>
        /// The adapter owns the wrapped form, so disposing the adapter also disposes the form.
        /// </summary>
        public void Dispose()
        {
            this.InnerFrmMain.Dispose();
        }
    }
}
