using System.ComponentModel;
using DevExpress.Utils;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    partial class EmbMainNetworkLicenses
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.autoTabControl = new AutoTabControl();
            this.lblNoServers = new IxridexLabelControl();
            SuspendLayout();
            this.autoTabControl.DefaultTabPagePadding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.autoTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.autoTabControl.Location = new System.Drawing.Point(0, 0);
            this.autoTabControl.Name = "autoTabControl";
            this.autoTabControl.Size = new System.Drawing.Size(700, 375);
            this.autoTabControl.TabIndex = 0;
            this.autoTabControl.SelectedPageChanged += AutoTabControl_SelectedPageChanged;
            this.lblNoServers.AllowHtmlString = true;
            this.lblNoServers.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.lblNoServers.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNoServers.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNoServers.Location = new System.Drawing.Point(0, 0);
            this.lblNoServers.Name = "lblNoServers";
            this.lblNoServers.Padding = new System.Windows.Forms.Padding(0, 50, 0, 0);
            this.lblNoServers.Size = new System.Drawing.Size(700, 65);
            this.lblNoServers.TabIndex = 1;
            this.lblNoServers.Text = "lblNoServers";
            this.lblNoServers.HyperlinkClick += LblNoServers_HyperlinkClick;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(lblNoServers);
            Controls.Add(this.autoTabControl);
            Name = "EmbMainNetworkLicenses";
            Size = new System.Drawing.Size(700, 375);
            ResumeLayout(false);
        }
        #endregion

        private AutoTabControl autoTabControl;
        private IxridexLabelControl lblNoServers;
    }
}
