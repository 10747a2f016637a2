using NationalInstruments.LicenseManagement.EngineInterface;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// Internal implementation of popup manager
  /// </summary>
  public class DefaultPopupManager : IPopupManager
  {
    /// <summary>
    /// Pops a modal confirmation popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    /// <returns>User action in response to the popup</returns>
    public DialogResult PopupConfirmation(Form ownerForm, string title, string message)
    {
      // Forwards to the static PopupManager, so callers that depend on IPopupManager can be given
      // another implementation. The result is whatever the confirmation dialog returned.
      return PopupManager.PopupConfirmation(ownerForm, title, message);
    }

    /// <summary>
    /// Pops a modal confirmation popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    /// <returns>User action in response to the popup</returns>
    public DialogResult PopupConfirmation(Form ownerForm, string title, string message, IEnumerable<string> itemsList)
    {
      // The same as above, with extra items listed in the dialog.
      return PopupManager.PopupConfirmation(ownerForm, title, message, itemsList);
    }

    /// <summary>
    /// Pops a modal information popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public void PopupInformation(Form ownerForm, string title, string message)
    {
      // Blocks until the user closes the dimmed information popup.
      PopupManager.PopupInformation(ownerForm, title, message);
    }

    /// <summary>
    /// Pops a modal information popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public void PopupInformation(Form ownerForm, string title, string message, IEnumerable<string> itemsList)
    {
      PopupManager.PopupInformation(ownerForm, title, message, itemsList);
    }

    /// <summary>
    /// Pops a modal simple dialog
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public void PopupSimple(Form ownerForm, string title, string message)
    {
      // Blocks until the user closes the dimmed simple dialog.
      PopupManager.PopupSimple(ownerForm, title, message);
    }

    /// <summary>
    /// Pops a modal simple dialog
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public void PopupSimple(Form ownerForm, string title, string message, IEnumerable<string> itemsList)
    {
      PopupManager.PopupSimple(ownerForm, title, message, itemsList);
    }

    /// <summary>
    /// popupForm is not disposed here. The caller keeps ownership of it and should dispose it.
    /// </summary>
    public DialogResult ShowModal(Form ownerForm, Form popupForm)
    {
      return PopupManager.ShowModal(ownerForm, popupForm);
    }
  }
}
