// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.LookAndFeel
{
    /// <summary>The skin a control paints with; a control's own look follows the default unless set.</summary>
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel DefaultLookAndFeel = new UserLookAndFeel(null);
        private readonly UserLookAndFeel parent;
        private string skinName;

        public UserLookAndFeel(UserLookAndFeel parent)
        {
            this.parent = parent;
        }

        public static UserLookAndFeel Default
        {
            get { return DefaultLookAndFeel; }
        }

        /// <summary>The skin name set on this look and feel, or the parent's.</summary>
        public string SkinName
        {
            get { return skinName ?? (parent != null ? parent.SkinName : "Default"); }
            set { skinName = value; }
        }

        /// <summary>False when the owner uses this look's own settings instead of the default look.</summary>
        public bool UseDefaultLookAndFeel { get; set; } = true;

        /// <summary>The skin in use: the system colors' high-contrast mode overrides any skin.</summary>
        public string ActiveSkinName
        {
            get { return System.Windows.Forms.SystemInformation.HighContrast ? "High Contrast" : SkinName; }
        }
    }

    public static class LookAndFeelHelper
    {
        /// <summary>The look of text that matches a find filter.</summary>
        public static AppearanceDefault GetHighlightSearchAppearance(UserLookAndFeel lookAndFeel, bool useSkin)
        {
            return new AppearanceDefault(SystemColors.ControlText, useSkin && lookAndFeel.ActiveSkinName != "High Contrast" ? Color.FromArgb(255, 235, 156) : SystemColors.Highlight);
        }
    }
}
