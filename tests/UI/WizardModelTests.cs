using System.Globalization;
using System.Linq;
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Model;
using Xunit;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace LicenseManagement.Tests.UI
{
    public class WizardModelTests
    {
        private static WizardModel LicenseModel(string requestName, string requestVersion, RequestType requestType = RequestType.Core) =>
            new WizardModel(new[] { new CheckoutRequest(requestName, new Version(requestVersion), requestType) },
                new CustomWizardInfo(WizardMode.License, "Test Studio", new Version("2024.1"), DemoStartMode.Allowed),
                Client.CreateClient(CultureInfo.InvariantCulture), SourceOfActivation.Manual);

        /// <summary>
        /// ActivateAll starts with no requests, an empty product name and a default version. Its
        /// licenses come only from the refresh.
        /// </summary>
        private static WizardModel ActivateAllModel() =>
            new WizardModel(new CheckoutRequest[0], new CustomWizardInfo(WizardMode.ActivateAll, string.Empty, default(Version), DemoStartMode.Unavailable),
                Client.CreateClient(CultureInfo.InvariantCulture), SourceOfActivation.Manual);

        /// <summary>
        /// With the core package at 2024.1, a request for 2024.0 or 2024.1 matches, but 2024.2 is
        /// newer than the license and does not. Any other name never matches.
        /// </summary>
        [Theory]
        [InlineData(TestStore.CorePackage, "2024.0", true)]
        [InlineData(TestStore.CorePackage, "2024.1", true)]
        [InlineData(TestStore.CorePackage, "2024.2", false)]
        [InlineData("test_toolkits", "2024.0", false)]
        public void IsCoreLicense_NeedsTheCoreRequestsNameAndAtLeastItsVersion(string requestName, string requestVersion, bool isCore)
        {
            using (new TestStore(coreVersion: "2024.1"))
            {
                // The license info is taken from the engine, not from the model under test.
                var core = LicensingEngine.GetLicenseInfosFromAllActivatableLicenses().Single(info => info.PackageName == TestStore.CorePackage);

                Assert.Equal(isCore, LicenseModel(requestName, requestVersion).IsCoreLicense(core));
            }
        }

        [Fact]
        public void LicenseMode_ListsTheRequestedCoreLicense_AsBestCore_WhichCanBeEvaluated()
        {
            using (new TestStore())
            {
                var model = LicenseModel(TestStore.CorePackage, "2024.1");

                Assert.True(model.WizardLicenseInfos.Single().IsCoreLicense);
                Assert.Same(model.WizardLicenseInfos.Single(), model.BestCoreWizardLicenseInfo);
                Assert.True(model.CanEvaluateCore);
                // Nothing is activated in the store, so there is no product to launch.
                Assert.False(model.CanLaunchActivatedProduct);

                // The same package requested as Optional is not treated as core, so there is no
                // best core.
                var withoutCore = LicenseModel(TestStore.CorePackage, "2024.1", RequestType.Optional);
                Assert.False(withoutCore.WizardLicenseInfos.Single().IsCoreLicense);
                Assert.Null(withoutCore.BestCoreWizardLicenseInfo);
            }
        }

        [Fact]
        public void CanDisableNeedsAttention_OnlyWhenEveryLicenseIsActivated()
        {
            using (new TestStore())
            {
                var model = ActivateAllModel();
                // Before the refresh the list is empty, so "every license activated" holds.
                Assert.True(model.CanDisableNeedsAttention);

                // Loads the store's two activatable licenses, neither of them activated.
                model.UpdateLicenseInformationBasedOnAllActivatableLicenses();

                Assert.Equal(2, model.WizardLicenseInfos.Count);
                Assert.False(model.CanDisableNeedsAttention);
            }
        }

        [Fact]
        public void Refresh_CarriesSerialNumbersAndResultsOverByPackage()
        {
            using (new TestStore())
            {
                var model = ActivateAllModel();
                model.UpdateLicenseInformationBasedOnAllActivatableLicenses();
                var toolkits = model.WizardLicenseInfos.Single(info => info.PackageName == "test_toolkits");
                toolkits.PackageActivationRequest.SerialNumber = "T1";
                toolkits.PackageActivationResultStatus = PackageActivationResultStatus.Refused;

                model.UpdateLicenseInformationBasedOnAllActivatableLicenses();

                var refreshed = model.WizardLicenseInfos.Single(info => info.PackageName == "test_toolkits");
                // The refresh builds new info objects. Serial number and status are copied over by
                // matching the package name.
                Assert.NotSame(toolkits, refreshed);
                Assert.Equal("T1", refreshed.PackageActivationRequest.SerialNumber);
                Assert.Equal(PackageActivationResultStatus.Refused, refreshed.PackageActivationResultStatus);
            }
        }

        [Fact]
        public void UpdatePackageActivationRequests_LeavesOutSuccessesAndWithSerialNumbersOnlyTheEmptyOnes()
        {
            using (new TestStore())
            {
                var model = ActivateAllModel();
                model.UpdateLicenseInformationBasedOnAllActivatableLicenses();
                var core = model.WizardLicenseInfos.Single(info => info.PackageName == TestStore.CorePackage);
                var toolkits = model.WizardLicenseInfos.Single(info => info.PackageName == "test_toolkits");

                // With true, only the core request is kept here.
                model.UpdatePackageActivationRequests(true);
                Assert.Equal(new[] { core.PackageActivationRequest }, model.PackageActivationRequests);

                model.UpdatePackageActivationRequests(false);
                Assert.Equal(2, model.PackageActivationRequests.Count);

                // A license whose activation succeeded is left out.
                core.PackageActivationResultStatus = PackageActivationResultStatus.Success;
                model.UpdatePackageActivationRequests(false);
                Assert.Equal(new[] { toolkits.PackageActivationRequest }, model.PackageActivationRequests);

                // A license without a request adds nothing, so the list ends up empty.
                toolkits.PackageActivationRequest = null;
                model.UpdatePackageActivationRequests(true);
                Assert.Empty(model.PackageActivationRequests);
            }
        }
    }
}
