// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Text;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Where the parts of an editor (or of a cell showing its value) go.</summary>
    public class BaseEditViewInfo
    {
        protected const int TextIndent = 3;

        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
            PaintAppearance = new AppearanceObject();
        }

        public RepositoryItem Item { get; private set; }

        /// <summary>The editor control that shows this view, or null for a cell.</summary>
        public BaseEdit OwnerEdit
        {
            get { return Item.OwnerEdit; }
        }

        public object EditValue { get; set; }

        public Rectangle Bounds { get; set; }

        /// <summary>The look the parts are drawn with.</summary>
        public AppearanceObject PaintAppearance { get; private set; }

        /// <summary>Whether a text cut by the bounds shows its whole text as a tooltip.</summary>
        public bool AllowTextToolTip { get; set; }

        /// <summary>True when this view paints a tree or grid cell rather than an editor.</summary>
        public bool IsCell { get; set; }

        public virtual string DisplayText
        {
            get { return Item.GetDisplayText(EditValue); }
        }

        /// <summary>Bounds inside the border.</summary>
        public Rectangle ContentRect { get; protected set; }

        /// <summary>Where the text is drawn.</summary>
        public Rectangle TextRect { get; protected set; }

        /// <summary>Whether the text is drawn with its markup.</summary>
        public bool AllowHtmlString
        {
            get { return Item.AllowHtmlDraw == DefaultBoolean.True; }
        }

        /// <summary>The text bounds relative to the content (value) area.</summary>
        public Rectangle GetTextBounds()
        {
            var r = TextRect;
            r.Offset(-ContentRect.X, -ContentRect.Y);
            return r;
        }

        public virtual void CalcViewInfo(Graphics graphics)
        {
            var content = Bounds;
            if (!IsCell && Item.BorderStyle != BorderStyles.NoBorder)
            {
                content.Inflate(-1, -1);
            }
            ContentRect = content;
            var text = content;
            text.Inflate(-TextIndent, 0);
            TextRect = text;
        }

        /// <summary>The text laid out in the text bounds.</summary>
        public StringInfo CalcText(Graphics graphics)
        {
            return StringPainter.Default.Calculate(graphics, PaintAppearance, PaintAppearance.TextOptions, DisplayText, TextRect, AllowHtmlString);
        }
    }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        public TextEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }
    }

    /// <summary>The image of the value's item at the left, its text after it.</summary>
    public class ImageComboBoxEditViewInfo : TextEditViewInfo
    {
        private const int GlyphToTextIndent = 4;

        public ImageComboBoxEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        public new RepositoryItemImageComboBox Item
        {
            get { return (RepositoryItemImageComboBox)base.Item; }
        }

        public object Images
        {
            get { return Item.SmallImages; }
        }

        public int ImageIndex
        {
            get { return Item.GetImageIndex(EditValue); }
        }

        public Rectangle GlyphBounds { get; private set; }

        public override void CalcViewInfo(Graphics graphics)
        {
            base.CalcViewInfo(graphics);
            var image = ImageCollection.GetImageListImage(Images, ImageIndex);
            if (image == null)
            {
                GlyphBounds = Rectangle.Empty;
                return;
            }
            var text = TextRect;
            var glyph = new Rectangle(text.X, text.Y + (text.Height - image.Height) / 2, image.Width, image.Height);
            GlyphBounds = glyph;
            int shift = glyph.Width + GlyphToTextIndent;
            TextRect = new Rectangle(text.X + shift, text.Y, Math.Max(0, text.Width - shift), text.Height);
        }
    }

    public class CheckEditViewInfo : BaseEditViewInfo
    {
        private const int CheckSize = 13;

        public CheckEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        public Rectangle CheckBounds { get; private set; }

        public bool Checked
        {
            get { return EditValue is bool && (bool)EditValue; }
        }

        public override void CalcViewInfo(Graphics graphics)
        {
            base.CalcViewInfo(graphics);
            var content = ContentRect;
            CheckBounds = new Rectangle(content.X + 1, content.Y + (content.Height - CheckSize) / 2, CheckSize, CheckSize);
            TextRect = new Rectangle(CheckBounds.Right + TextIndent, content.Y, Math.Max(0, content.Right - CheckBounds.Right - TextIndent), content.Height);
        }
    }

    public class MarqueeProgressBarViewInfo : BaseEditViewInfo
    {
        public MarqueeProgressBarViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        /// <summary>Steps of the running block made so far.</summary>
        public int Step { get; set; }

        /// <summary>The running block for the current step.</summary>
        public Rectangle BlockBounds
        {
            get
            {
                var content = ContentRect;
                int width = Math.Max(10, content.Width / 4);
                int travel = content.Width + width;
                int position = travel <= 0 ? 0 : (Step * 4) % travel;
                return new Rectangle(content.X - width + position, content.Y, width, content.Height);
            }
        }
    }
}
