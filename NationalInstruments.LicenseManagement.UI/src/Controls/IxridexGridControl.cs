using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Grid control of the application: its default view is an IxridexGridView, and it localizes
    /// the captions of its columns and bands.
    /// </summary>
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public class IxridexGridControl : GridControl, ICustomLocalizationProvider
    {
        /// <summary>
        /// Sets the caption of every localizable column and band of the grid's views.
        /// </summary>
        public void Localize()
        {
            foreach (ColumnView view in ViewCollection.OfType<ColumnView>())
            {
                foreach (GridColumn column in view.Columns.Where(column => column is ILocalizable))
                {
                    column.Caption = Localizer.GetString(((ILocalizable)column).ResourceLookupString);
                }

                if (view is BandedGridView bandedView)
                {
                    foreach (GridBand band in bandedView.Bands.Where(band => band is ILocalizable))
                    {
                        band.Caption = Localizer.GetString(((ILocalizable)band).ResourceLookupString);
                    }
                }
            }
        }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new IxridexGridView.IxridexGridInfoRegistrator());
        }

        protected override BaseView CreateDefaultView()
        {
            return CreateView(nameof(IxridexGridView));
        }
    }
}
