using System.Collections.Generic;
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Model
{
    /// <summary>
    /// The licence state the activation wizard shows and decides from.
    /// </summary>
    internal interface IWizardModel
    {
        Client Client { get; }

        CheckoutRequest CoreCheckoutRequest { get; }

        CustomWizardInfo CustomWizardInfo { get; }

        IList<WizardLicenseInfo> WizardLicenseInfos { get; }

        IList<WizardLicenseInfo> OrderedWizardLicenseInfos { get; }

        /// <summary>
        /// These flags decide which buttons the licences step shows. CanLaunchActivatedProduct
        /// performs a checkout on each read in WizardModel.
        /// </summary>
        bool CanActivate { get; }

        bool CanEvaluateCore { get; }

        bool CanLaunchActivatedProduct { get; }

        IList<PackageActivationRequest> PackageActivationRequests { get; }

        void UpdateLicenseInformationBasedOnRequests(bool includeActivatedLicenses);

        void UpdateLicenseInformationBasedOnAllActivatableLicenses();

        void UpdatePackageActivationRequests(bool serialNumberEntriesOnly);
    }
}
