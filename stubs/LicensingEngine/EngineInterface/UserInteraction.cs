// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System.Collections.Generic;
using System.Globalization;
using NationalInstruments.LicenseManagement.ClientInteraction;

namespace NationalInstruments.LicenseManagement.EngineInterface
{
    /// <summary>
    /// What started an activation.
    /// </summary>
    public enum SourceOfActivation
    {
        Manual,
        AutoLeaseACL,
        GetAClient,
    }

    /// <summary>
    /// The user's choice in the activation wizard: Cancel tells the caller to cancel its current
    /// operation (the user chose exit or skip).
    /// </summary>
    public enum WizardResponse
    {
        Continue,
        Cancel,
    }

    /// <summary>
    /// The user interface the licensing engine's clients call.
    /// </summary>
    public interface IUserInteractionHandler
    {
        WizardResponse Activate(CultureInfo locale, SourceOfActivation sourceOfActivation, IReadOnlyList<CheckoutRequest> checkoutRequests, CustomWizardInfo customWizardInfo, Client client);

        WizardResponse ActivateAll(CultureInfo locale, SourceOfActivation sourceOfActivation, Client client);

        void ShowBlockedGuestDialog(CultureInfo locale);
    }
}
