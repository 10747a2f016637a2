#region Using Directives
using NationalInstruments.LicenseManagement.UI.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion Using Directives

namespace NationalInstruments.LicenseManagement.LicenseManager.Controls
{
    /// <summary>
    /// A search box above a list. Every change of its text is reported through FindValueChanged,
    /// and Escape clears it.
    /// </summary>
    [ToolboxItem(true)]
    internal class FindPanel : IxridexUserControl
    {
        private readonly PictureBox picSearch;
        private readonly TextBox txtFind;

        /// <summary>
        /// Carries the text typed in the search box.
        /// </summary>
        internal class FindValueChangedEventArgs : EventArgs
        {
            public FindValueChangedEventArgs(string findValue)
            {
                FindValue = findValue;
            }

            public string FindValue { get; private set; }
        }

        public FindPanel()
        {
            picSearch = new PictureBox
            {
                Dock = DockStyle.Left,
                Width = 24,
                SizeMode = PictureBoxSizeMode.CenterImage,
                Image = UI.Properties.Resources.SearchGray,
            };
            txtFind = new TextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle,
                Name = "txtFind",
            };
            // TextChanged fires for typing, for the FindValue setter and for the Escape clear, so
            // all three reach FindValueChanged.
            txtFind.TextChanged += TxtFind_TextChanged;
            txtFind.KeyDown += TxtFind_KeyDown;
            Padding = new Padding(2);
            // The fill control is added first, so the left-docked icon takes its strip and the
            // text box fills the rest.
            Controls.Add(txtFind);
            Controls.Add(picSearch);
            Size = new Size(300, 25);
        }

        public event EventHandler<FindValueChangedEventArgs> FindValueChanged;

        /// <summary>
        /// The text in the search box; setting it raises FindValueChanged when it differs.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FindValue
        {
            get { return txtFind.Text; }
            // Null becomes empty. The text box raises no TextChanged for unchanged text, so equal
            // values raise no event.
            set { txtFind.Text = value ?? string.Empty; }
        }

        protected virtual void OnFindValueChanged(FindValueChangedEventArgs e)
        {
            FindValueChanged?.Invoke(this, e);
        }

        private void TxtFind_TextChanged(object sender, EventArgs e)
        {
            OnFindValueChanged(new FindValueChangedEventArgs(txtFind.Text));
        }

        private void TxtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Clear raises TextChanged, so listeners get an empty value. Escape on an empty
                // box changes nothing and raises no event.
                txtFind.Clear();
                e.Handled = true;
            }
        }
    }
}
