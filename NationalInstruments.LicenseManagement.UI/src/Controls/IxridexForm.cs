using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Base of the application's forms: initializes the UI thread and localizes its title and
    /// controls when it loads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexForm : XtraForm, ILocalizable
    {
        private string storedLookupString;

        static IxridexForm()
        {
            ControlUtils.PerformApplicationInitialization();
        }

        public IxridexForm()
        {
            ControlUtils.PerformUIThreadInitialization();
        }

        /// <summary>
        /// The lookup key of the form's title.
        /// </summary>
        [DefaultValue("[Default]")]
        public string ResourceLookupString
        {
            get { return Localizer.GetLookupString(storedLookupString, this); }
            set { storedLookupString = value; }
        }

        /// <summary>
        /// Localizes before the Load handlers run, so texts they set are kept.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!ControlUtils.IsDesignTime)
            {
                Text = Localizer.GetString(ResourceLookupString);
                Localizer.LocalizeUserControl(this);
            }

            base.OnLoad(e);
        }
    }
}
