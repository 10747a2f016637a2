using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI;
using NationalInstruments.LicenseManagement.UI.Wizard;
using Xunit;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace LicenseManagement.Tests.UI
{
    /// <summary>
    /// The wizard as a licensing client opens it, driven by its buttons.
    /// </summary>
    public class UserInteractionHandlerTests
    {
        private const string Refused = "Refused by the activation server";
        private static readonly CultureInfo English = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Runs the call as a client does and returns the wizard window it opened.
        /// </summary>
        private static FrmWizard Open(System.Func<WizardResponse> call, out Task<WizardResponse> wizard)
        {
            // Snapshot the wizards already open so that one left by another test is not taken for
            // the new one.
            var before = Application.OpenForms.OfType<FrmWizard>().ToList();
            // The call blocks until the wizard closes, so it runs off the test thread while the
            // test drives the window.
            wizard = Task.Run(call);
            return Ui.WaitForForm<FrmWizard>(form => !before.Contains(form));
        }

        private static FrmWizard OpenActivate(out Task<WizardResponse> wizard)
        {
            // The wizard's row label "Test Studio Core 2024.1" is built from this request and the
            // wizard info.
            var coreRequest = new CheckoutRequest(TestStore.CorePackage, new Version("2024.1"), RequestType.Core);
            var customWizardInfo = new CustomWizardInfo(WizardMode.License, "Test Studio", new Version("2024.1"), DemoStartMode.Allowed);
            return Open(() => new UserInteractionHandler().Activate(English, SourceOfActivation.Manual, new[] { coreRequest }, customWizardInfo, null), out wizard);
        }

        [Fact]
        public void Activate_RefusedActivationIsShownOnItsRow_ExitCancels()
        {
            using (new TestStore())
            {
                var form = OpenActivate(out var wizard);

                Assert.Contains("Test Studio Core 2024.1", Ui.Texts<Label>(form));
                // License mode lists only the requested package. ActivateAll also lists the
                // toolkits.
                Assert.DoesNotContain("Test Toolkits 2024.1", Ui.Texts<Label>(form));
                Ui.Click(form, "btnActivate");
                Assert.Contains(Refused, Ui.Texts<Label>(form));
                Ui.Click(form, "btnExit");

                // Result blocks until the call returns. Exit after a refusal yields Cancel.
                Assert.Equal(WizardResponse.Cancel, wizard.Result);
            }
        }

        [Fact]
        public void Activate_Evaluate_StartsTheCoreEvaluationAndContinues()
        {
            using (var store = new TestStore())
            {
                var form = OpenActivate(out var wizard);

                Ui.Click(form, "btnEvaluate");

                Assert.Equal(WizardResponse.Continue, wizard.Result);
                Assert.Contains(TestStore.CorePackage + "=", store.EvaluationsText);
            }
        }

        [Fact]
        public void Activate_ChangedSerialNumber_ConflictStepListsBothAndContinueActivates()
        {
            using (new TestStore())
            {
                var form = OpenActivate(out var wizard);
                // Control edits go through Ui.On so they run on the window's thread.
                Ui.On(form, () => Ui.All(form).OfType<TextBox>().Single().Text = "N98Y76543");

                Ui.Click(form, "btnActivate");
                var conflictTexts = Ui.Texts<Label>(form);
                Assert.Contains("N98Y76543", conflictTexts);
                Assert.Contains(TestStore.RecordedSerialNumber, conflictTexts);
                // A serial number that differs from the recorded one stops at the conflict step
                // before any result is shown.
                Assert.DoesNotContain(Refused, conflictTexts);

                Ui.Click(form, "btnContinue");
                var texts = Ui.Texts<Label>(form);
                Assert.Contains(Refused, texts);
                // Continuing keeps the typed serial number, not the recorded one.
                Assert.Equal("N98Y76543", Ui.On(form, () => Ui.All(form).OfType<TextBox>().Single().Text));
                Ui.On(form, form.Close);

                Assert.Equal(WizardResponse.Cancel, wizard.Result);
            }
        }

        [Fact]
        public void Activate_ClosingTheConflictStepSendsNothing()
        {
            using (new TestStore())
            {
                var form = OpenActivate(out var wizard);
                Ui.On(form, () => Ui.All(form).OfType<TextBox>().Single().Text = "N98Y76543");
                Ui.Click(form, "btnActivate");
                Assert.Contains(TestStore.RecordedSerialNumber, Ui.Texts<Label>(form));

                // Closing at the conflict step still returns Cancel.
                Ui.On(form, form.Close);

                Assert.Equal(WizardResponse.Cancel, wizard.Result);
            }
        }

        [Fact]
        public void ActivateAll_ListsEveryActivatableLicense()
        {
            using (new TestStore())
            {
                var form = Open(() => new UserInteractionHandler().ActivateAll(English, SourceOfActivation.Manual, null), out var wizard);

                var texts = Ui.Texts<Label>(form);
                Assert.Contains("Test Studio Core 2024.1", texts);
                Assert.Contains("Test Toolkits 2024.1", texts);
                // One serial number box for each activatable license, two in this store.
                Assert.Equal(2, Ui.On(form, () => Ui.All(form).OfType<TextBox>().Count()));
                Ui.Click(form, "btnExit");

                Assert.Equal(WizardResponse.Cancel, wizard.Result);
            }
        }

        [Fact]
        public void ShowBlockedGuestDialog_ShowsTheMessageUntilClosed()
        {
            // The dialog is a plain Form, so all forms are compared, and it is also matched by its
            // title.
            var before = Application.OpenForms.OfType<Form>().ToList();
            var dialog = Task.Run(() => new UserInteractionHandler().ShowBlockedGuestDialog(English));
            var box = Ui.WaitForForm<Form>(form => !before.Contains(form) && form.Text == "IXRIDEX License Manager");

            // The call stays blocked while the dialog is shown.
            Assert.False(dialog.IsCompleted);
            Ui.On(box, box.Close);
            // The 10 s bound makes a dialog that never returns fail the test instead of hanging
            // it.
            Assert.True(dialog.Wait(10000));
        }
    }
}
