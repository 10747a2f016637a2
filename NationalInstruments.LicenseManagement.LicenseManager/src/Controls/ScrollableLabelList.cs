#region Using Directives
using NationalInstruments.LicenseManagement.UI.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// A vertical list of one-line labels that scrolls when it does not fit, each label with an
    /// optional tooltip.
    /// </summary>
    [ToolboxItem(true)]
    internal class ScrollableLabelList : IxridexUserControl
    {
        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>
        /// One line of the list: its text and the tooltip shown over it (null for none).
        /// </summary>
        internal class LabelListItem
        {
            public LabelListItem(string text, string toolTip)
            {
                Text = text;
                ToolTip = toolTip;
            }

            public string Text { get; private set; }
            public string ToolTip { get; private set; }
        }

        public ScrollableLabelList()
        {
            AutoScroll = true;
            DisposeObjectOnDispose(toolTip);
        }

        /// <summary>
        /// Replaces the lines with the given items, in their order. Tooltips are set only when
        /// showToolTips is true; with enabled false the lines are drawn grayed.
        /// </summary>
        public void SetItems(IEnumerable<LabelListItem> items, bool showToolTips, bool enabled)
        {
            SuspendLayout();
            try
            {
                foreach (Control control in Controls.Cast<Control>().ToList())
                {
                    control.Dispose();
                }

                toolTip.RemoveAll();
                // Top-docked controls stack in reverse order of adding, so the items go in reversed.
                foreach (var item in items.Reverse())
                {
                    var label = new Label
                    {
                        AutoEllipsis = true,
                        Dock = DockStyle.Top,
                        Height = Font.Height + 4,
                        Text = item.Text,
                        ForeColor = enabled ? ForeColor : SystemColors.GrayText,
                    };
                    if (showToolTips && !string.IsNullOrEmpty(item.ToolTip))
                    {
                        toolTip.SetToolTip(label, item.ToolTip);
                    }

                    Controls.Add(label);
                }
            }
            finally
            {
                ResumeLayout();
            }
        }
    }
}
