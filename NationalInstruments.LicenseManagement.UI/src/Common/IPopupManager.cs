using System.Collections.Generic;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// Shows the application's modal popups; title and message are lookup keys, items plain text.
    /// </summary>
    public interface IPopupManager
    {
        /// <summary>
        /// Returns the dialog result the user chose, or None if the dialog gave none.
        /// </summary>
        DialogResult PopupConfirmation(Form ownerForm, string title, string message);

        DialogResult PopupConfirmation(Form ownerForm, string title, string message, IEnumerable<string> itemsList);

        void PopupInformation(Form ownerForm, string title, string message);

        void PopupInformation(Form ownerForm, string title, string message, IEnumerable<string> itemsList);

        void PopupSimple(Form ownerForm, string title, string message);

        void PopupSimple(Form ownerForm, string title, string message, IEnumerable<string> itemsList);

        /// <summary>
        /// The caller keeps ownership of popupForm and must dispose it afterwards.
        /// </summary>
        DialogResult ShowModal(Form ownerForm, Form popupForm);
    }
}
