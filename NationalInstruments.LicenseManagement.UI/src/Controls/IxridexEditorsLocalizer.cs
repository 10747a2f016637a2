using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors.Controls;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Gives the editors' built-in texts (e.g. the text box menu) from the application's strings,
    /// in the current locale.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexEditorsLocalizer : DevExpress.XtraEditors.Controls.Localizer
    {
        public override string GetLocalizedString(StringId id)
        {
            return Common.Localizer.GetString("IxridexEditorsLocalizer." + id);
        }
    }
}
