/*
 * A DevExpress ribbon page group that carries a resource lookup string for localization and hides
 * its caption button by default. It names its ribbon as the owner for resource lookups. Its
 * factory override makes new groups of this same type, so they keep these defaults.
 */
namespace NationalInstruments.LicenseManagement.UI.Controls
{
    using DevExpress.XtraBars.Ribbon;
    using System.ComponentModel;
    using NationalInstruments.LicenseManagement.UI.Common;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public sealed class IxridexRibbonPageGroup : RibbonPageGroup, ILocalizable, IResourceOwnerProvider
    {
        #region General

        public IxridexRibbonPageGroup()
        {
            // Uses the same constant as the DefaultValue attribute on ShowCaptionButton, so a new
            // group matches the designer's default and false is never serialized.
            ShowCaptionButton = DefaultShowCaptionButton;
        }

        /// <summary>
        /// Groups created through this factory keep the localizable member and the false
        /// caption-button default.
        /// </summary>
        protected override RibbonPageGroup CreateGroup()
        {
            return new IxridexRibbonPageGroup();
        }

        #endregion

        #region Localizable Properties

        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        /// <summary>
        /// Redeclared only to attach this DefaultValue, so the designer writes the property only
        /// when it is set to true.
        /// </summary>
        [DefaultValue(DefaultShowCaptionButton)]
        public new bool ShowCaptionButton
        {
            get { return base.ShowCaptionButton; }
            set { base.ShowCaptionButton = value; }
        }

        #endregion

        #region Constants

        private const bool DefaultShowCaptionButton = false;

        #endregion

        #region Backing Fields

        private string storedLookupString;

        #endregion

        #region IResourceOwnerProvider Members

        Control IResourceOwnerProvider.Owner
        {
            get { return this.Ribbon; }
        }

        #endregion
    }
}
