namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    partial class EmbMainLocalLicenses
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.subscriptionNoticePanel = new Controls.SubscriptionNoticePanel();
            this.spacerPanel = new System.Windows.Forms.Panel();
            this.findPanel = new Controls.FindPanel();
            this.treeList = new UI.Controls.IxridexTreeList();
            this.colLicense = new UI.Controls.IxridexTreeListColumn();
            this.colStatus = new UI.Controls.IxridexTreeListColumn();
            this.icboLicenseStatus = new Controls.IxridexImageComboBoxEdit.IxridexRepositoryItemImageComboBox();
            this.colExpiration = new UI.Controls.IxridexTreeListColumn();
            this.colSerialNumber = new UI.Controls.IxridexTreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icboLicenseStatus)).BeginInit();
            SuspendLayout();
            //
            // subscriptionNoticePanel
            //
            this.subscriptionNoticePanel.Dock = System.Windows.Forms.DockStyle.Top;
            //
            // spacerPanel
            //
            this.spacerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.spacerPanel.Height = 6;
            //
            // findPanel
            //
            this.findPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.findPanel.Location = new System.Drawing.Point(0, 0);
            this.findPanel.Name = "findPanel";
            this.findPanel.Size = new System.Drawing.Size(700, 25);
            this.findPanel.TabIndex = 1;
            this.findPanel.FindValueChanged += new System.EventHandler<Controls.FindPanel.FindValueChangedEventArgs>(this.FindPanel_FindValueChanged);
            //
            // treeList
            //
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
                    this.colLicense,
                    this.colStatus,
                    this.colExpiration,
                    this.colSerialNumber});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.LevelsWithoutImages = 2;
            this.treeList.Location = new System.Drawing.Point(0, 25);
            this.treeList.Name = "treeList";
            this.treeList.OptionsFind.FindFilterColumns = "Name";
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                    this.icboLicenseStatus});
            this.treeList.Size = new System.Drawing.Size(700, 350);
            this.treeList.TabIndex = 0;
            this.treeList.SelectionChanged += new System.EventHandler(this.TreeList_SelectionChanged);
            this.treeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.TreeList_PopupMenuShowing);
            //
            // colLicense
            //
            this.colLicense.Caption = "colLicense";
            this.colLicense.FieldName = "Name";
            this.colLicense.MinWidth = 200;
            this.colLicense.Name = "colLicense";
            this.colLicense.Visible = true;
            this.colLicense.VisibleIndex = 0;
            this.colLicense.Width = 200;
            //
            // colStatus
            //
            this.colStatus.Caption = "colStatus";
            this.colStatus.ColumnEdit = this.icboLicenseStatus;
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 1;
            this.colStatus.Width = 100;
            //
            // icboLicenseStatus
            //
            this.icboLicenseStatus.Name = "icboLicenseStatus";
            //
            // colExpiration
            //
            this.colExpiration.Caption = "colExpiration";
            this.colExpiration.FieldName = "ExpirationDisplayString";
            this.colExpiration.MinWidth = 100;
            this.colExpiration.Name = "colExpiration";
            this.colExpiration.Visible = true;
            this.colExpiration.VisibleIndex = 2;
            this.colExpiration.Width = 100;
            //
            // colSerialNumber
            //
            this.colSerialNumber.Caption = "colSerialNumber";
            this.colSerialNumber.FieldName = "SerialNumber";
            this.colSerialNumber.MinWidth = 100;
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.Visible = true;
            this.colSerialNumber.VisibleIndex = 3;
            this.colSerialNumber.Width = 100;
            //
            // EmbMainLocalLicenses
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.findPanel);
            this.Controls.Add(this.spacerPanel);
            this.Controls.Add(this.subscriptionNoticePanel);
            this.Name = "EmbMainLocalLicenses";
            this.Size = new System.Drawing.Size(700, 375);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icboLicenseStatus)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Top-docked controls stack in reverse of the order they are added to Controls, so the
        /// notice sits above the spacer and the find panel, and the tree fills what remains.
        /// </summary>
        private Controls.SubscriptionNoticePanel subscriptionNoticePanel;
        private System.Windows.Forms.Panel spacerPanel;
        private Controls.FindPanel findPanel;
        private UI.Controls.IxridexTreeList treeList;
        private UI.Controls.IxridexTreeListColumn colLicense;
        private UI.Controls.IxridexTreeListColumn colStatus;
        private UI.Controls.IxridexTreeListColumn colExpiration;
        private Controls.IxridexImageComboBoxEdit.IxridexRepositoryItemImageComboBox icboLicenseStatus;
        private UI.Controls.IxridexTreeListColumn colSerialNumber;
    }
}
