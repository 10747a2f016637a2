using NationalInstruments.LicenseManagement.Activation;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// A licence of the wizard with the activation requests made for it.
    /// </summary>
    internal interface IWizardLicenseInfo
    {
        bool IsEntitlement { get; }

        PackageActivationRequest PackageActivationRequest { get; set; }

        PackageActivationRequest EvaluationExtensionRequest { get; set; }

        PackageActivationRequest EntitlementUpdateRequest { get; set; }

        PackageActivationRequest CreatePackageActivationRequest();

        PackageActivationRequest CreateEvaluationExtensionRequest();

        PackageActivationRequest CreateEntitlementUpdateRequest();
    }
}
