// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        None,
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightTop,
        RightCenter,
        RightBottom,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    /// <summary>The base of the suite's controls: look and feel, tooltip, double-buffered painting.</summary>
    public class BaseControl : Control
    {
        public BaseControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // In this stub nothing is painted by the look and feel; the suite draws its controls
            // with the skin of the chosen look and feel.
            LookAndFeel = new UserLookAndFeel(UserLookAndFeel.Default);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>The tooltip shown over the control.</summary>
        [DefaultValue("")]
        public string ToolTip { get; set; }

        public ToolTipController ToolTipController { get; set; }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            (ToolTipController ?? ToolTipController.DefaultController).ProcessMouseMove(this, e.Location, GetToolTipText(e.Location));
        }

        /// <summary>The control's own tooltip text at a point.</summary>
        protected virtual string GetToolTipText(Point point)
        {
            return ToolTip;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            (ToolTipController ?? ToolTipController.DefaultController).HideHint();
        }
    }

    /// <summary>A control painted from an appearance, with a border, through its view info.</summary>
    public class BaseStyleControl : BaseControl
    {
        private BorderStyles borderStyle;
        private BaseStyleControlViewInfo viewInfo;

        public BaseStyleControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (sender, e) => OnAppearanceChanged();
        }

        public AppearanceObject Appearance { get; private set; }

        public virtual BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        [Browsable(false)]
        public BaseStyleControlViewInfo ViewInfo
        {
            get { return viewInfo ?? (viewInfo = CreateViewInfo()); }
        }

        protected virtual BaseStyleControlViewInfo CreateViewInfo()
        {
            return new BaseStyleControlViewInfo(this);
        }

        protected virtual void OnAppearanceChanged()
        {
            if (Appearance.Options.UseFont && Appearance.Font != Font)
            {
                Font = Appearance.Font;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ViewInfo.CalcViewInfo(e.Graphics);
            using (var cache = new GraphicsCache(e.Graphics))
            {
                DrawBackground(cache);
                DrawContent(cache);
                DrawBorder(cache);
            }
            base.OnPaint(e);
        }

        protected virtual void DrawBackground(GraphicsCache cache)
        {
            var back = Appearance.GetBackColor(BackColor);
            if (back.A > 0)
            {
                cache.FillRectangle(back, ClientRectangle);
            }
        }

        protected virtual void DrawContent(GraphicsCache cache)
        {
        }

        protected virtual void DrawBorder(GraphicsCache cache)
        {
            // Default draws no border in this stub; in the suite Default takes the border of the
            // current look and feel.
            if (BorderStyle != BorderStyles.NoBorder && BorderStyle != BorderStyles.Default)
            {
                var r = ClientRectangle;
                r.Width -= 1;
                r.Height -= 1;
                using (var pen = new Pen(Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark))
                {
                    cache.Graphics.DrawRectangle(pen, r);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
