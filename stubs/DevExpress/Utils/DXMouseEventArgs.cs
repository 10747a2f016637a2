// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Mouse event data a handler can mark as used.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }

        /// <summary>True once a handler used the event, so default handling is skipped.</summary>
        public bool Handled { get; set; }
    }
}
