using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controller;
using NationalInstruments.LicenseManagement.UI.Wizard;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// The bordered, scrolling list of a wizard step: a header row, then one row per entry.
    /// </summary>
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public class IxridexWizardListFrame : IxridexPanelControl
    {
        /// <summary>
        /// Every row, the header row included, gets this fixed height in pixels. The labels use
        /// AutoEllipsis, so longer text is cut off with an ellipsis and the row does not grow.
        /// </summary>
        private const int RowHeight = 30;

        private readonly Panel scrollPanel;
        private readonly TableLayoutPanel table;

        public IxridexWizardListFrame()
        {
            // The table below is docked Top and auto-sizes to its rows. This panel's AutoScroll
            // then adds a scroll bar once the rows are taller than the frame.
            scrollPanel = new Panel { AutoScroll = true, BackColor = Color.White, Dock = DockStyle.Fill };
            table = new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                BackColor = Color.White,
                Dock = DockStyle.Top,
                Padding = new Padding(6, 0, 6, 6)
            };
            scrollPanel.Controls.Add(table);
            Controls.Add(scrollPanel);
        }

        /// <summary>
        /// Colour of the line drawn around the list.
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// Lists the serial numbers entered for a package next to the ones recorded for it.
        /// </summary>
        internal void FillWithConflictResolutionEntries(IConflictResolutionModel conflictResolutionModel)
        {
            StartList(ResourceStrings.ListProduct, ResourceStrings.ListEnteredSerialNumber, ResourceStrings.ListRecordedSerialNumber);
            foreach (ConflictResolutionEntry entry in conflictResolutionModel.ConflictResolutionEntries)
            {
                AddRow(CreateCell(entry.DisplayName), CreateCell(entry.EnteredSerialNumber), CreateCell(entry.RecordedSerialNumber));
            }

            EndList();
        }

        /// <summary>
        /// Lists the licences with their status, a serial number box for each activatable one
        /// (typing updates its activation request) and the result of the last activation.
        /// </summary>
        internal void FillWithLicenseInfos(IEnumerable<WizardLicenseInfo> wizardLicenseInfos)
        {
            StartList(ResourceStrings.ListProduct, ResourceStrings.ListStatus, ResourceStrings.ListSerialNumber, ResourceStrings.ListResult);
            foreach (WizardLicenseInfo info in wizardLicenseInfos)
            {
                Control serialNumberCell = CreateCell(string.Empty);
                if (info.IsActivatable && info.PackageActivationRequest != null)
                {
                    var request = info.PackageActivationRequest;
                    var serialNumberBox = new TextBox { Anchor = AnchorStyles.Left | AnchorStyles.Right, Text = request.SerialNumber ?? string.Empty };
                    // The handler holds this request and writes the trimmed text into it on every
                    // keystroke. The box still shows surrounding spaces, but the request never
                    // receives them.
                    serialNumberBox.TextChanged += (sender, e) => request.SerialNumber = serialNumberBox.Text.Trim();
                    serialNumberCell = serialNumberBox;
                }

                // The key is ResultPrefix plus the enum name, e.g.
                // "IxridexWizardListFrame.Result.Success". No result yet leaves the cell blank.
                string result = info.PackageActivationResultStatus.HasValue
                    ? Localizer.GetString(ResourceStrings.ResultPrefix + info.PackageActivationResultStatus.Value)
                    : string.Empty;
                // The status key is built the same way, as "Global." plus the LicensingStatus
                // name.
                AddRow(CreateCell(info.LicenseDisplayName), CreateCell(Localizer.GetString("Global." + info.LicensingStatus)), serialNumberCell, CreateCell(result));
            }

            EndList();
        }

        /// <summary>
        /// The list is laid out inside the padding.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                var bounds = ClientRectangle;
                // The docked scroll panel fills only this inner area. For example, a client width
                // of 950 with Padding 15 on each side gives a 920 wide list.
                return new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, bounds.Width - Padding.Horizontal, bounds.Height - Padding.Vertical);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(BorderColor))
            {
                var bounds = scrollPanel.Bounds;
                // The border is drawn one pixel outside the scroll panel so that the panel does
                // not paint over it.
                e.Graphics.DrawRectangle(pen, bounds.X - 1, bounds.Y - 1, bounds.Width + 1, bounds.Height + 1);
            }
        }

        private void StartList(params string[] headerLookups)
        {
            // Drawing stays suspended until EndList, so each StartList must be followed by
            // EndList.
            DrawingControl.SuspendDrawing(table);
            table.Controls.Clear();
            table.RowStyles.Clear();
            table.ColumnStyles.Clear();
            // AddRow uses RowCount as the index of the next row, so the count must restart at 0
            // here.
            table.RowCount = 0;
            table.ColumnCount = headerLookups.Length;
            for (int column = 0; column < headerLookups.Length; column++)
            {
                // The first column (the name) takes twice the share of the others.
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, column == 0 ? 2 : 1));
            }

            // The header is row 0 and uses the same fixed height as the entries.
            AddRow(headerLookups.Select(lookup =>
            {
                Control header = CreateCell(Localizer.GetString(lookup));
                header.Font = new Font(Font, FontStyle.Bold);
                return header;
            }).ToArray());
        }

        private void EndList()
        {
            DrawingControl.ResumeDrawing(table);
            // Repaints the frame so the border follows the scroll panel's bounds.
            Invalidate();
        }

        private void AddRow(params Control[] cells)
        {
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
            for (int column = 0; column < cells.Length; column++)
            {
                // Cells go into columns in the order given. A row with fewer cells than columns
                // leaves the rest of that row empty.
                table.Controls.Add(cells[column], column, table.RowCount);
            }

            // The count is raised only after the cells are placed, so they land in the row just
            // added.
            table.RowCount++;
        }

        private Control CreateCell(string text)
        {
            return new Label
            {
                AutoEllipsis = true,
                Dock = DockStyle.Fill,
                ForeColor = ControlUtils.NIGrayCool36,
                Text = text ?? string.Empty,
                TextAlign = ContentAlignment.MiddleLeft
            };
        }
    }
}
