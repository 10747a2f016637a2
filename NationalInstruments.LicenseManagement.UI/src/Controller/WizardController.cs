using System.Globalization;
using System.Linq;
using System.Threading;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicensingServerInteraction;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Model;
using NationalInstruments.LicenseManagement.UI.Wizard;

namespace NationalInstruments.LicenseManagement.UI.Controller
{
    /// <summary>
    /// Runs the activation wizard on a model: shows its steps in a modal window, sends the
    /// activation requests, starts evaluations and returns the user's choice.
    /// </summary>
    internal sealed class WizardController : IWizardController, IConflictResolutionController
    {
        private readonly CultureInfo locale;
        private readonly IWizardModel model;
        private FrmWizard wizardForm;
        private WizardEmbLicenses licensesView;
        private WizardEmbConflictResolution conflictResolutionView;

        /// <summary>
        /// Cancel (the caller's operation) unless the user evaluates or launches; closing the
        /// window cancels too.
        /// </summary>
        private WizardResponse response = WizardResponse.Cancel;

        public WizardController(CultureInfo locale, IWizardModel model)
        {
            this.locale = locale;
            this.model = model;
        }

        /// <summary>
        /// Shows the wizard and returns the user's choice. A caller off an STA thread is served by a
        /// dedicated STA thread, since windows need one.
        /// </summary>
        public WizardResponse ShowWizard()
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                RunWizard();
            }
            else
            {
                // Background, so a caller that exits never waits on an abandoned window.
                var wizardThread = new Thread(RunWizard) { IsBackground = true };
                wizardThread.SetApartmentState(ApartmentState.STA);
                wizardThread.Start();
                wizardThread.Join();
            }

            return response;
        }

        public void Activate()
        {
            model.UpdatePackageActivationRequests(true);
            if (model.PackageActivationRequests.Count == 0)
            {
                PopupManager.PopupInformation(wizardForm, ResourceStrings.NoSerialNumberTitle, ResourceStrings.NoSerialNumberMessage);
                return;
            }

            // Entered serial numbers that differ from the ones recorded for their packages are
            // shown for confirmation first.
            var conflicts = model.WizardLicenseInfos
                .Where(info => model.PackageActivationRequests.Contains(info.PackageActivationRequest)
                               && !string.IsNullOrEmpty(info.SerialNumber)
                               && info.SerialNumber != info.PackageActivationRequest.SerialNumber)
                .Select(info => new ConflictResolutionEntry(info.LicenseDisplayName, info.PackageActivationRequest.SerialNumber, info.SerialNumber))
                .ToList();
            if (conflicts.Count == 0)
            {
                SendActivationRequests();
                return;
            }

            conflictResolutionView = new WizardEmbConflictResolution(new ConflictResolutionModel(conflicts), this);
            wizardForm.ShowStep(conflictResolutionView);
        }

        public void Evaluate()
        {
            var checkoutResults = model.Client.Checkout(new[] { model.CoreCheckoutRequest }, DemoStartMode.Allowed);
            if (checkoutResults.GetStatus(model.CoreCheckoutRequest) == CheckoutStatus.Success)
            {
                Close(WizardResponse.Continue);
                return;
            }

            PopupManager.PopupInformation(wizardForm, "Global.IXRIDEXFullName", ResourceStrings.EvaluationFailedMessage);
            RefreshLicenses();
        }

        public void Launch()
        {
            Close(WizardResponse.Continue);
        }

        public void Exit()
        {
            Close(WizardResponse.Cancel);
        }

        public void CompleteConflictResolution()
        {
            var view = conflictResolutionView;
            conflictResolutionView = null;
            wizardForm.ShowStep(licensesView);
            // The step is disposed after its click handler has returned.
            wizardForm.BeginInvoke((System.Action)view.Dispose);
            SendActivationRequests();
        }

        /// <summary>
        /// The step was closed without Continue: nothing is sent.
        /// </summary>
        public void CancelConflictResolution()
        {
            if (conflictResolutionView != null)
            {
                conflictResolutionView = null;
                if (!wizardForm.IsDisposed && !wizardForm.Disposing)
                {
                    wizardForm.ShowStep(licensesView);
                }
            }
        }

        public void Dispose()
        {
            wizardForm?.Dispose();
            wizardForm = null;
        }

        private void RunWizard()
        {
            var oldUICulture = Thread.CurrentThread.CurrentUICulture;
            if (locale != null)
            {
                Localizer.Locale = locale;
                Thread.CurrentThread.CurrentUICulture = locale;
            }

            try
            {
                if (model.CustomWizardInfo.WizardMode == WizardMode.ActivateAll)
                {
                    model.UpdateLicenseInformationBasedOnAllActivatableLicenses();
                }

                using (wizardForm = new FrmWizard())
                {
                    licensesView = new WizardEmbLicenses(model, this, wizardForm);
                    wizardForm.ShowStep(licensesView);
                    wizardForm.ShowDialog();
                }
            }
            finally
            {
                wizardForm = null;
                Thread.CurrentThread.CurrentUICulture = oldUICulture;
            }
        }

        /// <summary>
        /// Sends the requests to the activation server and shows each licence's result.
        /// </summary>
        private void SendActivationRequests()
        {
            foreach (var info in model.WizardLicenseInfos.Where(info => model.PackageActivationRequests.Contains(info.PackageActivationRequest)))
            {
                info.PackageActivationResultStatus = ActivationServer.Activate(info.PackageActivationRequest);
            }

            RefreshLicenses();
        }

        /// <summary>
        /// Reads the licences again (serial numbers and results are kept) and shows them.
        /// </summary>
        private void RefreshLicenses()
        {
            if (model.CustomWizardInfo.WizardMode == WizardMode.ActivateAll)
            {
                model.UpdateLicenseInformationBasedOnAllActivatableLicenses();
            }
            else
            {
                model.UpdateLicenseInformationBasedOnRequests(true);
            }

            licensesView.FillList();
        }

        private void Close(WizardResponse choice)
        {
            response = choice;
            wizardForm.Close();
        }
    }
}
