// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.Utils
{
    /// <summary>A panel that pops up over the top of its owner control and hides again.</summary>
    public class FlyoutPanel : PanelControl
    {
        public FlyoutPanel()
        {
            Visible = false;
        }

        /// <summary>The control the panel shows over; its parent when not set.</summary>
        public Control OwnerControl { get; set; }

        public bool IsPopupOpen
        {
            get { return Visible; }
        }

        public void ShowPopup()
        {
            var owner = OwnerControl ?? Parent;
            if (owner != null)
            {
                if (Parent == null)
                {
                    owner.Controls.Add(this);
                }
                var location = owner == Parent ? Point.Empty : Parent.PointToClient(owner.PointToScreen(Point.Empty));
                Bounds = new Rectangle(location.X + (owner.Width - Width) / 2, location.Y, Width, Height);
            }
            Visible = true;
            BringToFront();
        }

        public void HidePopup()
        {
            Visible = false;
        }
    }
}
