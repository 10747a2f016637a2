using DevExpress.XtraEditors;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// This class implements the DevExpress container control.
    /// </summary>
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public class IxridexPanelControl : PanelControl
    {
        /// <summary>
        /// Creates an empty IxridexPanelControl object.
        /// </summary>
        public IxridexPanelControl() : base()
        {
        }
    }
}
