// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Where a style control's parts go; recalculated before each paint.</summary>
    public class BaseStyleControlViewInfo
    {
        public BaseStyleControlViewInfo(BaseStyleControl owner)
        {
            OwnerControl = owner;
        }

        public BaseStyleControl OwnerControl { get; private set; }

        /// <summary>The mouse position in the owner's client coordinates.</summary>
        public Point MousePosition
        {
            get { return OwnerControl.IsHandleCreated ? OwnerControl.PointToClient(Control.MousePosition) : new Point(-10000, -10000); }
        }

        public Rectangle ClientRect { get; protected set; }

        /// <summary>The text shown; read once per paint, after the layout.</summary>
        public virtual string DisplayText
        {
            get { return OwnerControl.Text; }
        }

        public virtual void CalcViewInfo(Graphics graphics)
        {
            var r = OwnerControl.ClientRectangle;
            var padding = OwnerControl.Padding;
            ClientRect = new Rectangle(r.X + padding.Left, r.Y + padding.Top, System.Math.Max(0, r.Width - padding.Horizontal), System.Math.Max(0, r.Height - padding.Vertical));
        }
    }
}
