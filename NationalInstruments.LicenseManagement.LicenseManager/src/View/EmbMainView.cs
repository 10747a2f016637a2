using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Common;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    using System.Diagnostics.CodeAnalysis;
    using static UI.Common.Localizer;
    using UI.Controls;

    /// <summary>
    /// The view representing MDI-parented windows.
    /// </summary>
    [DoNotLocalizeChildren]
    [ExcludeFromCodeCoverage]
    internal class EmbMainView : EmbeddedView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmbMainView"/> class.
        /// </summary>
        /// <param name="parent">Parent of the main view</param>
        public EmbMainView(Control parent) : base(parent) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbMainView"/>
        /// to allow for design-mode support.                                
        /// </summary>
        protected EmbMainView()
        {
            // Outside design time this assertion reports misuse, because a view built here has no
            // parent and cannot be embedded.
            Logger.AssertTrue(ControlUtils.IsDesignTime, "This constructor is for the designer only");
        }

        /// <summary>
        /// Shows the main view and does extra logic not handled by view
        /// </summary>
        public void ShowView()
        {
            // Show() alone never triggers OnShow; callers must use ShowView for derived startup
            // steps to run.
            Show();
            // OnShow runs only after Show() returns, so overrides can rely on the view already
            // being visible; calling it first would run startup work on a hidden view.
            OnShow();
        }

        /// <summary>
        /// When overridden in a derived class, this method is called whenever this view
        /// is presented to the user.
        /// </summary>
        protected virtual void OnShow() { }
    }
}
