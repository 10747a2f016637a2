using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Properties;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// Modal message popup: a title and a message (lookup keys), an optional list of plain-text
    /// items, and the buttons of its type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IxridexDialogPopup : IxridexSimplePopup
    {
        private const int ButtonPanelHeight = 50;

        private readonly DialogType dialogType;
        private readonly IxridexLabelControl lblItems;
        private readonly FlowLayoutPanel pnlButtons;

        /// <summary>
        /// Kinds of popup: Simple and Information close with OK (Information shows an information
        /// icon), Confirmation asks Yes or No.
        /// </summary>
        public enum DialogType
        {
            Simple,
            Information,
            Confirmation
        }

        public IxridexDialogPopup(string title, string message, IEnumerable<string> itemsList, DialogType dialogType)
            : base(title, message)
        {
            this.dialogType = dialogType;
            SuspendLayout();

            var items = (itemsList ?? Enumerable.Empty<string>()).ToList();
            lblItems = new IxridexLabelControl
            {
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Dock = DockStyle.Top,
                MaximumSize = new Size(485, 0),
                Name = "lblItems",
                Padding = new Padding(18, 0, 6, 6),
                ResourceLookupString = "@" + string.Join(Environment.NewLine, items.Select(item => "\u2022 " + item)),
                Visible = items.Count > 0
            };

            pnlButtons = new FlowLayoutPanel
            {
                Dock = DockStyle.Top,
                FlowDirection = FlowDirection.RightToLeft,
                Height = ButtonPanelHeight,
                Name = "pnlButtons",
                Padding = new Padding(6, 10, 6, 6)
            };

            if (dialogType == DialogType.Confirmation)
            {
                AddButton("IxridexDialogPopup.btnNo", DialogResult.No);
                AcceptButton = AddButton("IxridexDialogPopup.btnYes", DialogResult.Yes);
            }
            else
            {
                AcceptButton = AddButton("IxridexDialogPopup.btnOk", DialogResult.OK);
            }

            if (dialogType == DialogType.Information)
            {
                LabelTitle.Appearance.Image = Resources.Info;
            }

            Controls.Add(lblItems);
            Controls.Add(pnlButtons);
            // Docked top in this order under the message: items, then buttons.
            Controls.SetChildIndex(pnlButtons, 0);
            Controls.SetChildIndex(lblItems, 1);
            ResumeLayout(false);
        }

        /// <summary>
        /// Fits the height to the content once the texts are set.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            PerformLayout();
            ClientSize = new Size(ClientSize.Width, pnlButtons.Bottom);
        }

        /// <summary>
        /// A confirmation closed without a choice (Escape, close box) answers No.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (dialogType == DialogType.Confirmation && DialogResult != DialogResult.Yes)
            {
                DialogResult = DialogResult.No;
            }

            base.OnFormClosing(e);
        }

        private IxridexSimpleButton AddButton(string lookup, DialogResult result)
        {
            var button = new IxridexSimpleButton
            {
                DialogResult = result,
                Name = lookup.Substring(lookup.LastIndexOf('.') + 1),
                ResourceLookupString = lookup,
                Size = new Size(90, 28)
            };
            pnlButtons.Controls.Add(button);
            return button;
        }
    }
}
