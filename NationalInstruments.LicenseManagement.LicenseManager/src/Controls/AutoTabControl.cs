#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// Gives the text of the tab that AutoTabControl makes for a page.
    /// </summary>
    internal interface ITabTextProvider
    {
        string TabText { get; }
    }

    /// <summary>
    /// Tab control that makes one tab for each control it is given, titled by the control's
    /// ITabTextProvider (or its Text), and reports the selected page by index.
    /// </summary>
    [ToolboxItem(true)]
    internal class AutoTabControl : TabControl
    {
        /// <summary>
        /// Carries the index of the page that became selected.
        /// </summary>
        internal class SelectedPageChangedEventArgs : EventArgs
        {
            public SelectedPageChangedEventArgs(int pageIndex)
            {
                PageIndex = pageIndex;
            }

            public int PageIndex { get; private set; }
        }

        public event EventHandler<SelectedPageChangedEventArgs> SelectedPageChanged;

        /// <summary>
        /// The padding of every tab page made by SetPages.
        /// </summary>
        public Padding DefaultTabPagePadding { get; set; }

        [Browsable(false)]
        public int PageCount => TabPages.Count;

        /// <summary>
        /// Replaces the tabs with one per control, each control filling its page, and selects
        /// selectedPage when it exists (otherwise the first page).
        /// </summary>
        public void SetPages(IEnumerable<Control> pages, int selectedPage)
        {
            SuspendLayout();
            try
            {
                TabPages.Clear();
                foreach (var page in pages)
                {
                    var tabPage = new TabPage((page as ITabTextProvider)?.TabText ?? page.Text)
                    {
                        Padding = DefaultTabPagePadding,
                        UseVisualStyleBackColor = true,
                    };
                    page.Dock = DockStyle.Fill;
                    tabPage.Controls.Add(page);
                    TabPages.Add(tabPage);
                }

                if (selectedPage >= 0 && selectedPage < TabPages.Count)
                {
                    SelectedIndex = selectedPage;
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedIndex >= 0)
            {
                SelectedPageChanged?.Invoke(this, new SelectedPageChangedEventArgs(SelectedIndex));
            }
        }
    }
}
