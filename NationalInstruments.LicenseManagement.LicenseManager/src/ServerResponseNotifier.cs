using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Static class that notifies to user the server response
    /// </summary>
    public static class ServerResponseNotifier
    {
        /// <summary>
        /// Notifies the server response to the user.
        /// </summary>
        /// <param name="ownerForm">Windows.Form that owns this dialog</param>
        /// <param name="submitPermissionRequestResult">True if queue successfully the request, false if needs an
        /// update and null if the server response was not in XML format</param>
        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Shows error message to the user with exception text for debugging purposes.")]
        [SuppressMessage("Globalization", "CA1308:Normalize strings to uppercase",
            Justification = "Used by the deployment utility, which has restrictions on the AutoCapitalization property on TextBox and Captions on Buttons." +
                            "This recommendation will break functional behavior and blocks the deployment utility from passing." +
                            "Different content key casing changes can introduce compatibility and functional issues how the code works in other" +
                            "products (particularly for other languages). Recommend to ignore this message, and do not apply this change to this regions.")]
        public static void NotifyServerResponse(
            Form ownerForm,
            bool? submitPermissionRequestResult,
            IPopupManager popupManager)
        {
            // A null result (response not in XML) and a true result both close the form. A false
            // result leaves it open.
            if (submitPermissionRequestResult == null)
            {
                // The first key is the caption and the second is the message text.
                popupManager.PopupInformation(ownerForm, "Global.ErrorMessageCaption", "PopupManageClient.SendRequest.NoRequestSentMessage");
                // The form is closed only after PopupInformation returns.
                ownerForm.Close();
            }
            else if (submitPermissionRequestResult == false)
            {
                // The owner form stays open after this message.
                popupManager.PopupInformation(ownerForm, "Global.ErrorMessageCaption", "PopupManageClient.SendRequest.ErrorMessage");
            }
            else
            {
                popupManager.PopupInformation(ownerForm, "PopupManageClient.lblTitle", "PopupManageClient.SendRequest.SuccessMessage");
                ownerForm.Close();
            }
        }
    }
}
