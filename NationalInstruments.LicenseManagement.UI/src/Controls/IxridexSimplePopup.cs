using NationalInstruments.LicenseManagement.UI.Controls;
using NationalInstruments.LicenseManagement.UI.Properties;
using NationalInstruments.LicenseManagement.UI.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// End-user facing popup form
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class IxridexSimplePopup : IxridexSimpleForm
    {
        private string title = string.Empty;
        private string message = string.Empty;

        /// <summary>
        /// Creates the popup with the default strings
        /// </summary>
        public IxridexSimplePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the resource strings used to populate the controls
        /// </summary>
        /// <param name="title">Title string.</param>
        /// <param name="message">Message string.</param>
        public IxridexSimplePopup(string title, string message)
        {
            InitializeComponent();
            this.title = title;
            this.message = message;
        }

        #region Properties
        /// <summary>
        /// Whether the title is click-through transparent for click events on the UI thread.
        /// </summary>
        [DefaultValue(false)]
        public bool TitleClickThrough
        {
            get { return lblTitle.ClickThrough; }
            set { lblTitle.ClickThrough = value; }
        }

        /// <summary>
        /// Reference to the title label
        /// </summary>
        public IxridexLabelControl LabelTitle
        {
            get { return lblTitle; }
            set { lblTitle = value; }
        }

        /// <summary>
        /// Reference to the message label
        /// </summary>
        public IxridexLabelControl LabelMessage
        {
            get { return lblMessage; }
            set { lblMessage = value; }
        }

        #endregion

        /// <summary>
        /// Closes the popup when Escape is pressed.
        /// </summary>
        /// <param name="msg">Window message.</param>
        /// <param name="keyData">The key that was pressed.</param>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape is handled before the child controls see the key, so it closes the popup
            // whichever control has focus.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Sets up the controls when the popup form is displayed.
        /// </summary>
        /// <param name="sender">The object that sent this event</param>
        /// <param name="e">Event arguments</param>
        private void IxridexSimplePopup_Load(object sender, EventArgs e)
        {
            // Set default strings if none are passed in
            if (string.IsNullOrEmpty(title))
            {
                // A null or empty title or message is replaced by the "Global.EmptyString" lookup
                // key, so the localizer always receives a key.
                title = "Global.EmptyString";
            }

            if (string.IsNullOrEmpty(message))
            {
                message = "Global.EmptyString";
            }

            // Translate to the current locale
            lblTitle.Text = Localizer.GetString(title);
            // Text is set before the title is positioned so the title's width reflects the
            // translated text.
            lblMessage.Text = Localizer.GetString(message);

            // Center the title
            lblTitle.Location = new Point((ClientSize.Width - lblTitle.Width) / 2, lblTitle.Location.Y);
        }
    }
}
