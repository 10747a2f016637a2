namespace NationalInstruments.LicenseManagement.UI.Controls
{
    using NationalInstruments.LicenseManagement.Engine;
    using NationalInstruments.LicenseManagement.UI.Common;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;

    [ExcludeFromCodeCoverage]
    public class EmbeddedView : IxridexUserControl
    {
        #region General

        /// <summary>
        /// The view starts hidden and fills its parent; it stays invisible until something calls
        /// Show.
        /// </summary>
        public EmbeddedView(Control parent)
        {
            Dock = DefaultDock;
            this.Parent = parent;
            Hide();
        }

        protected EmbeddedView()
        {
            // Constructor for designer only
            Logger.AssertTrue(ControlUtils.IsDesignTime,
                "This constructor is for the designer only");
        }

        #endregion

        #region Control Overrides

        /// <summary>
        /// Redeclared to attach DefaultDock as the designer default.
        /// </summary>
        [DefaultValue(DefaultDock)]
        public new DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                base.Dock = value;
            }
        }

        public new Size Size
        {
            get
            {
                return base.Size; 
            }
            // Outside design time the assignment is silently dropped, so setting Size at run time
            // never changes the view.
            set
            {
                // Avoid setting the size if opened as an MDI child.  The window manager does not handle
                // the setting of the size very graceully -- when the user attempts to resize the MDI 
                // child, instead of actuall resizing it resets it to the same size as before.
                if (ControlUtils.IsDesignTime)
                {
                    base.Size = value;
                }
            }
        }

        #endregion

        #region Constants

        private const DockStyle DefaultDock = DockStyle.Fill;

        #endregion
    }
}
