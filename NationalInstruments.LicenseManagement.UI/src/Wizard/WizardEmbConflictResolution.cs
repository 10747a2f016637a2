/*
 * A wizard step that lists conflict resolution entries taken from a model and offers a single
 * Continue button. The constructor builds the designer layout, stores the model and controller,
 * localizes the controls, and then fills the list frame from the model. Clicking Continue asks the
 * controller to complete conflict resolution. Disposing with managed resources asks the same
 * controller to cancel it.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controller;
using NationalInstruments.LicenseManagement.UI.Model;


namespace NationalInstruments.LicenseManagement.UI.Wizard
{
    /// <summary>
    /// Wizard step to display the conflict resolutions entered and fetched.
    /// </summary>
    internal class WizardEmbConflictResolution : WizardEmbView
    {
        #region member variables

        private IConflictResolutionModel conflictResolutionModel;
        private IConflictResolutionController conflictResolutionController;

        private System.ComponentModel.IContainer components = null;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexWizardListFrame pnlListFrame;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl pnlButtons;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexSimpleButtonTransparent btnContinue;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl pnlHeader;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl pnlHeaderLeft;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblEnterSerialNumbers;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl pnlHeaderRight;
        private NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl pnlListFooter;

        #endregion

        #region constructors

        public WizardEmbConflictResolution(IConflictResolutionModel conflictResolutionModel, IConflictResolutionController conflictResolutionController)
            : base(null, null, null)
        {
            InitializeComponent();

            this.conflictResolutionModel = conflictResolutionModel;
            this.conflictResolutionController = conflictResolutionController;

            // Localization has to run after InitializeComponent, because it works on the controls
            // created there, whose ResourceLookupString keys are also set there.
            Localizer.LocalizeUserControl(this);
            // This call has to come after the model field is assigned, since FillList reads it.
            FillList();
        }

        #endregion

        #region properties

        public override string HelpDialogKeyword { get { return "activating.html"; } }

        public override bool IsTransient => true;

        #endregion

        #region methods

        void FillList()
        {
            this.Cursor = Cursors.WaitCursor;
            // Drawing is suspended so the entries added by the list frame are painted once, when
            // drawing resumes, rather than row by row.
            DrawingControl.SuspendDrawing(this);

            pnlListFrame.FillWithConflictResolutionEntries(conflictResolutionModel);

            DrawingControl.ResumeDrawing(this);
            this.Cursor = Cursors.Default;
        }

        #endregion

        #region event handlers

        void BtnContinue_Click(object sender, EventArgs e)
        {
            try
            {
                conflictResolutionController.CompleteConflictResolution();
            }
            catch (Exception exception)
            {
                // The exception is logged and not rethrown, so a failed completion never leaves
                // this click handler.
                Logger.LogException("Exception trying to Resolve conflicts from the Conflicts Resolution dialog. Details: {0}", exception);
            }
        }

        #endregion

        #region overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancellation is requested on every disposing call, whether or not Continue
                // already completed resolution.
                conflictResolutionController.CancelConflictResolution();

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pnlButtons = new NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl();
            this.btnContinue = new NationalInstruments.LicenseManagement.UI.Controls.IxridexSimpleButtonTransparent();
            this.pnlHeader = new NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl();
            this.pnlHeaderRight = new NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl();
            this.pnlHeaderLeft = new NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl();
            this.lblEnterSerialNumbers = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
            this.pnlListFooter = new NationalInstruments.LicenseManagement.UI.Controls.IxridexPanelControl();
            this.pnlListFrame = new NationalInstruments.LicenseManagement.UI.Controls.IxridexWizardListFrame();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnContinue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeaderRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeaderLeft)).BeginInit();
            this.pnlHeaderLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlListFooter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlListFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlButtons.Controls.Add(this.btnContinue);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 465);
            this.pnlButtons.MaximumSize = new System.Drawing.Size(950, 65);
            this.pnlButtons.MinimumSize = new System.Drawing.Size(950, 65);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Padding = new System.Windows.Forms.Padding(15);
            this.pnlButtons.Size = new System.Drawing.Size(950, 65);
            this.pnlButtons.TabIndex = 0;
            // 
            // btnContinue
            // 
            this.btnContinue.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnContinue.Appearance.Options.UseBackColor = true;
            this.btnContinue.BorderColor = System.Drawing.Color.FromArgb(199, 204, 209);
            this.btnContinue.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnContinue.BtnMinimumSize = new System.Drawing.Size(215, 35);
            this.btnContinue.BtnSize = new System.Drawing.Size(215, 35);
            this.btnContinue.Disabled = false;
            this.btnContinue.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnContinue.DownBorderColor = System.Drawing.Color.FromArgb(67, 134, 185);
            this.btnContinue.DownFillColor = System.Drawing.Color.FromArgb(67, 134, 185);
            this.btnContinue.DownTextColor = System.Drawing.Color.White;
            this.btnContinue.FillColor = System.Drawing.Color.Transparent;
            this.btnContinue.HoverBorderColor = System.Drawing.Color.FromArgb(67, 134, 185);
            this.btnContinue.HoverFillColor = System.Drawing.Color.FromArgb(128, 0, 0, 0);
            this.btnContinue.HoverTextColor = System.Drawing.Color.White;
            this.btnContinue.Image = null;
            this.btnContinue.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.None;
            this.btnContinue.Location = new System.Drawing.Point(720, 15);
            this.btnContinue.MaximumSize = new System.Drawing.Size(400, 35);
            this.btnContinue.MinimumSize = new System.Drawing.Size(215, 35);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.ResourceLookupString = "WizardEmbConflictResolution.btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(215, 35);
            this.btnContinue.TabIndex = 0;
            this.btnContinue.TextColor = System.Drawing.Color.White;
            this.btnContinue.Click += new System.EventHandler(this.BtnContinue_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.Appearance.Options.UseBackColor = true;
            this.pnlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeader.Controls.Add(this.pnlHeaderRight);
            this.pnlHeader.Controls.Add(this.pnlHeaderLeft);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(950, 103);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlHeaderRight
            // 
            this.pnlHeaderRight.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeaderRight.Appearance.Options.UseBackColor = true;
            this.pnlHeaderRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeaderRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlHeaderRight.Location = new System.Drawing.Point(647, 0);
            this.pnlHeaderRight.Name = "pnlHeaderRight";
            this.pnlHeaderRight.Padding = new System.Windows.Forms.Padding(0, 15, 15, 0);
            this.pnlHeaderRight.Size = new System.Drawing.Size(303, 103);
            this.pnlHeaderRight.TabIndex = 0;
            // 
            // pnlHeaderLeft
            // 
            this.pnlHeaderLeft.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeaderLeft.Appearance.Options.UseBackColor = true;
            this.pnlHeaderLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlHeaderLeft.Controls.Add(this.lblEnterSerialNumbers);
            this.pnlHeaderLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeaderLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderLeft.Name = "pnlHeaderLeft";
            this.pnlHeaderLeft.Padding = new System.Windows.Forms.Padding(15, 15, 15, 5);
            this.pnlHeaderLeft.Size = new System.Drawing.Size(950, 103);
            this.pnlHeaderLeft.TabIndex = 0;
            // 
            // lblEnterSerialNumbers
            // 
            this.lblEnterSerialNumbers.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnterSerialNumbers.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblEnterSerialNumbers.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblEnterSerialNumbers.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblEnterSerialNumbers.Location = new System.Drawing.Point(15, 77);
            this.lblEnterSerialNumbers.Name = "lblEnterSerialNumbers";
            this.lblEnterSerialNumbers.ResourceLookupString = "WizardEmbConflictResolution.lblConflictResolution";
            this.lblEnterSerialNumbers.Size = new System.Drawing.Size(920, 21);
            this.lblEnterSerialNumbers.TabIndex = 0;
            this.lblEnterSerialNumbers.Text = "lblConflictResolution";
            // 
            // pnlListFooter
            // 
            this.pnlListFooter.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlListFooter.Appearance.Options.UseBackColor = true;
            this.pnlListFooter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlListFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlListFooter.Location = new System.Drawing.Point(0, 400);
            this.pnlListFooter.Name = "pnlListFooter";
            this.pnlListFooter.Size = new System.Drawing.Size(950, 65);
            this.pnlListFooter.TabIndex = 0;
            // 
            // pnlListFrame
            // 
            this.pnlListFrame.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlListFrame.Appearance.Options.UseBackColor = true;
            this.pnlListFrame.BorderColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.pnlListFrame.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlListFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlListFrame.Location = new System.Drawing.Point(0, 103);
            this.pnlListFrame.Margin = new System.Windows.Forms.Padding(0);
            this.pnlListFrame.Name = "pnlListFrame";
            this.pnlListFrame.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.pnlListFrame.Size = new System.Drawing.Size(950, 297);
            this.pnlListFrame.TabIndex = 0;
            // 
            // WizardEmbConflictResolution
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlListFrame);
            this.Controls.Add(this.pnlListFooter);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlButtons);
            this.MaximumSize = new System.Drawing.Size(950, 530);
            this.MinimumSize = new System.Drawing.Size(950, 530);
            this.Name = "WizardEmbConflictResolution";
            this.Size = new System.Drawing.Size(950, 530);
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnContinue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeaderRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeaderLeft)).EndInit();
            this.pnlHeaderLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlListFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlListFrame)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
