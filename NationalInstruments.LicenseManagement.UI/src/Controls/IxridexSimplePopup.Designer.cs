using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.UI.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    public partial class IxridexSimplePopup
    {
        private IxridexLabelControl lblMessage;
        private IxridexLabelControl lblTitle;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new IxridexLabelControl();
            this.lblTitle = new IxridexLabelControl();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblMessage.Dock = DockStyle.Top;
            this.lblMessage.Location = new Point(0, 32);
            this.lblMessage.MaximumSize = new Size(485, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new Padding(6);
            this.lblMessage.ResourceLookupString = "Global.EmptyString";
            this.lblMessage.Size = new Size(485, 27);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "lblMessage";
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Image = Resources.LicenseManager_16;
            this.lblTitle.ImageAlignToText = ImageAlignToText.LeftCenter;
            this.lblTitle.Location = new Point(0, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.ResourceLookupString = "Global.EmptyString";
            this.lblTitle.Size = new Size(57, 20);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "lblTitle";
            // 
            // IxridexSimplePopup
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(486, 57);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IxridexSimplePopup";
            this.ResourceLookupString = "Global.EmptyString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.IxridexSimplePopup_Load);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
