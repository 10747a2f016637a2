using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.UI.Common;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// This class implements the DevExpress button control.
    /// </summary>
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public class IxridexSimpleButton : SimpleButton, ILocalizable
    {
        private string storedLookupString;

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
    }
}
