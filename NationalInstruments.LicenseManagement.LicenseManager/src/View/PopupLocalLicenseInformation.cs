using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.UI.Controls;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    /// <summary>
    /// Details of a local licence: the product as title, the licence with its status image, then
    /// the given labels in their order. The popup owns the labels and disposes them with itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class PopupLocalLicenseInformation : IxridexSimpleForm
    {
        private const int PopupWidth = 500;

        private readonly string productName;
        private readonly Image statusImage;
        private readonly string licenseInformation;
        private readonly List<IxridexLabelControl> labels;
        private readonly List<string> labelTexts;
        private IxridexLabelControl lblProductName;
        private IxridexLabelControl lblLicenseName;

        public PopupLocalLicenseInformation(string product, Image image, string licenseInformation, List<IxridexLabelControl> labels)
        {
            InitializeComponent();
            productName = product;
            statusImage = image;
            this.licenseInformation = licenseInformation;
            this.labels = labels;
            // The form localizes its labels when it loads, which would blank these ones, so their
            // texts are kept here and set again in Load.
            labelTexts = labels.Select(label => label.Text).ToList();
            // Top-docked controls stack in reverse of the order they are added, so the labels go
            // in reversed and the licence line last, above them.
            foreach (var label in labels.AsEnumerable().Reverse())
            {
                Controls.Add(label);
            }

            Controls.Add(lblLicenseName);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Texts are set here, after the form has localized its controls, and the height follows
        /// the wrapped labels.
        /// </summary>
        private void PopupLocalLicenseInformation_Load(object sender, System.EventArgs e)
        {
            lblProductName.Text = productName;
            lblLicenseName.Appearance.Image = statusImage;
            lblLicenseName.Text = licenseInformation;
            for (int i = 0; i < labels.Count; i++)
            {
                labels[i].Text = labelTexts[i];
            }

            PerformLayout();
            int height = Padding.Top + lblLicenseName.Height + labels.Sum(label => label.Height) + 12;
            ClientSize = new Size(PopupWidth, height);
        }

        private void InitializeComponent()
        {
            lblProductName = new IxridexLabelControl();
            lblLicenseName = new IxridexLabelControl();
            SuspendLayout();
            //
            // lblProductName
            //
            lblProductName.Appearance.Font = new Font("Segoe UI Semibold", 12F);
            lblProductName.AutoSizeMode = LabelAutoSizeMode.None;
            lblProductName.AutoEllipsis = true;
            lblProductName.Location = new Point(10, 4);
            lblProductName.Name = "lblProductName";
            lblProductName.ResourceLookupString = "Global.EmptyString";
            lblProductName.Size = new Size(PopupWidth - 20, 25);
            lblProductName.TabIndex = 0;
            //
            // lblLicenseName
            //
            lblLicenseName.AllowHtmlString = true;
            lblLicenseName.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lblLicenseName.Dock = DockStyle.Top;
            lblLicenseName.ImageAlignToText = ImageAlignToText.LeftCenter;
            lblLicenseName.Name = "lblLicenseName";
            lblLicenseName.Padding = new Padding(0, 2, 0, 8);
            lblLicenseName.ResourceLookupString = "Global.EmptyString";
            lblLicenseName.TabIndex = 1;
            //
            // PopupLocalLicenseInformation
            //
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(PopupWidth, 150);
            Controls.Add(lblProductName);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopupLocalLicenseInformation";
            Padding = new Padding(10, 32, 10, 0);
            ResourceLookupString = "Global.EmptyString";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Load += PopupLocalLicenseInformation_Load;
            ResumeLayout(false);
        }
    }
}
