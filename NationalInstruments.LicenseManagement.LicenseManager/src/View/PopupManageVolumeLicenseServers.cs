using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Controls;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    /// <summary>
    /// Lists the network licence servers kept by the engine and adds or removes them by name.
    /// Closing the popup reloads the main form, so the Network Licenses view shows the new list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class PopupManageVolumeLicenseServers : IxridexSimpleForm
    {
        private readonly FrmMain frmMain;
        private IxridexLabelControl lblTitle;
        private IxridexLabelControl lblServerName;
        private TextBox txtServerName;
        private IxridexSimpleButton btnAdd;
        private ListBox lstServers;
        private IxridexSimpleButton btnRemove;
        private IxridexSimpleButton btnClose;

        public PopupManageVolumeLicenseServers(FrmMain frmMain)
        {
            InitializeComponent();
            this.frmMain = frmMain;
            LoadServers();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Runs after the base handling on every close, whichever way the popup is closed.
            frmMain.Reload();
        }

        private void LoadServers()
        {
            // Rebuilt from the engine each time, so the list matches it after an add or remove.
            // Clearing drops the selection, and UpdateButtons then disables Remove.
            lstServers.Items.Clear();
            foreach (var server in LicensingEngine.NetworkServers)
            {
                lstServers.Items.Add(server.DisplayName);
            }

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            btnAdd.Enabled = !string.IsNullOrWhiteSpace(txtServerName.Text);
            btnRemove.Enabled = lstServers.SelectedItem != null;
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed so the stored name and the duplicate check both ignore surrounding
                // spaces.
                string name = txtServerName.Text.Trim();
                // A name already in the list (in any case) is not added twice.
                if (!lstServers.Items.Cast<string>().Any(item => string.Equals(item, name, StringComparison.OrdinalIgnoreCase)))
                {
                    LicensingEngine.AddNetworkServer(name);
                }

                // Cleared even for a duplicate. The TextChanged handler then disables Add.
                txtServerName.Clear();
                LoadServers();
            }
            catch (Exception ex)
            {
                Logger.LogException("The Add button of the Manage Servers dialog encountered error: {0}", ex);
            }
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstServers.SelectedItem is string name)
                {
                    // The list holds DisplayName strings, so the server is removed by its display
                    // name.
                    LicensingEngine.RemoveNetworkServer(name);
                    LoadServers();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("The Remove button of the Manage Servers dialog encountered error: {0}", ex);
            }
        }

        private void InitializeComponent()
        {
            lblTitle = new IxridexLabelControl();
            lblServerName = new IxridexLabelControl();
            txtServerName = new TextBox();
            btnAdd = new IxridexSimpleButton();
            lstServers = new ListBox();
            btnRemove = new IxridexSimpleButton();
            btnClose = new IxridexSimpleButton();
            SuspendLayout();
            //
            // lblTitle
            //
            lblTitle.Appearance.Font = new Font("Segoe UI Semibold", 12F);
            lblTitle.Location = new Point(12, 6);
            lblTitle.Name = "lblTitle";
            lblTitle.ResourceLookupString = "PopupManageVolumeLicenseServers.lblTitle";
            //
            // lblServerName
            //
            lblServerName.Location = new Point(12, 44);
            lblServerName.Name = "lblServerName";
            lblServerName.ResourceLookupString = "PopupManageVolumeLicenseServers.lblServerName";
            //
            // txtServerName
            //
            txtServerName.Location = new Point(12, 64);
            txtServerName.Name = "txtServerName";
            txtServerName.Size = new Size(300, 23);
            txtServerName.TabIndex = 0;
            txtServerName.TextChanged += (sender, e) => UpdateButtons();
            //
            // btnAdd
            //
            btnAdd.Location = new Point(320, 63);
            btnAdd.Name = "btnAdd";
            btnAdd.ResourceLookupString = "PopupManageVolumeLicenseServers.btnAdd";
            btnAdd.Size = new Size(88, 25);
            btnAdd.TabIndex = 1;
            btnAdd.Click += BtnAdd_Click;
            //
            // lstServers
            //
            lstServers.IntegralHeight = false;
            lstServers.Location = new Point(12, 96);
            lstServers.Name = "lstServers";
            lstServers.Size = new Size(300, 160);
            lstServers.TabIndex = 2;
            lstServers.SelectedIndexChanged += (sender, e) => UpdateButtons();
            //
            // btnRemove
            //
            btnRemove.Location = new Point(320, 96);
            btnRemove.Name = "btnRemove";
            btnRemove.ResourceLookupString = "PopupManageVolumeLicenseServers.btnRemove";
            btnRemove.Size = new Size(88, 25);
            btnRemove.TabIndex = 3;
            btnRemove.Click += BtnRemove_Click;
            //
            // btnClose
            //
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(320, 268);
            btnClose.Name = "btnClose";
            btnClose.ResourceLookupString = "Global.Close";
            btnClose.Size = new Size(88, 25);
            btnClose.TabIndex = 4;
            //
            // PopupManageVolumeLicenseServers
            //
            AcceptButton = btnAdd;
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new Size(420, 305);
            Controls.Add(lblTitle);
            Controls.Add(lblServerName);
            Controls.Add(txtServerName);
            Controls.Add(btnAdd);
            Controls.Add(lstServers);
            Controls.Add(btnRemove);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupManageVolumeLicenseServers";
            ResourceLookupString = "Global.EmptyString";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
