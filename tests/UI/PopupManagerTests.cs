using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using Xunit;

namespace LicenseManagement.Tests.UI
{
    public class PopupManagerTests
    {
        static PopupManagerTests()
        {
            // As a program's Main does before any window is built.
            if (ControlUtils.IsDesignTime)
            {
                ControlUtils.MarkAsRuntime();
            }
        }

        /// <summary>
        /// Runs the popup call over a shown owner window on an STA thread and returns the popup it
        /// opened (its owner is the dimming overlay over that window).
        /// </summary>
        private static IxridexDialogPopup ShowOverOwner(System.Action<Form> popup, out Thread thread)
        {
            // A manual position with a fixed size gives the popup a known window to cover. The
            // popup opens from Shown, so the owner already has a visible handle.
            var owner = new Form { Size = new Size(800, 600), StartPosition = FormStartPosition.Manual };
            thread = new Thread(() =>
            {
                owner.Shown += (sender, e) =>
                {
                    popup(owner);
                    // Closing the owner ends Application.Run, so the thread finishes and Join can
                    // succeed.
                    owner.Close();
                };
                Application.Run(owner);
                owner.Dispose();
            }) { IsBackground = true };
            // WinForms windows need an STA thread, and this must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The popup's owner is the dimming overlay, and the overlay's owner is this form.
            // Matching both levels avoids picking up a popup opened by another test.
            return Ui.WaitForForm<IxridexDialogPopup>(dialog => dialog.Owner?.Owner == owner);
        }

        [Fact]
        public void PopupConfirmation_ShowsLocalizedTitleMessageAndItems_ReturnsYes()
        {
            var result = DialogResult.None;
            var dialog = ShowOverOwner(owner => result = new DefaultPopupManager().PopupConfirmation(owner, "Popup.Uninstall.Title", "Popup.Uninstall.Message", new[] { "a.lic", "b.lic" }), out var thread);

            var texts = Ui.Texts<IxridexLabelControl>(dialog);
            Assert.Contains("Uninstall", texts);
            Assert.Contains("Do you want to uninstall the following license file?", texts);
            Assert.Contains(texts, text => text.Contains("\u2022 a.lic") && text.Contains("\u2022 b.lic"));
            Ui.On(dialog, () => Ui.Find<IxridexSimpleButton>(dialog, "btnYes").PerformClick());

            // The result is written on the popup thread, so it is read only after Join confirms
            // that thread has ended.
            Assert.True(thread.Join(10000));
            Assert.Equal(DialogResult.Yes, result);
        }

        [Fact]
        public void PopupConfirmation_ClosedWithoutChoice_ReturnsNo()
        {
            var result = DialogResult.None;
            var dialog = ShowOverOwner(owner => result = PopupManager.PopupConfirmation(owner, "Global.IXRIDEXFullName", "FrmMain.ReplaceLicenseFilePrompt"), out var thread);

            // Closing without pressing a button counts as No.
            Ui.On(dialog, dialog.Close);

            Assert.True(thread.Join(10000));
            Assert.Equal(DialogResult.No, result);
        }

        [Fact]
        public void PopupInformation_HasOnlyOk_AndReturnsWhenClosed()
        {
            var dialog = ShowOverOwner(owner => new DefaultPopupManager().PopupInformation(owner, "Global.ErrorMessageCaption", "FrmMain.ErrorInvalidLicenseFile"), out var thread);

            Assert.Equal(new[] { "OK" }, Ui.Texts<IxridexSimpleButton>(dialog));
            Assert.Contains("The selected file is not a valid license file.", Ui.Texts<IxridexLabelControl>(dialog));
            Ui.On(dialog, () => Ui.Find<IxridexSimpleButton>(dialog, "btnOk").PerformClick());

            Assert.True(thread.Join(10000));
        }
    }
}
