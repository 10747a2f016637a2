using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// Holds back the layout of a control while it is filled, then lays it out and redraws it once.
    /// Calls nest like SuspendLayout and ResumeLayout.
    /// </summary>
    public static class DrawingControl
    {
        public static void SuspendDrawing(Control control)
        {
            control.SuspendLayout();
        }

        public static void ResumeDrawing(Control control)
        {
            control.ResumeLayout(true);
            control.Invalidate(true);
        }
    }
}
