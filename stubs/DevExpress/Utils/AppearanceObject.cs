// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public enum Trimming
    {
        Default,
        None,
        Character,
        Word,
        EllipsisCharacter,
        EllipsisWord,
        EllipsisPath
    }

    /// <summary>Which appearance values are set on purpose.</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }

        internal void Assign(AppearanceOptions source)
        {
            UseBackColor = source.UseBackColor;
            UseForeColor = source.UseForeColor;
            UseFont = source.UseFont;
            UseImage = source.UseImage;
            UseTextOptions = source.UseTextOptions;
            UseBorderColor = source.UseBorderColor;
        }
    }

    public class TextOptions
    {
        /// <summary>Centered both ways, one line, cut with an ellipsis.</summary>
        public static TextOptions DefaultOptionsCenteredWithEllipsis
        {
            get
            {
                return new TextOptions { HAlignment = HorzAlignment.Center, VAlignment = VertAlignment.Center, WordWrap = WordWrap.NoWrap, Trimming = Trimming.EllipsisCharacter };
            }
        }

        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }

        internal void Assign(TextOptions source)
        {
            HAlignment = source.HAlignment;
            VAlignment = source.VAlignment;
            WordWrap = source.WordWrap;
            Trimming = source.Trimming;
        }
    }

    /// <summary>Plain values a skin element gives as its default look.</summary>
    public class AppearanceDefault
    {
        public AppearanceDefault(Color foreColor, Color backColor)
        {
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
    }

    /// <summary>Colors, font, image and text options of a control or painted element.</summary>
    public class AppearanceObject
    {
        private static Font defaultFont = System.Windows.Forms.Control.DefaultFont;
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private Color borderColor = Color.Empty;
        private Font font;
        private Image image;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        /// <summary>Raised when a value changes, so the owner repaints.</summary>
        public event EventHandler Changed;

        /// <summary>The font every appearance uses unless it sets its own.</summary>
        public static Font DefaultFont
        {
            get { return defaultFont; }
            set { defaultFont = value ?? System.Windows.Forms.Control.DefaultFont; }
        }

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; OnChanged(); }
        }

        public Font Font
        {
            get { return font ?? DefaultFont; }
            set { font = value; Options.UseFont = value != null; OnChanged(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Options.UseImage = value != null; OnChanged(); }
        }

        public void Assign(AppearanceObject source)
        {
            if (source == null)
            {
                return;
            }
            backColor = source.backColor;
            foreColor = source.foreColor;
            borderColor = source.borderColor;
            font = source.font;
            image = source.image;
            Options.Assign(source.Options);
            TextOptions.Assign(source.TextOptions);
            OnChanged();
        }

        public void Assign(AppearanceDefault source)
        {
            if (source == null)
            {
                return;
            }
            if (!source.ForeColor.IsEmpty)
            {
                ForeColor = source.ForeColor;
            }
            if (!source.BackColor.IsEmpty)
            {
                BackColor = source.BackColor;
            }
            if (source.Font != null)
            {
                Font = source.Font;
            }
        }

        /// <summary>The back color, or the fallback when none is set.</summary>
        public Color GetBackColor(Color fallback)
        {
            return Options.UseBackColor && !backColor.IsEmpty ? backColor : fallback;
        }

        /// <summary>The fore color, or the fallback when none is set.</summary>
        public Color GetForeColor(Color fallback)
        {
            return Options.UseForeColor && !foreColor.IsEmpty ? foreColor : fallback;
        }

        public AppearanceObject Clone()
        {
            var copy = new AppearanceObject();
            copy.Assign(this);
            return copy;
        }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
