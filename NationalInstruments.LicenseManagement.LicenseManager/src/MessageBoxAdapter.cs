using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Every argument goes unchanged to MessageBox.Show, so the dialog can be replaced through
    /// IMessageBoxAdapter.
    /// </summary>
    internal class MessageBoxAdapter : IMessageBoxAdapter
    {
        public DialogResult Show(
            string message,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton,
            MessageBoxOptions options)
        {
            return MessageBox.Show(message, caption, buttons, icon, defaultButton, options);
        }
    }
}
