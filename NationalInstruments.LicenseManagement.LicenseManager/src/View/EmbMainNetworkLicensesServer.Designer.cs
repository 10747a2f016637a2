using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace NationalInstruments.LicenseManagement.LicenseManager.View;

partial class EmbMainNetworkLicensesServer
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components is not null)
            {
                components.Dispose();
            }
            if (viewLoaded is not null)
            {
                viewLoaded.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        splitContainerControl = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexSplitContainerControl();
        layoutControlSidebar = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl();
        scrollableLabelListClientGroups = new NationalInstruments.LicenseManagement.LicenseManager.Controls.ScrollableLabelList();
        lblClientGroupHeader = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblClientComputerName = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblClientUsername = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblClientManage = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblClient = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblAdministratorNoInfo = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblAdministratorUrl = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblAdministratorEmail = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblAdministratorPhone = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblAdministratorName = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblAdministrator = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblServerServiceID = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblServerName = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        lblServer = new NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
        layoutGroupRoot = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup();
        emptySpaceItem = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexEmptySpaceItem();
        simpleSeparator4 = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator();
        layoutGroupClientInfo = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup();
        layoutClient = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutClientManage = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutClientUsername = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutClientComputerName = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutClientGroupHeader = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutClientGroups = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        simpleSeparator3 = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator();
        layoutGroupAdminInfo = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup();
        layoutAdministrator = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutAdministratorName = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutAdministratorPhone = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutAdministratorEmail = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutAdministratorUrl = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutAdministratorNoInfo = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        simpleSeparator2 = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator();
        layoutGroupServerInfo = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup();
        layoutServer = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutServerName = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        layoutServerServiceID = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem();
        simpleSeparator1 = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator();
        treeList = new NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeList();
        colLicense = new NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeListColumn();
        colModel = new NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeListColumn();
        icboModel = new NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexImageComboBoxEdit.IxridexRepositoryItemImageComboBox();
        colInUse = new NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeListColumn();
        findPanel = new NationalInstruments.LicenseManagement.LicenseManager.Controls.FindPanel();
        ((System.ComponentModel.ISupportInitialize)splitContainerControl).BeginInit();
        splitContainerControl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)layoutControlSidebar).BeginInit();
        layoutControlSidebar.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)layoutGroupRoot).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem).BeginInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator4).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutGroupClientInfo).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutClient).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientManage).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientUsername).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientComputerName).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientGroupHeader).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientGroups).BeginInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutGroupAdminInfo).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministrator).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorName).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorPhone).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorEmail).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorUrl).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorNoInfo).BeginInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutGroupServerInfo).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutServer).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutServerName).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutServerServiceID).BeginInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)treeList).BeginInit();
        ((System.ComponentModel.ISupportInitialize)icboModel).BeginInit();
        SuspendLayout();
        // 
        // splitContainerControl
        // 
        splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
        splitContainerControl.FixedPanelMaxSize = 350;
        splitContainerControl.Location = new System.Drawing.Point(0, 0);
        splitContainerControl.Name = "splitContainerControl";
        // 
        // splitContainerControl.Panel1
        // 
        splitContainerControl.Panel1.Controls.Add(layoutControlSidebar);
        splitContainerControl.Panel1.MinSize = 150;
        // 
        // splitContainerControl.Panel2
        // 
        splitContainerControl.Panel2.Controls.Add(treeList);
        splitContainerControl.Panel2.Controls.Add(findPanel);
        splitContainerControl.Size = new System.Drawing.Size(700, 325);
        splitContainerControl.SplitterPosition = 175;
        splitContainerControl.TabIndex = 0;
        splitContainerControl.Text = "splitContainerControl";
        splitContainerControl.SplitterPositionChanged += SplitContainerControl_SplitterPositionChanged;
        // 
        // layoutControlSidebar
        // 
        layoutControlSidebar.Controls.Add(scrollableLabelListClientGroups);
        layoutControlSidebar.Controls.Add(lblClientGroupHeader);
        layoutControlSidebar.Controls.Add(lblClientComputerName);
        layoutControlSidebar.Controls.Add(lblClientUsername);
        layoutControlSidebar.Controls.Add(lblClientManage);
        layoutControlSidebar.Controls.Add(lblClient);
        layoutControlSidebar.Controls.Add(lblAdministratorNoInfo);
        layoutControlSidebar.Controls.Add(lblAdministratorUrl);
        layoutControlSidebar.Controls.Add(lblAdministratorEmail);
        layoutControlSidebar.Controls.Add(lblAdministratorPhone);
        layoutControlSidebar.Controls.Add(lblAdministratorName);
        layoutControlSidebar.Controls.Add(lblAdministrator);
        layoutControlSidebar.Controls.Add(lblServerServiceID);
        layoutControlSidebar.Controls.Add(lblServerName);
        layoutControlSidebar.Controls.Add(lblServer);
        layoutControlSidebar.Dock = System.Windows.Forms.DockStyle.Fill;
        layoutControlSidebar.Location = new System.Drawing.Point(0, 0);
        layoutControlSidebar.Name = "layoutControlSidebar";
        layoutControlSidebar.OptionsView.EnableIndentsInGroupsWithoutBorders = true;
        layoutControlSidebar.OptionsView.ShareLookAndFeelWithChildren = false;
        layoutControlSidebar.Root = layoutGroupRoot;
        layoutControlSidebar.Size = new System.Drawing.Size(175, 325);
        layoutControlSidebar.TabIndex = 0;
        layoutControlSidebar.Text = "layoutControlSidebar";
        // 
        // scrollableLabelListClientGroups
        // 
        scrollableLabelListClientGroups.Location = new System.Drawing.Point(20, 276);
        scrollableLabelListClientGroups.Name = "scrollableLabelListClientGroups";
        scrollableLabelListClientGroups.Size = new System.Drawing.Size(143, 37);
        scrollableLabelListClientGroups.TabIndex = 14;
        // 
        // lblClientGroupHeader
        // 
        lblClientGroupHeader.AllowHtmlString = true;
        lblClientGroupHeader.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblClientGroupHeader.AutoEllipsis = true;
        lblClientGroupHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblClientGroupHeader.Location = new System.Drawing.Point(20, 259);
        lblClientGroupHeader.Name = "lblClientGroupHeader";
        lblClientGroupHeader.Size = new System.Drawing.Size(143, 15);
        lblClientGroupHeader.TabIndex = 13;
        lblClientGroupHeader.Text = "lblClientGroupHeader";
        // 
        // lblClientComputerName
        // 
        lblClientComputerName.AllowHtmlString = true;
        lblClientComputerName.Appearance.Image = UI.Properties.Resources.ComputerGray;
        lblClientComputerName.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblClientComputerName.AutoEllipsis = true;
        lblClientComputerName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblClientComputerName.ImageAlignToText = ImageAlignToText.LeftCenter;
        lblClientComputerName.Location = new System.Drawing.Point(20, 235);
        lblClientComputerName.Name = "lblClientComputerName";
        lblClientComputerName.ResourceLookupString = "Global.EmptyString";
        lblClientComputerName.Size = new System.Drawing.Size(143, 20);
        lblClientComputerName.TabIndex = 12;
        lblClientComputerName.Text = "lblClientComputerName";
        // 
        // lblClientUsername
        // 
        lblClientUsername.AllowHtmlString = true;
        lblClientUsername.Appearance.Image = UI.Properties.Resources.UserGray;
        lblClientUsername.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblClientUsername.AutoEllipsis = true;
        lblClientUsername.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblClientUsername.ImageAlignToText = ImageAlignToText.LeftCenter;
        lblClientUsername.Location = new System.Drawing.Point(20, 213);
        lblClientUsername.Name = "lblClientUsername";
        lblClientUsername.ResourceLookupString = "Global.EmptyString";
        lblClientUsername.Size = new System.Drawing.Size(143, 20);
        lblClientUsername.TabIndex = 11;
        lblClientUsername.Text = "lblClientUsername";
        // 
        // lblClientManage
        // 
        lblClientManage.AllowHtmlString = true;
        lblClientManage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        lblClientManage.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblClientManage.AutoEllipsis = true;
        lblClientManage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblClientManage.Location = new System.Drawing.Point(89, 196);
        lblClientManage.Name = "lblClientManage";
        lblClientManage.Size = new System.Drawing.Size(74, 15);
        lblClientManage.TabIndex = 10;
        lblClientManage.Text = "lblClientManage";
        lblClientManage.HyperlinkClick += LblClientManage_HyperlinkClick;
        // 
        // lblClient
        // 
        lblClient.AllowHtmlString = true;
        lblClient.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblClient.AutoEllipsis = true;
        lblClient.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblClient.FontSemibold = true;
        lblClient.Location = new System.Drawing.Point(12, 196);
        lblClient.Name = "lblClient";
        lblClient.Size = new System.Drawing.Size(73, 15);
        lblClient.TabIndex = 9;
        lblClient.Text = "lblClient";
        // 
        // lblAdministratorNoInfo
        // 
        lblAdministratorNoInfo.AllowHtmlString = true;
        lblAdministratorNoInfo.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblAdministratorNoInfo.AutoEllipsis = true;
        lblAdministratorNoInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblAdministratorNoInfo.Location = new System.Drawing.Point(20, 162);
        lblAdministratorNoInfo.Name = "lblAdministratorNoInfo";
        lblAdministratorNoInfo.Size = new System.Drawing.Size(143, 15);
        lblAdministratorNoInfo.TabIndex = 8;
        lblAdministratorNoInfo.Text = "lblAdministratorNoInfo";
        // 
        // lblAdministratorUrl
        // 
        lblAdministratorUrl.AllowHtmlString = true;
        lblAdministratorUrl.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblAdministratorUrl.AutoEllipsis = true;
        lblAdministratorUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblAdministratorUrl.Location = new System.Drawing.Point(20, 145);
        lblAdministratorUrl.Name = "lblAdministratorUrl";
        lblAdministratorUrl.ResourceLookupString = "Global.EmptyString";
        lblAdministratorUrl.Size = new System.Drawing.Size(143, 15);
        lblAdministratorUrl.TabIndex = 7;
        lblAdministratorUrl.Text = "lblAdministratorUrl";
        lblAdministratorUrl.HyperlinkClick += LblAdministratorUrl_HyperlinkClick;
        // 
        // lblAdministratorEmail
        // 
        lblAdministratorEmail.AllowHtmlString = true;
        lblAdministratorEmail.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblAdministratorEmail.AutoEllipsis = true;
        lblAdministratorEmail.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblAdministratorEmail.Location = new System.Drawing.Point(20, 128);
        lblAdministratorEmail.Name = "lblAdministratorEmail";
        lblAdministratorEmail.ResourceLookupString = "Global.EmptyString";
        lblAdministratorEmail.Size = new System.Drawing.Size(143, 15);
        lblAdministratorEmail.TabIndex = 6;
        lblAdministratorEmail.Text = "lblAdministratorEmail";
        lblAdministratorEmail.HyperlinkClick += LblAdministratorEmail_HyperlinkClick;
        // 
        // lblAdministratorPhone
        // 
        lblAdministratorPhone.AllowHtmlString = true;
        lblAdministratorPhone.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblAdministratorPhone.AutoEllipsis = true;
        lblAdministratorPhone.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblAdministratorPhone.Location = new System.Drawing.Point(20, 111);
        lblAdministratorPhone.Name = "lblAdministratorPhone";
        lblAdministratorPhone.ResourceLookupString = "Global.EmptyString";
        lblAdministratorPhone.Size = new System.Drawing.Size(143, 15);
        lblAdministratorPhone.TabIndex = 5;
        lblAdministratorPhone.Text = "lblAdministratorPhone";
        // 
        // lblAdministratorName
        // 
        lblAdministratorName.AllowHtmlString = true;
        lblAdministratorName.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblAdministratorName.AutoEllipsis = true;
        lblAdministratorName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblAdministratorName.Location = new System.Drawing.Point(20, 94);
        lblAdministratorName.Name = "lblAdministratorName";
        lblAdministratorName.ResourceLookupString = "Global.EmptyString";
        lblAdministratorName.Size = new System.Drawing.Size(143, 15);
        lblAdministratorName.TabIndex = 4;
        lblAdministratorName.Text = "lblAdministratorName";
        // 
        // lblAdministrator
        // 
        lblAdministrator.AllowHtmlString = true;
        lblAdministrator.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblAdministrator.AutoEllipsis = true;
        lblAdministrator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblAdministrator.FontSemibold = true;
        lblAdministrator.Location = new System.Drawing.Point(12, 77);
        lblAdministrator.Name = "lblAdministrator";
        lblAdministrator.Size = new System.Drawing.Size(151, 15);
        lblAdministrator.TabIndex = 3;
        lblAdministrator.Text = "lblAdministrator";
        // 
        // lblServerServiceID
        // 
        lblServerServiceID.AllowHtmlString = true;
        lblServerServiceID.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblServerServiceID.AutoEllipsis = true;
        lblServerServiceID.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblServerServiceID.Location = new System.Drawing.Point(20, 43);
        lblServerServiceID.Name = "lblServerServiceID";
        lblServerServiceID.ResourceLookupString = "Global.EmptyString";
        lblServerServiceID.Size = new System.Drawing.Size(143, 15);
        lblServerServiceID.TabIndex = 2;
        lblServerServiceID.Text = "lblServerServiceID";
        // 
        // lblServerName
        // 
        lblServerName.AllowHtmlString = true;
        lblServerName.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblServerName.AutoEllipsis = true;
        lblServerName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblServerName.Location = new System.Drawing.Point(20, 26);
        lblServerName.Name = "lblServerName";
        lblServerName.ResourceLookupString = "Global.EmptyString";
        lblServerName.Size = new System.Drawing.Size(143, 15);
        lblServerName.TabIndex = 1;
        lblServerName.Text = "lblServerName";
        // 
        // lblServer
        // 
        lblServer.AllowHtmlString = true;
        lblServer.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
        lblServer.AutoEllipsis = true;
        lblServer.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        lblServer.FontSemibold = true;
        lblServer.Location = new System.Drawing.Point(12, 9);
        lblServer.Name = "lblServer";
        lblServer.Size = new System.Drawing.Size(151, 15);
        lblServer.TabIndex = 0;
        lblServer.Text = "lblServer";
        // 
        // layoutGroupRoot
        // 
        layoutGroupRoot.CustomizationFormText = "Root";
        layoutGroupRoot.Items.AddRange(new BaseLayoutItem[] { emptySpaceItem, simpleSeparator4, layoutGroupClientInfo, simpleSeparator3, layoutGroupAdminInfo, simpleSeparator2, layoutGroupServerInfo, simpleSeparator1 });
        layoutGroupRoot.Location = new System.Drawing.Point(0, 0);
        layoutGroupRoot.Name = "layoutGroupRoot";
        layoutGroupRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        layoutGroupRoot.Size = new System.Drawing.Size(175, 325);
        layoutGroupRoot.Text = "layoutGroupRoot";
        // 
        // emptySpaceItem
        // 
        emptySpaceItem.CustomizationFormText = "emptySpaceItem";
        emptySpaceItem.Location = new System.Drawing.Point(0, 324);
        emptySpaceItem.MaxSize = new System.Drawing.Size(1, 1);
        emptySpaceItem.MinSize = new System.Drawing.Size(1, 1);
        emptySpaceItem.Name = "emptySpaceItem";
        emptySpaceItem.Size = new System.Drawing.Size(175, 1);
        emptySpaceItem.SizeConstraintsType = SizeConstraintsType.Custom;
        emptySpaceItem.Text = "emptySpaceItem";
        emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
        // 
        // simpleSeparator4
        // 
        simpleSeparator4.CustomizationFormText = "simpleSeparator4";
        simpleSeparator4.Location = new System.Drawing.Point(0, 323);
        simpleSeparator4.Name = "simpleSeparator4";
        simpleSeparator4.Size = new System.Drawing.Size(175, 1);
        simpleSeparator4.Text = "simpleSeparator4";
        // 
        // layoutGroupClientInfo
        // 
        layoutGroupClientInfo.CustomizationFormText = "layoutGroupClientInfo";
        layoutGroupClientInfo.Items.AddRange(new BaseLayoutItem[] { layoutClient, layoutClientManage, layoutClientUsername, layoutClientComputerName, layoutClientGroupHeader, layoutClientGroups });
        layoutGroupClientInfo.Location = new System.Drawing.Point(0, 188);
        layoutGroupClientInfo.Name = "layoutGroupClientInfo";
        layoutGroupClientInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 4, 6);
        layoutGroupClientInfo.Size = new System.Drawing.Size(175, 135);
        layoutGroupClientInfo.Text = "layoutGroupClientInfo";
        // 
        // layoutClient
        // 
        layoutClient.Control = lblClient;
        layoutClient.CustomizationFormText = "layoutClient";
        layoutClient.Location = new System.Drawing.Point(0, 0);
        layoutClient.Name = "layoutClient";
        layoutClient.Size = new System.Drawing.Size(77, 19);
        layoutClient.Text = "layoutClient";
        layoutClient.TextSize = new System.Drawing.Size(0, 0);
        layoutClient.TextToControlDistance = 0;
        layoutClient.TextVisible = false;
        // 
        // layoutClientManage
        // 
        layoutClientManage.Control = lblClientManage;
        layoutClientManage.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
        layoutClientManage.CustomizationFormText = "layoutClientManage";
        layoutClientManage.Location = new System.Drawing.Point(77, 0);
        layoutClientManage.Name = "layoutClientManage";
        layoutClientManage.Size = new System.Drawing.Size(78, 19);
        layoutClientManage.Text = "layoutClientManage";
        layoutClientManage.TextSize = new System.Drawing.Size(0, 0);
        layoutClientManage.TextToControlDistance = 0;
        layoutClientManage.TextVisible = false;
        layoutClientManage.TrimClientAreaToControl = false;
        layoutClientManage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // layoutClientUsername
        // 
        layoutClientUsername.Control = lblClientUsername;
        layoutClientUsername.CustomizationFormText = "layoutClientUsername";
        layoutClientUsername.Location = new System.Drawing.Point(0, 19);
        layoutClientUsername.Name = "layoutClientUsername";
        layoutClientUsername.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutClientUsername.Size = new System.Drawing.Size(155, 22);
        layoutClientUsername.Text = "layoutClientUsername";
        layoutClientUsername.TextSize = new System.Drawing.Size(0, 0);
        layoutClientUsername.TextToControlDistance = 0;
        layoutClientUsername.TextVisible = false;
        // 
        // layoutClientComputerName
        // 
        layoutClientComputerName.Control = lblClientComputerName;
        layoutClientComputerName.CustomizationFormText = "layoutClientComputerName";
        layoutClientComputerName.Location = new System.Drawing.Point(0, 41);
        layoutClientComputerName.Name = "layoutClientComputerName";
        layoutClientComputerName.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutClientComputerName.Size = new System.Drawing.Size(155, 22);
        layoutClientComputerName.Text = "layoutClientComputerName";
        layoutClientComputerName.TextSize = new System.Drawing.Size(0, 0);
        layoutClientComputerName.TextToControlDistance = 0;
        layoutClientComputerName.TextVisible = false;
        // 
        // layoutClientGroupHeader
        // 
        layoutClientGroupHeader.Control = lblClientGroupHeader;
        layoutClientGroupHeader.CustomizationFormText = "layoutClientGroupHeader";
        layoutClientGroupHeader.Location = new System.Drawing.Point(0, 63);
        layoutClientGroupHeader.Name = "layoutClientGroupHeader";
        layoutClientGroupHeader.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 2);
        layoutClientGroupHeader.Size = new System.Drawing.Size(155, 19);
        layoutClientGroupHeader.Text = "layoutClientGroupHeader";
        layoutClientGroupHeader.TextSize = new System.Drawing.Size(0, 0);
        layoutClientGroupHeader.TextToControlDistance = 0;
        layoutClientGroupHeader.TextVisible = false;
        layoutClientGroupHeader.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // layoutClientGroups
        // 
        layoutClientGroups.Control = scrollableLabelListClientGroups;
        layoutClientGroups.CustomizationFormText = "layoutClientGroups";
        layoutClientGroups.Location = new System.Drawing.Point(0, 82);
        layoutClientGroups.Name = "layoutClientGroups";
        layoutClientGroups.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutClientGroups.Size = new System.Drawing.Size(155, 39);
        layoutClientGroups.Text = "layoutClientGroups";
        layoutClientGroups.TextSize = new System.Drawing.Size(0, 0);
        layoutClientGroups.TextToControlDistance = 0;
        layoutClientGroups.TextVisible = false;
        layoutClientGroups.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // simpleSeparator3
        // 
        simpleSeparator3.CustomizationFormText = "simpleSeparator3";
        simpleSeparator3.Location = new System.Drawing.Point(0, 187);
        simpleSeparator3.Name = "simpleSeparator3";
        simpleSeparator3.Size = new System.Drawing.Size(175, 1);
        simpleSeparator3.Text = "simpleSeparator3";
        // 
        // layoutGroupAdminInfo
        // 
        layoutGroupAdminInfo.CustomizationFormText = "layoutGroupAdminInfo";
        layoutGroupAdminInfo.Items.AddRange(new BaseLayoutItem[] { layoutAdministrator, layoutAdministratorName, layoutAdministratorPhone, layoutAdministratorEmail, layoutAdministratorUrl, layoutAdministratorNoInfo });
        layoutGroupAdminInfo.Location = new System.Drawing.Point(0, 69);
        layoutGroupAdminInfo.Name = "layoutGroupAdminInfo";
        layoutGroupAdminInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 4, 6);
        layoutGroupAdminInfo.Size = new System.Drawing.Size(175, 118);
        layoutGroupAdminInfo.Text = "layoutGroupAdminInfo";
        // 
        // layoutAdministrator
        // 
        layoutAdministrator.Control = lblAdministrator;
        layoutAdministrator.CustomizationFormText = "layoutAdministrator";
        layoutAdministrator.Location = new System.Drawing.Point(0, 0);
        layoutAdministrator.Name = "layoutAdministrator";
        layoutAdministrator.Size = new System.Drawing.Size(155, 19);
        layoutAdministrator.Text = "layoutAdministrator";
        layoutAdministrator.TextSize = new System.Drawing.Size(0, 0);
        layoutAdministrator.TextToControlDistance = 0;
        layoutAdministrator.TextVisible = false;
        // 
        // layoutAdministratorName
        // 
        layoutAdministratorName.Control = lblAdministratorName;
        layoutAdministratorName.CustomizationFormText = "layoutAdministratorName";
        layoutAdministratorName.Location = new System.Drawing.Point(0, 19);
        layoutAdministratorName.Name = "layoutAdministratorName";
        layoutAdministratorName.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutAdministratorName.Size = new System.Drawing.Size(155, 17);
        layoutAdministratorName.Text = "layoutAdministratorName";
        layoutAdministratorName.TextSize = new System.Drawing.Size(0, 0);
        layoutAdministratorName.TextToControlDistance = 0;
        layoutAdministratorName.TextVisible = false;
        // 
        // layoutAdministratorPhone
        // 
        layoutAdministratorPhone.Control = lblAdministratorPhone;
        layoutAdministratorPhone.CustomizationFormText = "layoutAdministratorPhone";
        layoutAdministratorPhone.Location = new System.Drawing.Point(0, 36);
        layoutAdministratorPhone.Name = "layoutAdministratorPhone";
        layoutAdministratorPhone.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutAdministratorPhone.Size = new System.Drawing.Size(155, 17);
        layoutAdministratorPhone.Text = "layoutAdministratorPhone";
        layoutAdministratorPhone.TextSize = new System.Drawing.Size(0, 0);
        layoutAdministratorPhone.TextToControlDistance = 0;
        layoutAdministratorPhone.TextVisible = false;
        // 
        // layoutAdministratorEmail
        // 
        layoutAdministratorEmail.Control = lblAdministratorEmail;
        layoutAdministratorEmail.CustomizationFormText = "layoutAdministratorEmail";
        layoutAdministratorEmail.Location = new System.Drawing.Point(0, 53);
        layoutAdministratorEmail.Name = "layoutAdministratorEmail";
        layoutAdministratorEmail.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutAdministratorEmail.Size = new System.Drawing.Size(155, 17);
        layoutAdministratorEmail.Text = "layoutAdministratorEmail";
        layoutAdministratorEmail.TextSize = new System.Drawing.Size(0, 0);
        layoutAdministratorEmail.TextToControlDistance = 0;
        layoutAdministratorEmail.TextVisible = false;
        // 
        // layoutAdministratorUrl
        // 
        layoutAdministratorUrl.Control = lblAdministratorUrl;
        layoutAdministratorUrl.CustomizationFormText = "layoutAdministratorUrl";
        layoutAdministratorUrl.Location = new System.Drawing.Point(0, 70);
        layoutAdministratorUrl.Name = "layoutAdministratorUrl";
        layoutAdministratorUrl.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutAdministratorUrl.Size = new System.Drawing.Size(155, 17);
        layoutAdministratorUrl.Text = "layoutAdministratorUrl";
        layoutAdministratorUrl.TextSize = new System.Drawing.Size(0, 0);
        layoutAdministratorUrl.TextToControlDistance = 0;
        layoutAdministratorUrl.TextVisible = false;
        // 
        // layoutAdministratorNoInfo
        // 
        layoutAdministratorNoInfo.Control = lblAdministratorNoInfo;
        layoutAdministratorNoInfo.CustomizationFormText = "layoutAdministratorNoInfo";
        layoutAdministratorNoInfo.Location = new System.Drawing.Point(0, 87);
        layoutAdministratorNoInfo.Name = "layoutAdministratorNoInfo";
        layoutAdministratorNoInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutAdministratorNoInfo.Size = new System.Drawing.Size(155, 17);
        layoutAdministratorNoInfo.Text = "layoutAdministratorNoInfo";
        layoutAdministratorNoInfo.TextSize = new System.Drawing.Size(0, 0);
        layoutAdministratorNoInfo.TextToControlDistance = 0;
        layoutAdministratorNoInfo.TextVisible = false;
        // 
        // simpleSeparator2
        // 
        simpleSeparator2.CustomizationFormText = "simpleSeparator2";
        simpleSeparator2.Location = new System.Drawing.Point(0, 68);
        simpleSeparator2.Name = "simpleSeparator2";
        simpleSeparator2.Size = new System.Drawing.Size(175, 1);
        simpleSeparator2.Text = "simpleSeparator2";
        // 
        // layoutGroupServerInfo
        // 
        layoutGroupServerInfo.CustomizationFormText = "layoutGroupServerInfo";
        layoutGroupServerInfo.Items.AddRange(new BaseLayoutItem[] { layoutServer, layoutServerName, layoutServerServiceID });
        layoutGroupServerInfo.Location = new System.Drawing.Point(0, 1);
        layoutGroupServerInfo.Name = "layoutGroupServerInfo";
        layoutGroupServerInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 8, 4, 6);
        layoutGroupServerInfo.Size = new System.Drawing.Size(175, 67);
        layoutGroupServerInfo.Text = "layoutGroupServerInfo";
        // 
        // layoutServer
        // 
        layoutServer.Control = lblServer;
        layoutServer.CustomizationFormText = "layoutServer";
        layoutServer.Location = new System.Drawing.Point(0, 0);
        layoutServer.Name = "layoutServer";
        layoutServer.Size = new System.Drawing.Size(155, 19);
        layoutServer.Text = "layoutServer";
        layoutServer.TextSize = new System.Drawing.Size(0, 0);
        layoutServer.TextToControlDistance = 0;
        layoutServer.TextVisible = false;
        // 
        // layoutServerName
        // 
        layoutServerName.Control = lblServerName;
        layoutServerName.CustomizationFormText = "layoutServerName";
        layoutServerName.Location = new System.Drawing.Point(0, 19);
        layoutServerName.Name = "layoutServerName";
        layoutServerName.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutServerName.Size = new System.Drawing.Size(155, 17);
        layoutServerName.Text = "layoutServerName";
        layoutServerName.TextSize = new System.Drawing.Size(0, 0);
        layoutServerName.TextToControlDistance = 0;
        layoutServerName.TextVisible = false;
        // 
        // layoutServerServiceID
        // 
        layoutServerServiceID.Control = lblServerServiceID;
        layoutServerServiceID.CustomizationFormText = "layoutServerServiceID";
        layoutServerServiceID.Location = new System.Drawing.Point(0, 36);
        layoutServerServiceID.Name = "layoutServerServiceID";
        layoutServerServiceID.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 0, 2);
        layoutServerServiceID.Size = new System.Drawing.Size(155, 17);
        layoutServerServiceID.Text = "layoutServerServiceID";
        layoutServerServiceID.TextSize = new System.Drawing.Size(0, 0);
        layoutServerServiceID.TextToControlDistance = 0;
        layoutServerServiceID.TextVisible = false;
        // 
        // simpleSeparator1
        // 
        simpleSeparator1.CustomizationFormText = "simpleSeparator1";
        simpleSeparator1.Location = new System.Drawing.Point(0, 0);
        simpleSeparator1.Name = "simpleSeparator1";
        simpleSeparator1.Size = new System.Drawing.Size(175, 1);
        simpleSeparator1.Text = "simpleSeparator1";
        // 
        // treeList
        // 
        treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { colLicense, colModel, colInUse });
        treeList.Dock = System.Windows.Forms.DockStyle.Fill;
        treeList.LevelsWithoutImages = 1;
        treeList.Location = new System.Drawing.Point(0, 25);
        treeList.Name = "treeList";
        treeList.OptionsFind.FindFilterColumns = "Name";
        treeList.OptionsView.ShowVertLines = false;
        treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { icboModel });
        treeList.Size = new System.Drawing.Size(513, 300);
        treeList.TabIndex = 0;
        treeList.SelectionChanged += TreeList_SelectionChanged;
        treeList.CustomDrawEmptyArea += TreeList_CustomDrawEmptyArea;
        treeList.PopupMenuShowing += TreeList_PopupMenuShowing;
        // 
        // colLicense
        // 
        colLicense.Caption = "colLicense";
        colLicense.FieldName = "Name";
        colLicense.MinWidth = 100;
        colLicense.Name = "colLicense";
        colLicense.Visible = true;
        colLicense.VisibleIndex = 0;
        colLicense.Width = 100;
        // 
        // colModel
        // 
        colModel.Caption = "colModel";
        colModel.ColumnEdit = icboModel;
        colModel.FieldName = "Model";
        colModel.MinWidth = 100;
        colModel.Name = "colModel";
        colModel.Visible = true;
        colModel.VisibleIndex = 1;
        colModel.Width = 100;
        // 
        // icboModel
        // 
        icboModel.Name = "icboModel";
        // 
        // colInUse
        // 
        colInUse.Caption = "colInUse";
        colInUse.FieldName = "InUse";
        colInUse.Name = "colInUse";
        colInUse.Visible = true;
        colInUse.VisibleIndex = 2;
        colInUse.Width = 50;
        // 
        // findPanel
        // 
        findPanel.Dock = System.Windows.Forms.DockStyle.Top;
        findPanel.Location = new System.Drawing.Point(0, 0);
        findPanel.Name = "findPanel";
        findPanel.Size = new System.Drawing.Size(513, 25);
        findPanel.TabIndex = 1;
        findPanel.FindValueChanged += FindPanel_FindValueChanged;
        // 
        // EmbMainNetworkLicensesServer
        // 
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        Controls.Add(splitContainerControl);
        Name = "EmbMainNetworkLicensesServer";
        Size = new System.Drawing.Size(700, 325);
        Load += EmbMainNetworkLicensesServer_Load;
        VisibleChanged += EmbMainNetworkLicensesServer_VisibleChanged;
        ((System.ComponentModel.ISupportInitialize)splitContainerControl).EndInit();
        splitContainerControl.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)layoutControlSidebar).EndInit();
        layoutControlSidebar.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)layoutGroupRoot).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem).EndInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator4).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutGroupClientInfo).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutClient).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientManage).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientUsername).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientComputerName).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientGroupHeader).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutClientGroups).EndInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator3).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutGroupAdminInfo).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministrator).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorName).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorPhone).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorEmail).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorUrl).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutAdministratorNoInfo).EndInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator2).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutGroupServerInfo).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutServer).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutServerName).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutServerServiceID).EndInit();
        ((System.ComponentModel.ISupportInitialize)simpleSeparator1).EndInit();
        ((System.ComponentModel.ISupportInitialize)treeList).EndInit();
        ((System.ComponentModel.ISupportInitialize)icboModel).EndInit();
        ResumeLayout(false);
    }

    #endregion

    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexSplitContainerControl splitContainerControl;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl layoutControlSidebar;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.ScrollableLabelList scrollableLabelListClientGroups;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblClientGroupHeader;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblClientComputerName;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblClientUsername;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblClientManage;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblClient;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblAdministratorNoInfo;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblAdministratorUrl;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblAdministratorEmail;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblAdministratorPhone;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblAdministratorName;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblAdministrator;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblServerServiceID;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblServerName;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl lblServer;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup layoutGroupRoot;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexEmptySpaceItem emptySpaceItem;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator simpleSeparator4;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup layoutGroupClientInfo;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutClient;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutClientManage;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutClientUsername;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutClientComputerName;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutClientGroupHeader;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutClientGroups;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator simpleSeparator3;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup layoutGroupAdminInfo;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutAdministrator;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutAdministratorName;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutAdministratorPhone;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutAdministratorEmail;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutAdministratorUrl;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutAdministratorNoInfo;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator simpleSeparator2;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlGroup layoutGroupServerInfo;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutServer;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutServerName;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexLayoutControlItem layoutServerServiceID;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.IxridexLayoutControl.IxridexSimpleSeparator simpleSeparator1;
    private NationalInstruments.LicenseManagement.LicenseManager.Controls.FindPanel findPanel;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeList treeList;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeListColumn colLicense;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeListColumn colModel;
    private NationalInstruments.LicenseManagement.UI.Controls.IxridexTreeListColumn colInUse;
}
