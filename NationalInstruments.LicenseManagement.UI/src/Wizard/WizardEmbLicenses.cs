using System;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controller;
using NationalInstruments.LicenseManagement.UI.Controls;
using NationalInstruments.LicenseManagement.UI.Model;

namespace NationalInstruments.LicenseManagement.UI.Wizard
{
    /// <summary>
    /// First wizard step: the licences of the model with a serial number box for each activatable
    /// one, and the buttons the model allows (Activate, Evaluate, Launch) next to Exit.
    /// </summary>
    internal class WizardEmbLicenses : WizardEmbView
    {
        private IxridexPanelControl pnlHeader;
        private IxridexLabelControl lblTitle;
        private IxridexLabelControl lblMessage;
        private IxridexWizardListFrame pnlListFrame;
        private FlowLayoutPanel pnlButtons;
        private IxridexSimpleButtonTransparent btnActivate;
        private IxridexSimpleButtonTransparent btnEvaluate;
        private IxridexSimpleButtonTransparent btnLaunch;
        private IxridexSimpleButtonTransparent btnExit;

        public WizardEmbLicenses(IWizardModel model, IWizardController controller, Control parent)
            : base(model, controller, parent)
        {
            InitializeComponent();
            Localizer.LocalizeUserControl(this);
            // FillList runs after localization, so the message it sets replaces the empty text
            // lblMessage was localized with.
            FillList();
        }

        /// <summary>
        /// Shows the model's current licences, results and allowed buttons.
        /// </summary>
        internal void FillList()
        {
            Cursor = Cursors.WaitCursor;
            DrawingControl.SuspendDrawing(this);

            // The ordered list is a fresh copy on each read, so it is read once to keep the count
            // and the rows in step.
            var wizardLicenseInfos = Model.OrderedWizardLicenseInfos;
            pnlListFrame.FillWithLicenseInfos(wizardLicenseInfos);

            // An empty list takes precedence over the mode-specific message.
            string message = wizardLicenseInfos.Count == 0 ? ResourceStrings.MessageNothingToActivate
                : Model.CustomWizardInfo.WizardMode == WizardMode.ActivateAll ? ResourceStrings.MessageActivateAll
                : ResourceStrings.MessageLicense;
            lblMessage.Text = Localizer.GetString(message);

            btnActivate.Visible = Model.CanActivate;
            btnEvaluate.Visible = Model.CanEvaluateCore;
            // Reading this property performs a checkout each time FillList runs.
            btnLaunch.Visible = Model.CanLaunchActivatedProduct;

            DrawingControl.ResumeDrawing(this);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// An exception from a controller choice is logged and does not leave the Click handler.
        /// </summary>
        private void RunChoice(Action choice)
        {
            try
            {
                choice();
            }
            catch (Exception exception)
            {
                Logger.LogException("Exception running a choice of the activation wizard. Details: {0}", exception);
            }
        }

        private IxridexSimpleButtonTransparent CreateButton(string name, Action choice)
        {
            var button = new IxridexSimpleButtonTransparent
            {
                BorderColor = ControlUtils.NIGrayCool81,
                DownBorderColor = ControlUtils.NIHighlight,
                DownFillColor = ControlUtils.NIHighlight,
                DownTextColor = Color.White,
                FillColor = Color.Transparent,
                HoverBorderColor = ControlUtils.NIHighlight,
                HoverFillColor = ControlUtils.FiftyPercentBlack,
                HoverTextColor = Color.White,
                Margin = new Padding(10, 0, 0, 0),
                Name = name,
                ResourceLookupString = "WizardEmbLicenses." + name,
                Size = new Size(160, 35),
                TextColor = Color.White
            };
            button.Click += (sender, e) => RunChoice(choice);
            pnlButtons.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// The buttons flow right to left, so Exit, added first, sits rightmost and Activate sits
        /// leftmost. The Fill list frame is added to Controls before the header and the buttons, so
        /// it docks last and takes only the space between them.
        /// </summary>
        private void InitializeComponent()
        {
            pnlHeader = new IxridexPanelControl();
            lblTitle = new IxridexLabelControl();
            lblMessage = new IxridexLabelControl();
            pnlListFrame = new IxridexWizardListFrame();
            pnlButtons = new FlowLayoutPanel();
            SuspendLayout();

            lblTitle.Appearance.Font = new Font("Segoe UI Semibold", 14F, FontStyle.Bold);
            lblTitle.Appearance.ForeColor = Color.White;
            lblTitle.Location = new Point(15, 15);
            lblTitle.Name = "lblTitle";
            lblTitle.ResourceLookupString = "WizardEmbLicenses.lblTitle";

            lblMessage.Appearance.ForeColor = Color.White;
            lblMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblMessage.Location = new Point(15, 60);
            lblMessage.Size = new Size(920, 35);
            lblMessage.Name = "lblMessage";
            lblMessage.ResourceLookupString = "Global.EmptyString";

            pnlHeader.Appearance.BackColor = Color.Transparent;
            pnlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlHeader.Controls.Add(lblTitle);
            pnlHeader.Controls.Add(lblMessage);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(950, 103);

            pnlListFrame.Appearance.BackColor = Color.Transparent;
            pnlListFrame.BorderColor = ControlUtils.BorderGray;
            pnlListFrame.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlListFrame.Dock = DockStyle.Fill;
            pnlListFrame.Name = "pnlListFrame";
            pnlListFrame.Padding = new Padding(15, 0, 15, 0);

            pnlButtons.BackColor = Color.Transparent;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Padding = new Padding(15);
            pnlButtons.Size = new Size(950, 65);
            btnExit = CreateButton("btnExit", Controller.Exit);
            btnLaunch = CreateButton("btnLaunch", Controller.Launch);
            btnEvaluate = CreateButton("btnEvaluate", Controller.Evaluate);
            btnActivate = CreateButton("btnActivate", Controller.Activate);

            Appearance.BackColor = Color.Transparent;
            Controls.Add(pnlListFrame);
            Controls.Add(pnlHeader);
            Controls.Add(pnlButtons);
            Name = "WizardEmbLicenses";
            ResumeLayout(false);
        }
    }
}
