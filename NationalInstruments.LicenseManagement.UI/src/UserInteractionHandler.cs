using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controller;
using NationalInstruments.LicenseManagement.UI.Model;

namespace NationalInstruments.LicenseManagement.UI
{
    /// <summary>
    /// Supplies user interaction with ActivationWizard and any other UI types
    /// </summary>
    public class UserInteractionHandler : IUserInteractionHandler
    {
        /// <summary>
        /// Runs once, before this type is first used, so ControlUtils.MarkAsRuntime takes effect
        /// before any wizard or dialog is built.
        /// </summary>
        static UserInteractionHandler()
        {
            ControlUtils.MarkAsRuntime();
        }

        /// <summary>
        /// Sets the locale that Localizer shares with every later UI call, not just the next
        /// dialog.
        /// </summary>
        public static void SetUILocale(CultureInfo locale)
        {
            Localizer.Locale = locale;
        }

        /// <summary>
        /// Activate with ActivationWizard
        /// </summary>
        /// <param name="locale">UI locale to use</param>
        /// <param name="sourceOfActivation">AutoLeaseACL vs. Manual vs GetAClient.</param>
        /// <param name="checkoutRequests">License requests to checkout.</param>
        /// <param name="customWizardInfo">License info.</param>
        /// <param name="client">Client.</param>
        /// <returns>Whether you should cancel the current operation (e.g. if the user selected 'exit' or 'skip')</returns>
        public WizardResponse Activate(CultureInfo locale, SourceOfActivation sourceOfActivation, IReadOnlyList<CheckoutRequest> checkoutRequests, CustomWizardInfo customWizardInfo, Client client)
        {
            // A null client is replaced by one created for the given locale. A non-null client is
            // used as passed.
            IWizardModel wizardModel = new WizardModel(checkoutRequests, customWizardInfo, client ?? Client.CreateClient(locale), sourceOfActivation);

            // The controller is disposed as soon as ShowWizard returns or throws.
            using (IWizardController controller = new WizardController(locale, wizardModel))
                return controller.ShowWizard();
        }

        #region Activate All

        /// <summary>
        /// Invoke the wizard with mode ActivateAll
        /// </summary>
        /// <param name="locale">UI locale to use</param>
        /// <param name="sourceOfActivation">AutoLeaseACL vs. Manual vs GetAClient.</param>
        /// <param name="client">Client.</param>
        /// <returns>Whether you should cancel the current operation (e.g. if the user selected 'exit' or 'skip')</returns>
        public WizardResponse ActivateAll(CultureInfo locale, SourceOfActivation sourceOfActivation, Client client)
        {
            // There are no product requests here: an empty list, an empty string, a default
            // Version and no demo. Only the mode says which products the wizard covers.
            var customWizardInfo = new CustomWizardInfo(WizardMode.ActivateAll, string.Empty, default(Version), DemoStartMode.Unavailable);
            var checkoutRequests = new List<CheckoutRequest>();
            IWizardModel wizardModel = new WizardModel(checkoutRequests, customWizardInfo, client ?? Client.CreateClient(locale), sourceOfActivation);

            using (IWizardController controller = new WizardController(locale, wizardModel))
                return controller.ShowWizard();
        }
        #endregion

        /// <summary>
        /// MessageBox telling the user that a guest has been blocked.
        /// </summary>
        /// <param name="locale">Language</param>
        public void ShowBlockedGuestDialog(CultureInfo locale)
        {
            // Set before the branch so both paths read the same locale. It stays set after this
            // call returns.
            Localizer.Locale = locale;
            // A MessageBox needs an STA thread. An STA caller shows it inline; any other caller is
            // served by a dedicated STA thread.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                CultureInfo oldThreadUILocale = Thread.CurrentThread.CurrentUICulture;
                // The thread UI culture changes only when a locale is set and differs. The finally
                // restores it even if the box throws.
                if (Localizer.Locale != null && !Localizer.Locale.Equals(oldThreadUILocale))
                    Thread.CurrentThread.CurrentUICulture = Localizer.Locale;
                try {ShowBlockedGuest();}
                finally { Thread.CurrentThread.CurrentUICulture = oldThreadUILocale; }
            }
            else
            {
                Thread showBlockedGuestThread = new Thread(ShowBlockedGuest);
                if (Localizer.Locale != null)
                    showBlockedGuestThread.CurrentUICulture = Localizer.Locale;
                // SetApartmentState has to come before Start, or it throws.
                showBlockedGuestThread.SetApartmentState(ApartmentState.STA);
                showBlockedGuestThread.Start();
                // Join blocks the caller until the user dismisses the box, so both paths return
                // only after the dialog closes.
                showBlockedGuestThread.Join();
            }
        }

        static void ShowBlockedGuest()
        {
            // DefaultDesktopOnly shows the box on the active desktop with no owner window. A
            // right-to-left locale also adds right alignment and RTL reading order. A null locale
            // keeps left-to-right layout.
            MessageBoxOptions layoutOptions = MessageBoxOptions.DefaultDesktopOnly;
            if (Localizer.Locale?.TextInfo.IsRightToLeft == true)
            {
                layoutOptions |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }

            MessageBox.Show(
                Localizer.GetString("UserInteractionHandler.BlockedGuest"),
                Localizer.GetString("Global.IXRIDEXFullName"),
                MessageBoxButtons.OK,
                MessageBoxIcon.None,
                MessageBoxDefaultButton.Button1,
                layoutOptions);
        }
    }
}
