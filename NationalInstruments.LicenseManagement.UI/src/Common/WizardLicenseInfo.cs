/*
 * Wraps a LicenseInfo for the wizard, building its activation and evaluation-extension requests,
 * plus an entitlement update request for entitlements, once at construction. It also carries a
 * core-license flag and a nullable activation result status.
 */
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.Engine.Common;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  internal sealed class WizardLicenseInfo : LicenseInfo, IWizardLicenseInfo
  {
    /// <summary>
    /// Treats the license as not core.
    /// </summary>
    public WizardLicenseInfo(LicenseInfo licenseInfo) : this(licenseInfo, false)
    {
    }

    public WizardLicenseInfo(LicenseInfo licenseInfo, bool isCoreLicense) : base(licenseInfo)
    {
      // Runs after the base copy so the request builders see the license data. IsCoreLicense is
      // still false during this call.
      SetupActivationRequests(this);
      IsCoreLicense = isCoreLicense;
    }

    public bool IsCoreLicense { get; private set; }
    public PackageActivationRequest PackageActivationRequest { get; set; }
    public PackageActivationRequest EvaluationExtensionRequest { get; set; }
    public PackageActivationRequest EntitlementUpdateRequest { get; set; }
    /// <summary>
    /// Starts null, and nothing here assigns it.
    /// </summary>
    public PackageActivationResultStatus? PackageActivationResultStatus { get; set; }

    internal static void SetupActivationRequests(IWizardLicenseInfo wizardLicenseInfo)
    {
      wizardLicenseInfo.PackageActivationRequest = wizardLicenseInfo.CreatePackageActivationRequest();
      wizardLicenseInfo.EvaluationExtensionRequest = wizardLicenseInfo.CreateEvaluationExtensionRequest();
      // For non-entitlements, EntitlementUpdateRequest stays as it was, null on a new instance.
      if (wizardLicenseInfo.IsEntitlement)
      {
        wizardLicenseInfo.EntitlementUpdateRequest = wizardLicenseInfo.CreateEntitlementUpdateRequest();
      }
    }
  }
}
