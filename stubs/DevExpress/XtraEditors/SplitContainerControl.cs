// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.SplitContainer;

namespace DevExpress.XtraEditors.SplitContainer
{
    /// <summary>One side of a split container.</summary>
    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel()
        {
            BorderStyle = BorderStyles.NoBorder;
        }

        /// <summary>The smallest width (or height) the splitter leaves this panel.</summary>
        [DefaultValue(0)]
        public int MinSize { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Two panels side by side (or one above the other) with a splitter the user drags.</summary>
    public class SplitContainerControl : BaseControl, ISupportInitialize
    {
        private const int SplitterWidth = 6;
        private int splitterPosition = 100;
        private bool horizontal = true;
        private int dragOffset = -1;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Name = "Panel1" };
            Panel2 = new SplitGroupPanel { Name = "Panel2" };
            Controls.Add(Panel1);
            Controls.Add(Panel2);
        }

        public event EventHandler SplitterPositionChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SplitGroupPanel Panel1 { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SplitGroupPanel Panel2 { get; private set; }

        /// <summary>True: the panels are side by side; false: one above the other.</summary>
        [DefaultValue(true)]
        public bool Horizontal
        {
            get { return horizontal; }
            set { horizontal = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>The width (or height) of the first panel.</summary>
        public int SplitterPosition
        {
            get { return splitterPosition; }
            set
            {
                int position = Math.Max(0, value);
                if (position == splitterPosition)
                {
                    return;
                }
                splitterPosition = position;
                PerformLayout();
                Invalidate();
                SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }

        private Rectangle SplitterBounds
        {
            get
            {
                var r = DisplayRectangle;
                int position = ClampedPosition(splitterPosition);
                return horizontal
                    ? new Rectangle(r.X + position, r.Y, SplitterWidth, r.Height)
                    : new Rectangle(r.X, r.Y + position, r.Width, SplitterWidth);
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = ClientRectangle;
                var padding = Padding;
                return new Rectangle(r.X + padding.Left, r.Y + padding.Top, Math.Max(0, r.Width - padding.Horizontal), Math.Max(0, r.Height - padding.Vertical));
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            var r = DisplayRectangle;
            var splitter = SplitterBounds;
            if (horizontal)
            {
                Panel1.Bounds = new Rectangle(r.X, r.Y, splitter.X - r.X, r.Height);
                Panel2.Bounds = new Rectangle(splitter.Right, r.Y, Math.Max(0, r.Right - splitter.Right), r.Height);
            }
            else
            {
                Panel1.Bounds = new Rectangle(r.X, r.Y, r.Width, splitter.Y - r.Y);
                Panel2.Bounds = new Rectangle(r.X, splitter.Bottom, r.Width, Math.Max(0, r.Bottom - splitter.Bottom));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var splitter = SplitterBounds;
            e.Graphics.FillRectangle(SystemBrushes.Control, splitter);
            var center = horizontal ? splitter.X + splitter.Width / 2 : splitter.Y + splitter.Height / 2;
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                if (horizontal)
                {
                    e.Graphics.DrawLine(pen, center, splitter.Y, center, splitter.Bottom);
                }
                else
                {
                    e.Graphics.DrawLine(pen, splitter.X, center, splitter.Right, center);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && SplitterBounds.Contains(e.Location))
            {
                dragOffset = (horizontal ? e.X - SplitterBounds.X : e.Y - SplitterBounds.Y);
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = dragOffset >= 0 || SplitterBounds.Contains(e.Location) ? (horizontal ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
            if (dragOffset >= 0)
            {
                var r = DisplayRectangle;
                SplitterPosition = ClampedPosition(horizontal ? e.X - r.X - dragOffset : e.Y - r.Y - dragOffset);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragOffset = -1;
            Capture = false;
        }

        private int ClampedPosition(int position)
        {
            var r = DisplayRectangle;
            int length = horizontal ? r.Width : r.Height;
            int max = Math.Max(0, length - SplitterWidth - Panel2.MinSize);
            return Math.Max(Math.Min(Panel1.MinSize, max), Math.Min(position, max));
        }
    }
}
