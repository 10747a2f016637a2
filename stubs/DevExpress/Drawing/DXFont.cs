// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Drawing;

namespace DevExpress.Drawing
{
    /// <summary>A font as the drawing layer keeps it beside the GDI+ font.</summary>
    public class DXFont
    {
        public DXFont(Font font)
        {
            Font = font;
        }

        public Font Font { get; private set; }
    }
}
