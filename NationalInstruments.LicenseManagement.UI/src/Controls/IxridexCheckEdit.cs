/*
 * A DevExpress check box that also carries a resource lookup string for localization.
 */
namespace NationalInstruments.LicenseManagement.UI.Controls
{
    using NationalInstruments.LicenseManagement.UI.Common;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public sealed class IxridexCheckEdit : DevExpress.XtraEditors.CheckEdit, ILocalizable
    {
        #region Localizable Properties

        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            // The getter passes the stored string and this control to Localizer.GetLookupString,
            // so the value read back is what Localizer yields rather than the raw field.
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        #endregion

        #region Backing Fields

        private string storedLookupString;

        #endregion
        
    }
}
