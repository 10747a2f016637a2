// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A form with the suite's look and feel.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            // LookAndFeel is only stored in this stub and nothing here paints by it, unlike the
            // suite, whose form draws its skin from it.
            LookAndFeel = new UserLookAndFeel(UserLookAndFeel.Default);
            Font = AppearanceObject.DefaultFont;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    /// <summary>A user control with the suite's look and feel; Appearance.BackColor paints its background.</summary>
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            LookAndFeel = new UserLookAndFeel(UserLookAndFeel.Default);
            Appearance = new AppearanceObject();
            Appearance.Changed += (sender, e) => ApplyAppearance();
            Font = AppearanceObject.DefaultFont;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        private void ApplyAppearance()
        {
            if (Appearance.Options.UseBackColor)
            {
                BackColor = Appearance.BackColor;
            }
            if (Appearance.Options.UseForeColor)
            {
                ForeColor = Appearance.ForeColor;
            }
            if (Appearance.Options.UseFont)
            {
                Font = Appearance.Font;
            }
        }
    }

    /// <summary>A container panel with a border style and an appearance.</summary>
    public class PanelControl : BaseStyleControl, ISupportInitialize
    {
        public PanelControl()
        {
            BorderStyle = BorderStyles.Default;
        }

        /// <summary>Designer bracket around setting the panel up: suspends its layout.</summary>
        public virtual void BeginInit()
        {
            SuspendLayout();
        }

        public virtual void EndInit()
        {
            ResumeLayout(false);
        }

        protected override void DrawBorder(GraphicsCache cache)
        {
            if (BorderStyle == BorderStyles.Default)
            {
                ControlPaint.DrawBorder(cache.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                return;
            }
            base.DrawBorder(cache);
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                if (BorderStyle != BorderStyles.NoBorder)
                {
                    r.Inflate(-1, -1);
                }
                return r;
            }
        }
    }

    /// <summary>A push button with an image and a text.</summary>
    public class SimpleButton : BaseStyleControl, IButtonControl
    {
        private bool hot;
        private bool pressed;
        private Image image;
        private ImageAlignToText imageAlignToText;

        public SimpleButton()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
            TabStop = true;
        }

        public DialogResult DialogResult { get; set; }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public ImageAlignToText ImageAlignToText
        {
            get { return imageAlignToText; }
            set { imageAlignToText = value; Invalidate(); }
        }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            if (CanSelect)
            {
                OnClick(EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
            {
                form.DialogResult = DialogResult;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hot = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = false;
            pressed = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressed = e.Button == MouseButtons.Left;
            Focus();
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            pressed = false;
            Invalidate();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter)
            {
                PerformClick();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void DrawBackground(GraphicsCache cache)
        {
            var back = Appearance.GetBackColor(SystemColors.Control);
            if (pressed)
            {
                back = ControlPaint.Dark(back == Color.Transparent ? SystemColors.Control : back, 0.05f);
            }
            else if (hot)
            {
                back = ControlPaint.Light(back == Color.Transparent ? SystemColors.Control : back);
            }
            if (back.A > 0)
            {
                cache.FillRectangle(back, ClientRectangle);
            }
        }

        protected override void DrawBorder(GraphicsCache cache)
        {
            if (BorderStyle == BorderStyles.Default)
            {
                ControlPaint.DrawBorder(cache.Graphics, ClientRectangle, Focused ? SystemColors.Highlight : SystemColors.ControlDark, ButtonBorderStyle.Solid);
                return;
            }
            base.DrawBorder(cache);
        }

        protected override void DrawContent(GraphicsCache cache)
        {
            var client = ViewInfo.ClientRect;
            var textSize = TextRenderer.MeasureText(cache.Graphics, Text, Font);
            bool showImage = image != null;
            int width = textSize.Width + (showImage ? image.Width + 4 : 0);
            int x = client.X + (client.Width - width) / 2;
            if (showImage)
            {
                cache.Graphics.DrawImage(image, new Rectangle(x, client.Y + (client.Height - image.Height) / 2, image.Width, image.Height));
                x += image.Width + 4;
            }
            var color = Enabled ? Appearance.GetForeColor(ForeColor) : SystemColors.GrayText;
            TextRenderer.DrawText(cache.Graphics, Text, Font, new Rectangle(x, client.Y, client.Right - x, client.Height), color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
