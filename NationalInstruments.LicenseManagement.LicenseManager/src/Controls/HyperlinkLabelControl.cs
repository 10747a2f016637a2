#region Using Directives
using NationalInstruments.LicenseManagement.UI.Controls;
using System.ComponentModel;
using System.Windows.Forms;
#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// Label whose text carries &lt;href=...&gt; links: markup is always on and the pointer is a
    /// hand, so the owner only handles HyperlinkClick.
    /// </summary>
    [ToolboxItem(true)]
    internal class HyperlinkLabelControl : IxridexLabelControl
    {
        public HyperlinkLabelControl()
        {
            AllowHtmlString = true;
            Cursor = Cursors.Hand;
        }
    }
}
