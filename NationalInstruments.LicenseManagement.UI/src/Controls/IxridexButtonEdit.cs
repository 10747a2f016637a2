using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Button edit of the application; its repository item is also used alone, without buttons,
    /// to draw HTML formatted cell text (ControlUtils.HtmlRepositoryItem).
    /// </summary>
    [ToolboxItem(false)]
    [ExcludeFromCodeCoverage]
    public class IxridexButtonEdit : ButtonEdit
    {
        /// <summary>
        /// Repository item of IxridexButtonEdit; it draws like the ButtonEdit it derives from.
        /// </summary>
        public class IxridexRepositoryItemButtonEdit : RepositoryItemButtonEdit
        {
        }
    }
}
