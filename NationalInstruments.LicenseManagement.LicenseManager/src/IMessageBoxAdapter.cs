using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Wrapper of System.Windows.Forms.MessageBox
    /// </summary>
    internal interface IMessageBoxAdapter
    {
        /// <summary>
        /// Wrapper of MessageBox.Show
        /// </summary>
        /// <param name="message">Message to display in the message box</param>
        /// <param name="caption">Text to display in the caption of the message box</param>
        /// <param name="buttons">The message box form that indicates the buttons to display</param>
        /// <param name="icon">The Icon to display on the form</param>
        /// <param name="defaultButton">The default button for this MessageBox</param>
        /// <param name="options">The options indicating the right-to-left and chrome properties</param>
        /// <returns>A DialogResult indicating which button was clicked on the form</returns>
        DialogResult Show(
            string message,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton,
            MessageBoxOptions options);
    }
}
