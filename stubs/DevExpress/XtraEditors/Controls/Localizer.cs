// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using DevExpress.Utils.Localization;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Ids of the texts the editors show.</summary>
    public enum StringId
    {
        TextEditMenuUndo,
        TextEditMenuCut,
        TextEditMenuCopy,
        TextEditMenuPaste,
        TextEditMenuDelete,
        TextEditMenuSelectAll
    }

    /// <summary>The editors' texts; set Active to a derived localizer to replace them.</summary>
    public class Localizer : XtraLocalizer<StringId>
    {
        [ThreadStatic]
        private static Localizer active;

        public static Localizer Active
        {
            get { return active ?? (active = new Localizer()); }
            set { active = value; }
        }

        public override string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.TextEditMenuUndo: return "&Undo";
                case StringId.TextEditMenuCut: return "Cu&t";
                case StringId.TextEditMenuCopy: return "&Copy";
                case StringId.TextEditMenuPaste: return "&Paste";
                case StringId.TextEditMenuDelete: return "&Delete";
                default: return "Select &All";
            }
        }
    }
}
