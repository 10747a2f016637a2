using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// Converts messageboxes into popup common controls
  /// </summary>
  public static class PopupManager
  {
    /// <summary>
    /// Pops a modal simple dialog
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public static void PopupSimple(Form ownerForm, string title, string message)
    {
      // An empty item list means the dialog shows no extra items.
      PopupSimple(ownerForm, title, message, Enumerable.Empty<string>());
    }

    /// <summary>
    /// Pops a modal simple dialog
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public static void PopupSimple(Form ownerForm, string title, string message, IEnumerable<string> itemsList)
    {
      // First pop the alpha background form
      using (var popupAlpha = PopupAlpha(ownerForm))
      {
        // The dialog is opened from Shown so the dimming overlay is already visible beneath it.
        popupAlpha.Shown += (sender, args) =>
        {
          using (var simpleDialog = new IxridexDialogPopup(title, message, itemsList, IxridexDialogPopup.DialogType.Simple))
          {
            // Centres the dialog on the owner. For example, an 800x600 owner at (100, 50) with a
            // 400x200 dialog places it at (300, 250).
            simpleDialog.Location = new Point(ownerForm.Location.X + (ownerForm.Size.Width - simpleDialog.Size.Width) / 2,
                                              ownerForm.Location.Y + (ownerForm.Size.Height - simpleDialog.Size.Height) / 2);
            // Owned by the overlay, so the dialog stays above the dimmed layer.
            simpleDialog.ShowDialog(popupAlpha);
            // Closing the overlay ends its ShowDialog below, and then the using block disposes it.
            popupAlpha.Close();
          }
        };

        // Blocks until the Shown handler closes the overlay.
        popupAlpha.ShowDialog(ownerForm);
      }
    }

    /// <summary>
    /// Pops a modal information popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public static void PopupInformation(Form ownerForm, string title, string message)
    {
      PopupInformation(ownerForm, title, message, Enumerable.Empty<string>());
    }

    /// <summary>
    /// Pops a modal information popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    public static void PopupInformation(Form ownerForm, string title, string message, IEnumerable<string> itemsList)
    {
      // First pop the alpha background form
      using (var popupAlpha = PopupAlpha(ownerForm))
      {
        popupAlpha.Shown += (sender, args) =>
        {
          using (var infoDialog = new IxridexDialogPopup(title, message, itemsList, IxridexDialogPopup.DialogType.Information))
          {
            infoDialog.Location = new Point(ownerForm.Location.X + (ownerForm.Size.Width - infoDialog.Size.Width) / 2,
                                            ownerForm.Location.Y + (ownerForm.Size.Height - infoDialog.Size.Height) / 2);
            infoDialog.ShowDialog(popupAlpha);
            popupAlpha.Close();
          }
        };

        popupAlpha.ShowDialog(ownerForm);
      }
    }

    /// <summary>
    /// Pops a modal confirmation popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    /// <returns>User action in response to the popup</returns>
    public static DialogResult PopupConfirmation(Form ownerForm, string title, string message)
    {
      return PopupConfirmation(ownerForm, title, message, Enumerable.Empty<string>());
    }

    /// <summary>
    /// Pops a modal confirmation popup message
    /// </summary>
    /// <param name="ownerForm">owner form to up it on</param>
    /// <param name="title">Title to show</param>
    /// <param name="message">Message to show</param>
    /// <returns>User action in response to the popup</returns>
    public static DialogResult PopupConfirmation(Form ownerForm, string title, string message, IEnumerable<string> itemsList)
    {
      // First pop the alpha background form
      using (var popupAlpha = PopupAlpha(ownerForm))
      {
        // Stays None if the overlay closes without the dialog ever returning a result.
        var popupResult = DialogResult.None;
        popupAlpha.Shown += (sender, args) =>
                            {
                              using (var questionDialog = new IxridexDialogPopup(title, message, itemsList, IxridexDialogPopup.DialogType.Confirmation))
                              {
                                questionDialog.Location = new Point(ownerForm.Location.X + (ownerForm.Size.Width - questionDialog.Size.Width) / 2,
                                                                    ownerForm.Location.Y + (ownerForm.Size.Height - questionDialog.Size.Height) / 2);
                                // Captured by the handler and read only after the overlay's
                                // ShowDialog returns.
                                popupResult = questionDialog.ShowDialog(popupAlpha);
                                popupAlpha.Close();
                              }
                            };

        popupAlpha.ShowDialog(ownerForm);

        return popupResult;
      }
    }

    public static DialogResult ShowModal(Form ownerForm, Form popupForm)
    {
      // First pop the alpha background form
      using (var popupAlpha = PopupAlpha(ownerForm))
      {
        var popupResult = DialogResult.None;
        popupAlpha.Shown += (sender, args) =>
                            {
                              popupForm.Location = new Point(ownerForm.Location.X + (ownerForm.Size.Width - popupForm.Size.Width) / 2,
                                                        ownerForm.Location.Y + (ownerForm.Size.Height - popupForm.Size.Height) / 2);
                              // Shown without an owner argument. popupForm is not disposed here;
                              // the caller owns it.
                              popupResult = popupForm.ShowDialog();
                              popupAlpha.Close();
                            };

        popupAlpha.ShowDialog();

        return popupResult;
      }
    }

    /// <summary>
    /// Popup an alpha overlay dialog when an application popup message is displayed.
    /// </summary>
    /// <param name="ownerForm">Form owner </param>
    /// <returns>The modal Alpha form that was popped up</returns>
    private static Form PopupAlpha(Form ownerForm)
    {
      // If any setup step throws, the partly built form is disposed and the exception is rethrown.
      Form popupAlpha = null;

      try
      {
        popupAlpha = new Form
        {
          Owner = ownerForm,
        };
        popupAlpha.SuspendLayout();
        popupAlpha.BackColor = Color.Black;
        popupAlpha.ControlBox = false;
        popupAlpha.FormBorderStyle = FormBorderStyle.None;
        // Manual placement is required, or Location would be ignored.
        popupAlpha.StartPosition = FormStartPosition.Manual;
        popupAlpha.Location = ownerForm.Location;
        // Half-opaque black over the owner dims it while the popup is open.
        popupAlpha.Opacity = 0.50;
        popupAlpha.ShowIcon = false;
        popupAlpha.ShowInTaskbar = false;
        // Copies the owner's size and location once, so the overlay does not follow later moves of
        // the owner.
        popupAlpha.Size = ownerForm.Size;
        popupAlpha.ResumeLayout(false);
        popupAlpha.PerformLayout();
      }
      catch (Exception)
      {
        if (popupAlpha != null)
        {
          popupAlpha.Dispose();
        }
        throw;
      }
      // The caller owns the returned form and disposes it through its using block.
      return popupAlpha;
    }
  }
}
