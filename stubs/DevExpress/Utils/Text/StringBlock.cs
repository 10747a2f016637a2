// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Drawing;
using DevExpress.Drawing;

namespace DevExpress.Utils.Text.Internal
{
    public enum StringBlockType
    {
        Text,
        Href,
        LineBreak
    }

    /// <summary>One run of text with one font and color.</summary>
    public class StringBlock
    {
        internal StringBlock(string text, StringBlockType type, Font font)
        {
            Text = text;
            Type = type;
            SetFontInfo(font, null, 0, 0, 0);
        }

        public string Text { get; private set; }

        public StringBlockType Type { get; private set; }

        public Font Font { get; private set; }

        public DXFont DXFont { get; private set; }

        public int FontHeight { get; private set; }

        public int FontAscentHeight { get; private set; }

        public int FontInternalLeading { get; private set; }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        /// <summary>The target of a hyperlink block.</summary>
        public string Link { get; set; }

        public Rectangle Bounds { get; private set; }

        /// <summary>Sets the font the block draws with; zero sizes are measured from the font.</summary>
        public void SetFontInfo(Font font, DXFont dxFont, int fontHeight, int fontAscentHeight, int fontInternalLeading)
        {
            Font = font;
            DXFont = dxFont;
            var family = font.FontFamily;
            float lineSpacing = family.GetLineSpacing(font.Style);
            int height = (int)Math.Ceiling(font.GetHeight());
            FontHeight = fontHeight > 0 ? fontHeight : height;
            FontAscentHeight = fontAscentHeight > 0 ? fontAscentHeight : (int)Math.Ceiling(height * family.GetCellAscent(font.Style) / lineSpacing);
            FontInternalLeading = fontInternalLeading > 0 ? fontInternalLeading : (int)Math.Round(height * (family.GetCellAscent(font.Style) + family.GetCellDescent(font.Style) - family.GetEmHeight(font.Style)) / lineSpacing);
        }

        /// <summary>The parsed run a laid-out piece was cut from.</summary>
        internal StringBlock Origin { get; private set; }

        internal StringBlock Copy(string text)
        {
            return new StringBlock(text, Type, Font) { ForeColor = ForeColor, BackColor = BackColor, Link = Link, Origin = this };
        }

        /// <summary>Joins the next piece of the same run on the same line to this one.</summary>
        internal void Append(StringBlock next)
        {
            Text += next.Text;
            Bounds = Rectangle.Union(Bounds, next.Bounds);
        }

        internal void SetBounds(Rectangle bounds)
        {
            Bounds = bounds;
        }
    }
}
