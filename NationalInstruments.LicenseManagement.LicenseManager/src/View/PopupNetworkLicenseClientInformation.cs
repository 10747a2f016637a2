/*
 * Shows a small fixed-size popup listing the clients that hold seats of one network license. The
 * creator passes in the selected license tree node, the license and its status image; the Load
 * handler then fills the header labels from the node's display columns and its parent node, and
 * binds the grid to the license's in-use clients. An extra unbound "Source" column is added at
 * load time, and the grid fills it cell by cell through the CustomUnboundColumnData handler. That
 * handler reads the same license stored at construction.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    [ExcludeFromCodeCoverage]
    internal class PopupNetworkLicenseClientInformation : IxridexSimpleForm
    {
        /// <summary>
        /// Expected to be a license node with a parent product node, because Load reads its columns
        /// 0 to 2 and its ParentNode.
        /// </summary>
        private TreeListNode selectedInfoNode;
        private INetworkLicense selectedNetworkLicense;
        private Image selectedNetworkLicenseStatusImage;

        private IContainer components = null;
        private IxridexLabelControl lblProductName;
        private IxridexLabelControl lblLicenseName;
        private IxridexLabelControl lblSeatCount;
        private IxridexGridControl gridClients;
        private IxridexGridView viewClients;

        public PopupNetworkLicenseClientInformation(TreeListNode node, INetworkLicense license, Image nodeStatusImage)
        {
            InitializeComponent();
            selectedInfoNode = node;
            selectedNetworkLicense = license;
            selectedNetworkLicenseStatusImage = nodeStatusImage;
        }

        /// <summary>
        /// Builds only the controls, leaving the three selected fields unset.
        /// </summary>
        private PopupNetworkLicenseClientInformation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form loads, after construction has stored the node, license and
        /// image.
        /// </summary>
        private void PopupNetworkLicenseClientInformation_Load(object sender, System.EventArgs e)
        {
            // productName is the parent node when the license node is the selected node
            lblProductName.Text = selectedInfoNode.ParentNode.GetDisplayText(0);

            // The status image sits left of the text because the designer sets ImageAlignToText to
            // LeftCenter.
            lblLicenseName.Appearance.Image = selectedNetworkLicenseStatusImage;

            // Combines display columns 0 and 1 of the license node into one localized line.
            lblLicenseName.Text = Localizer.GetFormattedString("PopupNetworkLicenseClientInformation.LicenseName", 
                                                                selectedInfoNode.GetDisplayText(0), 
                                                                selectedInfoNode.GetDisplayText(1));

            lblSeatCount.Text = Localizer.GetFormattedString("PopupNetworkLicenseClientInformation.SeatInUse", selectedInfoNode.GetDisplayText(2));

            // set grid properties and populate grid
            viewClients.Appearance.HeaderPanel.BackColor = ControlUtils.NIWhite;
            // The grid creates its bound columns from the client objects, so the "User" and
            // "Computer" columns used below must exist after this line.
            gridClients.DataSource = selectedNetworkLicense.InUseClients;

            // add as source grid column to display the source of the checkout
            var column = viewClients.Columns.AddField("Source");
            // Setting the index to the current count places the new column after every bound
            // column.
            column.VisibleIndex = viewClients.Columns.Count;
            // An unbound column has no data of its own; its cells stay empty until the
            // CustomUnboundColumnData handler supplies a value.
            column.UnboundType = UnboundColumnType.String;

            // event triggered to see whether the custom column is requesting data
            viewClients.CustomUnboundColumnData += new CustomColumnDataEventHandler(this.ViewClients_CustomUnboundColumnData);

            // Replaces the bound field names with localized header captions.
            viewClients.Columns["User"].Caption = Localizer.GetString("PopupNetworkLicenseClientInformation.lblUser");
            viewClients.Columns["Computer"].Caption = Localizer.GetString("PopupNetworkLicenseClientInformation.lblComputer");
            viewClients.Columns["Source"].Caption = Localizer.GetString("PopupNetworkLicenseClientInformation.lblSource");

            // make the columns wider
            viewClients.BestFitColumns();
        }

        /// <summary>
        /// If the unbound column requests data, then set the value by whether
        /// the checkout of the in-use client has been disconnected.
        /// </summary>
        private void ViewClients_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Set unbound cell value
            // Check which column is being populated
            if (e.Column.FieldName == Localizer.GetString("PopupNetworkLicenseClientInformation.Source"))
            {
                // Get a local copy of the selected network license in-use clients
                List<IInUseClient> localInUseClients = new List<IInUseClient>(selectedNetworkLicense.InUseClients);
                // e.ListSourceRowIndex returns the index of each in-use license. Use this to evaluate 
                // each license individually.
                // if disconnected is true, the license checkout has been disconnected
                if (localInUseClients[e.ListSourceRowIndex].IsDisconnected) 
                {
                    // For example, if the client in row 2 of the source list is disconnected, that
                    // row shows the disconnected text and every other row shows the network
                    // checkout text.
                    e.Value = Localizer.GetString("PopupNetworkLicenseClientInformation.DisconnectedLicense");
                }
                else
                {
                    e.Value = Localizer.GetString("PopupNetworkLicenseClientInformation.NetworkCheckout");
                }
            }
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from the finalizer,
        /// and then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. The header colour set here is replaced by
        /// ControlUtils.NIWhite during Load. The SetChildIndex calls fix the z-order, which
        /// WinForms also uses to stack the Dock=Top controls: license name, then grid, then seat
        /// count.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProductName = new IxridexLabelControl();
            this.lblLicenseName = new IxridexLabelControl();
            this.lblSeatCount = new IxridexLabelControl();
            this.gridClients = new IxridexGridControl();
            this.viewClients = new IxridexGridView();
            ((ISupportInitialize)(this.gridClients)).BeginInit();
            ((ISupportInitialize)(this.viewClients)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProductName
            // 
            this.lblProductName.Appearance.Font = new Font("Segoe UI Semibold", 12F);
            this.lblProductName.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblProductName.ImageAlignToText = ImageAlignToText.LeftCenter;
            this.lblProductName.Location = new Point(0, 4);
            this.lblProductName.MaximumSize = new Size(600, 25);
            this.lblProductName.MinimumSize = new Size(440, 25);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.ResourceLookupString = "Global.EmptyString";
            this.lblProductName.Size = new Size(545, 25);
            this.lblProductName.TabIndex = 2;
            this.lblProductName.Text = "lblProductName";
            // 
            // lblLicenseName
            // 
            this.lblLicenseName.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblLicenseName.Dock = DockStyle.Top;
            this.lblLicenseName.ImageAlignToText = ImageAlignToText.LeftCenter;
            this.lblLicenseName.Location = new Point(0, 32);
            this.lblLicenseName.MaximumSize = new Size(600, 27);
            this.lblLicenseName.MinimumSize = new Size(486, 27);
            this.lblLicenseName.Name = "lblLicenseName";
            this.lblLicenseName.Padding = new Padding(0, 2, 0, 5);
            this.lblLicenseName.ResourceLookupString = "Global.EmptyString";
            this.lblLicenseName.Size = new Size(586, 27);
            this.lblLicenseName.TabIndex = 1;
            this.lblLicenseName.Text = "lblLicenseName";
            // 
            // lblSeatCount
            // 
            this.lblSeatCount.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.lblSeatCount.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.lblSeatCount.Dock = DockStyle.Top;
            this.lblSeatCount.Location = new Point(0, 269);
            this.lblSeatCount.MaximumSize = new Size(800, 25);
            this.lblSeatCount.MinimumSize = new Size(586, 25);
            this.lblSeatCount.Name = "lblSeatCount";
            this.lblSeatCount.Padding = new Padding(0, 8, 0, 0);
            this.lblSeatCount.ResourceLookupString = "Global.EmptyString";
            this.lblSeatCount.Size = new Size(586, 25);
            this.lblSeatCount.TabIndex = 2;
            this.lblSeatCount.Text = "lblSeatCount";
            // 
            // gridClients
            // 
            this.gridClients.Dock = DockStyle.Top;
            this.gridClients.Location = new Point(0, 59);
            this.gridClients.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridClients.MainView = this.viewClients;
            this.gridClients.MaximumSize = new Size(586, 210);
            this.gridClients.MinimumSize = new Size(586, 210);
            this.gridClients.Name = "gridClients";
            this.gridClients.ShowOnlyPredefinedDetails = true;
            this.gridClients.Size = new Size(586, 210);
            this.gridClients.TabIndex = 3;
            this.gridClients.TabStop = false;
            this.gridClients.ViewCollection.AddRange(new BaseView[] {
            this.viewClients});
            // 
            // viewClients
            // 
            this.viewClients.Appearance.HeaderPanel.BackColor = Color.FromArgb(192, 0, 0);
            this.viewClients.Appearance.HeaderPanel.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.viewClients.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.viewClients.Appearance.HeaderPanel.Options.UseFont = true;
            this.viewClients.GridControl = this.gridClients;
            this.viewClients.Name = "viewClients";
            // 
            // PopupNetworkLicenseClientInformation
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(586, 293);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblSeatCount);
            this.Controls.Add(this.gridClients);
            this.Controls.Add(this.lblLicenseName);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopupNetworkLicenseClientInformation";
            this.ResourceLookupString = "Global.EmptyString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "PopupNetworkLicenseClientInformation";
            this.Load += new System.EventHandler(this.PopupNetworkLicenseClientInformation_Load);
            this.Controls.SetChildIndex(this.lblLicenseName, 0);
            this.Controls.SetChildIndex(this.gridClients, 0);
            this.Controls.SetChildIndex(this.lblSeatCount, 0);
            this.Controls.SetChildIndex(this.lblProductName, 0);
            ((ISupportInitialize)(this.gridClients)).EndInit();
            ((ISupportInitialize)(this.viewClients)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
