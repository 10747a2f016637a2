using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Grid column with a localization lookup string; columns added to an IxridexGridView are of
    /// this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexGridColumn : GridColumn, ILocalizable, IResourceOwnerProvider
    {
        private string storedLookupString;

        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        /// <summary>
        /// Keys derive from the grid control that shows the column.
        /// </summary>
        Control IResourceOwnerProvider.Owner { get { return View?.GridControl; } }

        internal class IxridexGridColumnCollection : GridColumnCollection
        {
            public IxridexGridColumnCollection(ColumnView view) : base(view) { }

            protected override GridColumn CreateColumn()
            {
                return new IxridexGridColumn();
            }
        }
    }
}
