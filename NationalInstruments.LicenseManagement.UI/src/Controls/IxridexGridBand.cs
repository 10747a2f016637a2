using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraGrid.Views.BandedGrid;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Grid band with a localization lookup string for its caption.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexGridBand : GridBand, ILocalizable
    {
        private string storedLookupString;

        /// <summary>
        /// The designer's default. The getter turns the stored string, possibly null, into a lookup
        /// key through the localizer.
        /// </summary>
        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }
    }
}
