using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Read-only banded grid view with the application's defaults: no focus rectangle, row
    /// indicator or group panel.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexAdvBandedGridView : AdvBandedGridView
    {
        public IxridexAdvBandedGridView()
        {
            FocusRectStyle = DrawFocusRectStyle.None;
            OptionsBehavior.Editable = false;
            OptionsView.ShowIndicator = false;
            OptionsView.ShowGroupPanel = false;
        }
    }
}
