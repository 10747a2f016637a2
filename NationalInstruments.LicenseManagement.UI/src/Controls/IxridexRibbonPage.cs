/*
 * A DevExpress ribbon page that carries a resource lookup string for localization and names its
 * ribbon as the owner for resource lookups. The lookup string is stored as set and resolved
 * through Localizer with this page whenever it is read.
 */
namespace NationalInstruments.LicenseManagement.UI.Controls
{
    using DevExpress.XtraBars.Ribbon;
    using NationalInstruments.LicenseManagement.UI.Common;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    [ExcludeFromCodeCoverage]
    public sealed class IxridexRibbonPage : RibbonPage, ILocalizable, IResourceOwnerProvider
    {
        #region General

        /// <summary>
        /// Overridden so pages made through this factory are IxridexRibbonPage and keep the
        /// localizable members.
        /// </summary>
        protected override RibbonPage CreatePage()
        {
            return new IxridexRibbonPage();
        }

        #endregion

        #region Localizable Properties

        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            // Reading goes through Localizer.GetLookupString with this page, so the result can
            // differ from the stored field.
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        #endregion

        #region Backing Fields

        private string storedLookupString;

        #endregion

        #region IResourceOwnerProvider Members

        Control IResourceOwnerProvider.Owner
        {
            // Resolves to the RibbonControl that hosts this page, because the interface requires a
            // Control.
            get { return this.Ribbon; }
        }

        #endregion
    }
}
