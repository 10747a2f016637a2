using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.BandedGrid;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Banded grid column with a localization lookup string.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexBandedGridColumn : BandedGridColumn, ILocalizable, IResourceOwnerProvider
    {
        private string storedLookupString;

        /// <summary>
        /// The designer's default. The getter asks the localizer to turn the stored string, which
        /// may be null, into a key.
        /// </summary>
        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        /// <summary>
        /// Keys are resolved against the grid control that shows the column. This is null while the
        /// column belongs to no view.
        /// </summary>
        Control IResourceOwnerProvider.Owner { get { return View?.GridControl; } }
    }
}
