using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Common;
using static NationalInstruments.LicenseManagement.UI.Common.Localizer;
using NationalInstruments.LicenseManagement.UI.Controller;
using NationalInstruments.LicenseManagement.UI.Controls;
using NationalInstruments.LicenseManagement.UI.Model;
using NationalInstruments.LicenseManagement.UI.Properties;

namespace NationalInstruments.LicenseManagement.UI.Wizard
{
    /// <summary>
    /// This is the embedded view version of the wizard used for embedding into another control in another controller.
    /// </summary>
    /// <remarks>
    /// This is the 'view' in the MVC sense. This only sets and gets information from the Wizard model. This view 
    /// uses a controller (IWizardController) to perform any operations.
    /// </remarks>
    [DoNotLocalizeChildren]
    internal class WizardEmbView : EmbeddedView
    {
        /// <summary>
        /// Initializes a new instance of the WizardEmbView class
        /// </summary>
        /// <param name="model">The model data to use for this run.</param>
        /// <param name="controller">The controller to use for accessing the business logic of this wizard.</param>
        /// <param name="parent">Required. The Panel object to parent your view control.</param>
        public WizardEmbView(IWizardModel model, 
                             IWizardController controller,
                             Control parent)
            : base(parent)
        {
            // Model and Controller are assigned only here and have private setters, so the pair is
            // fixed for the life of the view.
            this.Model = model;
            this.Controller = controller;            
        }

        /// <summary>
        /// Initializes a new instance of the WizardEmbView class
        /// </summary>
        protected WizardEmbView()
        {
            // Only the Windows Forms designer should reach this constructor, so Model and
            // Controller stay null here; runtime code must use the public constructor.
            Logger.AssertTrue(ControlUtils.IsDesignTime, "This constructor is for the designer only");
        }

        /// <summary>
        ///     Indicates whether or not the wizard embedded view require a persistent
        ///     controller or if it can be alright with a transient controller. 
        /// </summary>
        public virtual bool IsTransient
        {
            // False by default, meaning the view expects a persistent controller; subclasses
            // override to accept a transient one.
            get { return false; }
        }

        /// <summary>
        ///     The help dialog keyword associated with this wizard.
        /// </summary>
        public virtual string HelpDialogKeyword
        {
            // An empty keyword is the default for views with no help topic; subclasses supply
            // their own.
            get { return string.Empty; }
        }
        
        /// <summary>
        ///     The optional background image to use for wizard art. 
        /// </summary>
        public virtual Bitmap WizardBackgroundImage
        {
            // Each read goes through the generated resource accessor, so callers should not assume
            // the same Bitmap instance comes back twice.
            get { return Resources.WizardBackgroundCover_Full; }
        }

        /// <summary>
        ///     Gets a value indicating whether or not to show a login prompt.
        /// </summary>        
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Login", Justification = "Preferred term")]
        public virtual bool ShowLogin
        {
            // Defaults to prompting for login; subclasses that need no sign-in override this to
            // return false.
            get { return true; }
        }

        /// <summary>
        /// Gets the model
        /// </summary>
        internal IWizardModel Model
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the controller
        /// </summary>
        protected IWizardController Controller
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets the parent control of the embedded view.
        /// </summary>
        /// <param name="parentControl">The control to which this embedded view should be set as the parent.</param>
        internal void SetParent(Control parentControl)
        {
            // The embedded view can only have its parent set if it  
            // hasn't already been set.
            // Otherwise fail silently.
            if (this.Parent == null)
            {
                // Reassignment is ignored without notice, so a second call with a different
                // control leaves the view in its first host; callers cannot detect the rejected
                // move.
                this.Parent = parentControl;
            }
        }
    }
}
