using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class PopupAbout : IxridexForm
    {
        private IContainer components;

        private static readonly Bitmap _backgroundImage = new ImageLocalizer().GetImage("About");

        private IxridexLabelControl lblDisplayVersion;

        private IxridexLabelControl lblCopyright;

        private IxridexLabelControl lblUrl;

        public PopupAbout()
        {
            InitializeComponent();
        }

        // Fixes flickering background problem
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.DrawImage(_backgroundImage, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
        }

        private void PopupAbout_Load(object sender, EventArgs e)
        {
            SetClientSizeCore(_backgroundImage.Size.Width, _backgroundImage.Size.Height);

            lblDisplayVersion.Text = Engine.VersionUtils.DisplayVersion;
        }

        private void PopupAbout_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PopupAbout_KeyPress(object sender, KeyPressEventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDisplayVersion = new global::NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
            this.lblCopyright = new global::NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
            this.lblUrl = new global::NationalInstruments.LicenseManagement.UI.Controls.IxridexLabelControl();
            this.SuspendLayout();
            // 
            // lblDisplayVersion
            // 
            this.lblDisplayVersion.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDisplayVersion.Appearance.Font = new System.Drawing.Font("Tahoma", 7F);
            this.lblDisplayVersion.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblDisplayVersion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDisplayVersion.Location = new System.Drawing.Point(22, 391);
            this.lblDisplayVersion.Name = "lblDisplayVersion";
            this.lblDisplayVersion.ResourceLookupString = "Global.EmptyString";
            this.lblDisplayVersion.Size = new System.Drawing.Size(71, 13);
            this.lblDisplayVersion.TabIndex = 0;
            this.lblDisplayVersion.Text = "";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.Appearance.Font = new System.Drawing.Font("Tahoma", 7F);
            this.lblCopyright.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblCopyright.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCopyright.Location = new System.Drawing.Point(22, 409);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.ResourceLookupString = "Global.Copyright";
            this.lblCopyright.Size = new System.Drawing.Size(50, 11);
            this.lblCopyright.TabIndex = 0;
            this.lblCopyright.Text = "lblCopyright";
            // 
            // lblUrl
            // 
            this.lblUrl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblUrl.Appearance.Font = new System.Drawing.Font("Tahoma", 7F);
            this.lblUrl.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblUrl.Location = new System.Drawing.Point(705, 409);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.ResourceLookupString = "Global.NiUrl";
            this.lblUrl.Size = new System.Drawing.Size(21, 11);
            this.lblUrl.TabIndex = 0;
            this.lblUrl.Text = "lblUrl";
            // 
            // PopupAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 442);
            this.ControlBox = false;
            this.Controls.Add(this.lblDisplayVersion);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblUrl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(770, 442);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(770, 442);
            this.Name = "PopupAbout";
            this.ResourceLookupString = "Global.EmptyString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.PopupAbout_Load);
            this.Click += new System.EventHandler(this.PopupAbout_Click);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PopupAbout_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
