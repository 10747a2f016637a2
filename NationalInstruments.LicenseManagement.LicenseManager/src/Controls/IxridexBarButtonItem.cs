/*
 * Bar button item whose caption and hint lookup strings are resolved through the localizer. Each
 * lookup string getter passes its stored value, the item itself and an optional suffix to
 * Localizer.GetLookupString, and Hint runs the hint lookup string through Localizer.GetString. The
 * item also names itself, and when a ribbon bar manager owns it, its ribbon, as the resource owner
 * for that lookup.
 */
#region Using Directives

using DevExpress.XtraBars;
using NationalInstruments.LicenseManagement.UI.Common;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// Represents a wrapper around the devexpress bar button item.
    /// </summary>
    /// <seealso cref="DevExpress.XtraBars.BarButtonItem" />
    [ExcludeFromCodeCoverage]
    internal class IxridexBarButtonItem : BarButtonItem, ILocalizable, IResourceOwnerProvider
    {
        private string storedLookupString = null;
        private string storedLookupStringHint = null;

        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            get => Localizer.GetLookupString(storedLookupString, this, null);
            set => storedLookupString = value;
        }

        [DefaultValue("[Default]")]
        public string ResourceLookupStringHint
        {
            // Same lookup as ResourceLookupString, with ".Hint" as the suffix where the caption
            // getter passes null.
            get => Localizer.GetLookupString(storedLookupStringHint, this, ".Hint");
            set => storedLookupStringHint = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Hint => Localizer.GetString(ResourceLookupStringHint);

        string IResourceOwnerProvider.Name => base.Name;
        /// <summary>
        /// Null when Manager is null or is not a RibbonBarManager, because the as-cast then yields
        /// null and ?. stops there.
        /// </summary>
        Control IResourceOwnerProvider.Owner => (Manager as DevExpress.XtraBars.Ribbon.RibbonBarManager)?.Ribbon;
    }
}
