using DevExpress.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using NationalInstruments.LicenseManagement.UI.Common;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// This control is derived from DevExpress's LabelControl.
    /// </summary>
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public class IxridexLabelControl : LabelControl, ILocalizable
    {
        private const bool DefaultUseMnemonic = false;
        private string storedLookupString;
        private bool fontSemibold;

        /// <summary>
        /// Create a IxridexLabelControl
        /// </summary>
        public IxridexLabelControl()
        {
            UseMnemonic = DefaultUseMnemonic;
        }

        /// <summary>
        /// The locale lookup string. If this string is prefixed with the special
        /// character (@), this text will not be lookedup to a specific locale. Instead
        /// the character is removed and the remainder will be used as the text.
        /// </summary>
        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            // The stored value is passed through the localizer each time it is read, so the getter
            // can return something other than what was set.
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        /// <summary>
        /// Whether the text should be semibold font weight when displayed by the application.
        /// </summary>
        [Description("Whether this control should display text with a semibold font weight (at runtime)")]
        [DefaultValue(false)]
        public bool FontSemibold
        {
            get
            {
                return fontSemibold;
            }

            set
            {
                fontSemibold = value;
                if (!ControlUtils.IsDesignTime)
                {
                    // Setting Font to null makes the control use its inherited or default font
                    // again. At design time the font is left untouched.
                    Font = value ? ControlUtils.DefaultSemiboldFont : null;
                }
            }
        }

        /// <summary>
        /// The width of the control, independent of it's surroundings (margins).
        /// </summary>
        public int TextRectangleWidth
        {
            get { return ViewInfo.TextRect.Width; }
        }

        /// <summary>
        /// Whether the & character will be used as a mnemonic marker.
        /// </summary>
        [DefaultValue(DefaultUseMnemonic)]
        public new bool UseMnemonic
        {
            get { return base.UseMnemonic; }
            set { base.UseMnemonic = value; }
        }

        /// <summary>
        /// Whether the control is click-through transparent for click events on the UI thread.
        /// </summary>
        [DefaultValue(false)]
        [Description("The label's click event will passed through to the control below.")]
        public bool ClickThrough
        {
            get;
            set;
        }

        /// <summary>
        /// If super-classed, use this method instead.
        /// </summary>
        /// <param name="e"></param>
        protected override void TryClickHyperlink(System.Windows.Forms.MouseEventArgs e)
        {
            // Only the left mouse button activates hyperlinks.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                base.TryClickHyperlink(e);
            }
        }

        /// <summary>
        /// We will use this method to mess with Windows messages.
        /// </summary>
        /// <param name="msg"></param>
        protected override void WndProc(ref Message msg)
        {
            //Used to pass through click events from this button to the button underneith it. This causes WM_NCHITTEST to return
            //HTTRANSPARENT as the result of the message.
            const int WM_NCHITTEST = 0x0084;
            // Only the hit test message is answered here. Returning HTTRANSPARENT makes Windows
            // send the mouse input to the window underneath.
            if (msg.Msg == WM_NCHITTEST && ClickThrough)
            {
                const int HTTRANSPARENT = -1;
                msg.Result = (System.IntPtr)HTTRANSPARENT;
            }
            else
            {
                base.WndProc(ref msg);
            }
        }

        /// <summary>
        /// Overrides system handler
        /// </summary>
        /// <param name="e">Event arguments with mouse position</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The label is repainted on every mouse move so hyperlink underlines follow the
            // pointer.
            Refresh();
        }

        /// <summary>
        /// Create ViewInfo object for rendering text.
        /// </summary>
        /// <returns>ViewInfo object.</returns>
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new IxridexLabelControlViewInfo(this);
        }

        internal class IxridexLabelControlViewInfo : LabelControlViewInfo
        {
            public IxridexLabelControlViewInfo(BaseStyleControl control) : base(control)
            {
            }

            public override string DisplayText
            {
                get
                {
                    // The below is nearly always a no-op because we don't need the hyperlinks to be underlined. We
                    // have observed it throwing occasionally when shutting down the software.
                    if (StringInfo != null && StringInfo.Blocks != null)
                    {
                        // Every hyperlink except the one under the mouse loses its underline, so
                        // only the hovered link is underlined.
                        StringBlock linkUnderMouse = StringInfo.GetLinkByPoint(MousePosition);
                        foreach (StringBlock stringBlock in StringInfo.Blocks)
                        {
                            if (stringBlock.Type == StringBlockType.Href && stringBlock != linkUnderMouse)
                            {
                                Font font = ResourceCache.DefaultCache.GetFont(stringBlock.Font, stringBlock.Font.Style & ~FontStyle.Underline);
                                stringBlock.SetFontInfo(font, (DXFont)null, stringBlock.FontHeight, stringBlock.FontAscentHeight, stringBlock.FontInternalLeading);
                            }
                        }
                    }

                    return base.DisplayText;
                }
            }
        }
    }
}
