// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.Utils
{
    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    /// <summary>
    /// A label that draws plain text or, with AllowHtmlString, the simple markup of the suite, sizes
    /// itself by AutoSizeMode, shows an image beside the text and raises HyperlinkClick for links.
    /// </summary>
    public class LabelControl : BaseStyleControl
    {
        private bool allowHtmlString;
        private LabelAutoSizeMode autoSizeMode;
        private ImageAlignToText imageAlignToText;
        private int indentBetweenImageAndText = 6;
        private bool sizing;
        private Cursor cursorBeforeLink;
        private bool autoEllipsis;

        public LabelControl()
        {
            BackColor = Color.Transparent;
            UseMnemonic = true;
        }

        public event HyperlinkClickEventHandler HyperlinkClick;

        [DefaultValue(false)]
        public bool AllowHtmlString
        {
            get { return allowHtmlString; }
            set { allowHtmlString = value; UpdateAutoSize(); Invalidate(); }
        }

        [DefaultValue(LabelAutoSizeMode.Default)]
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; UpdateAutoSize(); }
        }

        /// <summary>The sizing in effect: Default means vertical when docked to a side, none when filling, else both ways.</summary>
        [Browsable(false)]
        public LabelAutoSizeMode RealAutoSizeMode
        {
            get
            {
                if (autoSizeMode != LabelAutoSizeMode.Default)
                {
                    return autoSizeMode;
                }
                switch (Dock)
                {
                    case DockStyle.Fill:
                        return LabelAutoSizeMode.None;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        return LabelAutoSizeMode.Vertical;
                    default:
                        return LabelAutoSizeMode.Horizontal;
                }
            }
        }

        [DefaultValue(ImageAlignToText.None)]
        public ImageAlignToText ImageAlignToText
        {
            get { return imageAlignToText; }
            set { imageAlignToText = value; UpdateAutoSize(); Invalidate(); }
        }

        [DefaultValue(6)]
        public int IndentBetweenImageAndText
        {
            get { return indentBetweenImageAndText; }
            set { indentBetweenImageAndText = value; UpdateAutoSize(); Invalidate(); }
        }

        [DefaultValue(true)]
        public bool UseMnemonic { get; set; }

        /// <summary>Whether text cut by the label's bounds ends with an ellipsis.</summary>
        [DefaultValue(false)]
        public bool AutoEllipsis
        {
            get { return autoEllipsis; }
            set { autoEllipsis = value; Invalidate(); }
        }

        public new LabelControlViewInfo ViewInfo
        {
            get { return (LabelControlViewInfo)base.ViewInfo; }
        }

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new LabelControlViewInfo(this);
        }

        /// <summary>Raises HyperlinkClick when the mouse is released over a link.</summary>
        protected virtual void TryClickHyperlink(MouseEventArgs e)
        {
            var info = ViewInfo.StringInfo;
            var link = info == null ? null : info.GetLinkByPoint(e.Location);
            if (link != null)
            {
                HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link.Link, Text = link.Text, MouseArgs = e });
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            TryClickHyperlink(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var info = ViewInfo.StringInfo;
            bool overLink = info != null && info.GetLinkByPoint(e.Location) != null;
            if (overLink && Cursor != Cursors.Hand)
            {
                cursorBeforeLink = Cursor;
                Cursor = Cursors.Hand;
            }
            else if (!overLink && cursorBeforeLink != null)
            {
                Cursor = cursorBeforeLink;
                cursorBeforeLink = null;
            }
        }

        protected override void DrawContent(GraphicsCache cache)
        {
            var viewInfo = ViewInfo;
            string text = viewInfo.DisplayText;
            if (text != viewInfo.LaidOutText)
            {
                viewInfo.CalcText(cache.Graphics, text);
            }
            var image = Appearance.Image;
            if (image != null && !viewInfo.ImageBounds.IsEmpty)
            {
                cache.Graphics.DrawImage(image, viewInfo.ImageBounds);
            }
            if (viewInfo.StringInfo != null)
            {
                StringPainter.Default.DrawString(cache, viewInfo.StringInfo);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateAutoSize();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateAutoSize();
        }

        protected override void OnAppearanceChanged()
        {
            base.OnAppearanceChanged();
            UpdateAutoSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (RealAutoSizeMode == LabelAutoSizeMode.Vertical)
            {
                UpdateAutoSize();
            }
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            UpdateAutoSize();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            UpdateAutoSize();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var mode = RealAutoSizeMode;
            int width = mode == LabelAutoSizeMode.Vertical || mode == LabelAutoSizeMode.None ? Width : 0;
            if (MaximumSize.Width > 0 && (width == 0 || width > MaximumSize.Width))
            {
                width = MaximumSize.Width;
            }
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                return ViewInfo.CalcBestSize(graphics, width, mode != LabelAutoSizeMode.Horizontal);
            }
        }

        /// <summary>Resizes the label to its text as its AutoSizeMode asks.</summary>
        protected void UpdateAutoSize()
        {
            var mode = RealAutoSizeMode;
            if (sizing || mode == LabelAutoSizeMode.None)
            {
                return;
            }
            sizing = true;
            try
            {
                var size = GetPreferredSize(Size.Empty);
                if (mode == LabelAutoSizeMode.Vertical)
                {
                    Height = size.Height;
                }
                else
                {
                    Size = size;
                }
            }
            finally
            {
                sizing = false;
            }
            Invalidate();
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>The image and the laid-out text of a label.</summary>
    public class LabelControlViewInfo : BaseStyleControlViewInfo
    {
        public LabelControlViewInfo(BaseStyleControl owner)
            : base(owner)
        {
        }

        public new LabelControl OwnerControl
        {
            get { return (LabelControl)base.OwnerControl; }
        }

        public Rectangle TextRect { get; private set; }

        public Rectangle ImageBounds { get; private set; }

        /// <summary>The text laid out for the last paint or measure.</summary>
        public StringInfo StringInfo { get; private set; }

        internal string LaidOutText { get; private set; }

        public override void CalcViewInfo(Graphics graphics)
        {
            base.CalcViewInfo(graphics);
            CalcLayout(ClientRect);
            CalcText(graphics, OwnerControl.Text);
        }

        /// <summary>The size that shows the whole text within the width (0: no limit).</summary>
        internal Size CalcBestSize(Graphics graphics, int width, bool fixedWidth)
        {
            var padding = OwnerControl.Padding;
            int textWidth = width > 0 ? Math.Max(1, width - padding.Horizontal - ImageSpace().Width) : 0;
            var info = Calculate(graphics, OwnerControl.Text, new Rectangle(0, 0, textWidth, 0), width > 0);
            var image = ImageSpace();
            bool side = IsImageBeside();
            int w = info.Bounds.Width + (side ? image.Width : 0);
            int h = side ? Math.Max(info.Bounds.Height, image.Height) : info.Bounds.Height + image.Height;
            if (!side)
            {
                w = Math.Max(w, image.Width);
            }
            h = Math.Max(h, OwnerControl.Font.Height);
            return new Size(fixedWidth && width > 0 ? width : w + padding.Horizontal + 1, h + padding.Vertical);
        }

        internal void CalcText(Graphics graphics, string text)
        {
            LaidOutText = text;
            StringInfo = Calculate(graphics, text, TextRect, OwnerControl.RealAutoSizeMode == LabelAutoSizeMode.Vertical);
            // Text taller than a fixed label's text area moves up into the padding rather than being cut.
            int overflow = StringInfo.Bounds.Bottom - OwnerControl.ClientRectangle.Bottom;
            if (overflow > 0)
            {
                StringInfo.Offset(0, -Math.Min(overflow, StringInfo.Bounds.Top));
            }
        }

        private StringInfo Calculate(Graphics graphics, string text, Rectangle bounds, bool wrapByDefault)
        {
            var appearance = OwnerControl.Appearance.Clone();
            if (!appearance.Options.UseFont)
            {
                appearance.Font = OwnerControl.Font;
            }
            if (!appearance.Options.UseForeColor)
            {
                appearance.ForeColor = OwnerControl.Enabled ? OwnerControl.ForeColor : SystemColors.GrayText;
            }
            var options = appearance.TextOptions;
            if (options.Trimming == Trimming.Default)
            {
                options.Trimming = OwnerControl.AutoEllipsis ? Trimming.EllipsisCharacter : Trimming.None;
            }
            if (options.WordWrap == WordWrap.Default)
            {
                options.WordWrap = wrapByDefault ? WordWrap.Wrap : WordWrap.NoWrap;
            }
            if (options.VAlignment == VertAlignment.Default)
            {
                options.VAlignment = OwnerControl.RealAutoSizeMode == LabelAutoSizeMode.None ? VertAlignment.Center : VertAlignment.Top;
            }
            if (!OwnerControl.AllowHtmlString && OwnerControl.UseMnemonic && text != null)
            {
                text = Regex.Replace(text, "&(.)", "$1");
            }
            return StringPainter.Default.Calculate(graphics, appearance, options, text, bounds, OwnerControl.AllowHtmlString);
        }

        private Size ImageSpace()
        {
            var image = OwnerControl.Appearance.Image;
            if (image == null)
            {
                return Size.Empty;
            }
            bool side = IsImageBeside();
            int indent = OwnerControl.IndentBetweenImageAndText;
            return new Size(image.Width + (side ? indent : 0), image.Height + (side ? 0 : indent));
        }

        private bool IsImageBeside()
        {
            var align = OwnerControl.ImageAlignToText;
            return align == ImageAlignToText.None || align.ToString().StartsWith("Left", StringComparison.Ordinal) || align.ToString().StartsWith("Right", StringComparison.Ordinal);
        }

        private void CalcLayout(Rectangle client)
        {
            var image = OwnerControl.Appearance.Image;
            if (image == null)
            {
                ImageBounds = Rectangle.Empty;
                TextRect = client;
                return;
            }
            var space = ImageSpace();
            string name = OwnerControl.ImageAlignToText.ToString();
            if (IsImageBeside())
            {
                bool right = name.StartsWith("Right", StringComparison.Ordinal);
                int y = name.EndsWith("Top", StringComparison.Ordinal) ? client.Y : name.EndsWith("Bottom", StringComparison.Ordinal) ? client.Bottom - image.Height : client.Y + (client.Height - image.Height) / 2;
                if (right)
                {
                    TextRect = new Rectangle(client.X, client.Y, Math.Max(0, client.Width - space.Width), client.Height);
                    ImageBounds = new Rectangle(client.Right - image.Width, y, image.Width, image.Height);
                }
                else
                {
                    ImageBounds = new Rectangle(client.X, y, image.Width, image.Height);
                    TextRect = new Rectangle(client.X + space.Width, client.Y, Math.Max(0, client.Width - space.Width), client.Height);
                }
            }
            else
            {
                bool bottom = name.StartsWith("Bottom", StringComparison.Ordinal);
                int x = name.EndsWith("Left", StringComparison.Ordinal) ? client.X : name.EndsWith("Right", StringComparison.Ordinal) ? client.Right - image.Width : client.X + (client.Width - image.Width) / 2;
                if (bottom)
                {
                    TextRect = new Rectangle(client.X, client.Y, client.Width, Math.Max(0, client.Height - space.Height));
                    ImageBounds = new Rectangle(x, client.Bottom - image.Height, image.Width, image.Height);
                }
                else
                {
                    ImageBounds = new Rectangle(x, client.Y, image.Width, image.Height);
                    TextRect = new Rectangle(client.X, client.Y + space.Height, client.Width, Math.Max(0, client.Height - space.Height));
                }
            }
        }
    }
}
