using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    internal class ApplicationAdapter : IApplicationAdapter
    {
        public void Run(IFrmMainAdapter frmMain)
        {
            // This blocks the calling thread in the message loop until the main form closes.
            Application.Run(frmMain.InnerFrmMain);
        }

        public void Exit()
        {
            Application.Exit();
        }
    }
}
