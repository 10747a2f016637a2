/*
 * Holds the licensing wizard's state: the checkout requests, the client and its results, the
 * wizard settings, and a list of per-license entries that the wizard reads and replaces. In
 * License mode the constructor builds that list from the requests and marks entries that satisfy
 * the first Core request. It also derives flags for expiring entitlements, changed hardware and
 * needs-attention, and picks the best core entry. Each Update method rebuilds the list and passes
 * it through one merge step. That step copies serial numbers and activation results from matching
 * packages, so data entered earlier survives a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.Engine.Common;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicensingServerInteraction;
using NationalInstruments.LicenseManagement.UI.Common;
using ErrorCodes = NationalInstruments.LicenseManagement.Engine.ErrorCodes;
using ResourceStrings = NationalInstruments.LicenseManagement.UI.Wizard.ResourceStrings;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace NationalInstruments.LicenseManagement.UI.Model
{
	internal class WizardModel:IWizardModel
	{
		#region Fields

		private IReadOnlyList<CheckoutRequest> checkoutRequests;
		private CheckoutResults checkoutResults;
		private NationalInstruments.LicenseManagement.ClientInteraction.Client client;
		private NationalInstruments.LicenseManagement.ClientInteraction.CustomWizardInfo customWizardInfo;
		private bool isConnectedToInternet;
		private SourceOfActivation sourceOfActivation;
		private CheckoutRequest coreCheckoutRequest;
		private bool needsAttention;
		private bool checkForEntitlementUpdates;
		private bool hardwareChanged;
		private IList<WizardLicenseInfo> wizardLicenseInfos = new List<WizardLicenseInfo>();
		#endregion

		#region Constructors

		public WizardModel(
			IReadOnlyList<CheckoutRequest> checkoutRequests,
			CustomWizardInfo customWizardInfo,
			Client client,
			SourceOfActivation sourceOfActivation)
		{
			this.checkoutRequests = checkoutRequests;
			this.client = client;
			this.checkoutResults = client?.CheckoutResults;
            this.customWizardInfo = customWizardInfo;
			this.sourceOfActivation = sourceOfActivation;
			// Connectivity is sampled once, at construction; IsConnectedToInternet returns this
			// stored value and does not check again.
			isConnectedToInternet = LicensingEngine.IsConnectedToInternet();

			if (this.checkoutRequests != null)
			{
                // Only the first request of type Core is taken; with none, this stays null, and
                // IsCoreLicense then counts no license as core.
                coreCheckoutRequest =
					this.checkoutRequests.FirstOrDefault(request => request.RequestType == RequestType.Core);

				// In any other mode the list stays empty, the three flags stay false and
				// BestCoreWizardLicenseInfo stays null.
				if (this.customWizardInfo.WizardMode == WizardMode.License)
				{
					// Passing true here matches the call UpdateLicenseInformationBasedOnRequests
					// makes when includeActivatedLicenses is true.
					foreach (LicenseInfo licenseInfo in LicensingEngine.GetLicenseInfosFromCheckoutRequests(this.checkoutRequests, client.CheckoutResults, true))
					{
						wizardLicenseInfos.Add(new WizardLicenseInfo(licenseInfo, IsCoreLicense(licenseInfo)));
					}

					checkForEntitlementUpdates = WizardLicenseInfos.Any(wizardLicenseInfo => wizardLicenseInfo.IsEntitlementExpiring);
					hardwareChanged = wizardLicenseInfos.Any(wizardLicenseInfo => wizardLicenseInfo.HasHardwareChanged);
					needsAttention = LicensingEngine.AggregateNeedsAttention(wizardLicenseInfos);
					// DefaultIfEmpty supplies a single null when no entry is core, so Max returns
					// null rather than throwing on an empty sequence. Otherwise Max picks the
					// greatest entry by WizardLicenseInfo's own ordering.
					BestCoreWizardLicenseInfo = WizardLicenseInfos.Where(info => info.IsCoreLicense).DefaultIfEmpty().Max(info => info);
				}
			}
		}
		#endregion


		#region Properties
        public IReadOnlyList<CheckoutRequest> CheckoutRequests => checkoutRequests;

        public CheckoutResults CheckoutResults => checkoutResults;

		public NationalInstruments.LicenseManagement.ClientInteraction.Client Client => client;

		public CheckoutRequest CoreCheckoutRequest => coreCheckoutRequest;

		public NationalInstruments.LicenseManagement.ClientInteraction.CustomWizardInfo CustomWizardInfo => customWizardInfo;

		public bool HardwareChanged => hardwareChanged;

		public bool IsConnectedToInternet => isConnectedToInternet;

		public bool NeedsAttention => needsAttention;

        public bool CheckForEntitlementUpdates => checkForEntitlementUpdates;

        public SourceOfActivation SourceOfActivation => sourceOfActivation;

        public IList<WizardLicenseInfo> WizardLicenseInfos
		{
			get { return wizardLicenseInfos; }
			set { wizardLicenseInfos = value; }
		}

		/// <summary>
		/// Core entries come first, because true sorts before false in descending order, and then
		/// entries are sorted by display name. Entries B (not core), C (core) and A (core) come out
		/// as A, C, B. A new list is built on every read, so adding to or removing from it leaves
		/// WizardLicenseInfos unchanged.
		/// </summary>
		public IList<WizardLicenseInfo> OrderedWizardLicenseInfos
		{
			get
			{
				return wizardLicenseInfos
						.OrderByDescending(wizardLicenseInfo => wizardLicenseInfo.IsCoreLicense)
						.ThenBy(wizardLicenseInfo => wizardLicenseInfo.LicenseDisplayName)
					     .ToList();
			}
		}

		/// <summary>
		/// Assigned only in the constructor, so later Update calls change the list but never this
		/// value.
		/// </summary>
		public WizardLicenseInfo BestCoreWizardLicenseInfo { get; }

        public IEnumerable<string> EnteredActivationCodes { get; set; }

        public IEnumerable<string> EnteredExtendedEvaluationCodes { get; set; }

        public bool CanEvaluateCore
		{
			get
			{
				// With no best core entry, or one without demo info, evaluation is refused.
				if (BestCoreWizardLicenseInfo?.DemoInfo != null)
				{
					if ((BestCoreWizardLicenseInfo.DemoInfo.IsInitialDemoAvailable() ||
						BestCoreWizardLicenseInfo.DemoInfo.IsExtendedDemoAvailable()) &&
						CustomWizardInfo.DemoStartMode != DemoStartMode.Never)
					{
						return true;
					}
				}

				return false;
			}
		}

		public bool CanDisableNeedsAttention
		{
			// All returns true on an empty list, so with no entries this is true. Otherwise each
			// entry must be Activated with more than one available day: 2 days passes, 1 does not.
			get { return WizardLicenseInfos.All(info => info.LicensingStatus == LicensingStatus.Activated && info.AvailableDays > 1); }

		}

		public bool CanLaunchActivatedProduct
		{
			get
			{
				if (CustomWizardInfo.WizardMode == WizardMode.License)
				{
					if (CoreCheckoutRequest != default(CheckoutRequest))
					{
						// Each read performs a real checkout of the core request.
						// DemoStartMode.Never keeps that checkout from starting a demo just to
						// answer the question.
						return Client.Checkout(new[] { CoreCheckoutRequest }, NationalInstruments.LicenseManagement.ClientInteraction.DemoStartMode.Never).GetStatus(CoreCheckoutRequest)
							== CheckoutStatus.Success;
					}
				}

				return false;
			}
		}
		
		public bool CanContactAdmin
		{
			get { return WizardLicenseInfos.Any(info => info.IsNetworkBackup); }
		}

		public bool CanActivate
		{
			get { return WizardLicenseInfos.Any(info => info.IsActivatable); }
		}

		/// <summary>
		/// Stays null until UpdatePackageActivationRequests has run.
		/// </summary>
		public IList<PackageActivationRequest> PackageActivationRequests { get; private set; }
		#endregion

		#region Public Method

		public void UpdateWizardInfoForEvaluation(IList<WizardLicenseInfo> extendedDemoLicenseInfos)
		{
			UpdateWizardLicenseInfos(extendedDemoLicenseInfos);
		}

		public void UpdateLicenseInformationBasedOnRequests(bool includeActivatedLicenses)
		{
			var newWizardLicenseInfos = LicensingEngine
				.GetLicenseInfosFromCheckoutRequests(CheckoutRequests, CheckoutResults, includeActivatedLicenses)
				.Select(licenseInfo => new WizardLicenseInfo(licenseInfo, IsCoreLicense(licenseInfo))).ToList();

			// When activated licenses are excluded, only activatable entries go on to the merge.
			newWizardLicenseInfos = includeActivatedLicenses ? newWizardLicenseInfos : newWizardLicenseInfos.Where(licenseInfo => licenseInfo.IsActivatable).ToList();
			UpdateWizardLicenseInfos(newWizardLicenseInfos);
		}

		public void UpdateLicenseInformationBasedOnAllActivatableLicenses()
		{
			var newWizardLicenseInfos = LicensingEngine
				 .GetLicenseInfosFromAllActivatableLicenses()
				 .Select(licenseInfo => new WizardLicenseInfo(licenseInfo)).ToList();

			UpdateWizardLicenseInfos(newWizardLicenseInfos);
		}

		/// <summary>
		/// Already successful packages are always left out so they are not sent again; with
		/// serialNumberEntriesOnly, missing requests and requests lacking a serial number are dropped too.
		/// </summary>
		public void UpdatePackageActivationRequests(bool serialNumberEntriesOnly)
		{
			if (serialNumberEntriesOnly)
			{
				PackageActivationRequests = WizardLicenseInfos
					.Where(info => info.PackageActivationResultStatus != PackageActivationResultStatus.Success)
				    .Select(info => info.PackageActivationRequest)
				    .Where(packageActivationRequest => packageActivationRequest != null && !string.IsNullOrEmpty(packageActivationRequest.SerialNumber))
				    .ToList();
			}
			else
			{
				// In this branch an entry without a package request adds a null item to the list.
				PackageActivationRequests = WizardLicenseInfos
					.Where(info => info.PackageActivationResultStatus != PackageActivationResultStatus.Success)
				    .Select(info => info.PackageActivationRequest)
				    .ToList();
			}
		}

		/// <summary>
		/// Recomputes and stores needsAttention, then decides. If the core checkout succeeded and
		/// nothing needs attention, the result is false. If needsAttention is true, the result is
		/// true. Otherwise any entry that is not Activated makes it true. For example, a failed
		/// core checkout, no needs-attention and all entries activated gives false; one unactivated
		/// entry gives true.
		/// </summary>
		public bool ComputeNeedsAttention()
		{
			needsAttention = LicensingEngine.AggregateNeedsAttention(wizardLicenseInfos);
			if (client.CheckoutResults.GetStatus(coreCheckoutRequest) == CheckoutStatus.Success && !needsAttention)
			{
				return false;
			}

			if (!needsAttention)
			{
				return WizardLicenseInfos.Any(wizardLicenseInfo => wizardLicenseInfo.LicensingStatus != LicensingStatus.Activated);
			}

			return true;
		}

		public void UpdateLicenseInformationForNeedsAttention()
		{
			// Entries that do not need attention are dropped, so later merges can no longer
			// recover their serial numbers or results.
			WizardLicenseInfos = WizardLicenseInfos.Where(info => info.NeedsAttention).ToList();
		}

		public bool IsCoreLicense(LicenseInfo licenseInfo)
		{
			// A license is core when any of its components has the core request's name and a
			// version at least the requested one. With no core request, no license is core.
			return licenseInfo.ComponentList
				.FirstOrDefault(
					component =>
						{
							return CoreCheckoutRequest != null &&
								   component.Item1 == CoreCheckoutRequest.RequestName &&
								   new Version(component.Item2) >= CoreCheckoutRequest.Version;
						}) != null;
		}
		#endregion

		#region Private Method

		/// <summary>
		/// Packages are matched by name and version. On a match, the earlier serial number and
		/// result status are copied into the new entry.
		/// </summary>
		private void UpdateWizardLicenseInfos(IList<WizardLicenseInfo> newWizardLicenseInfos)
		{
			try
			{
				foreach (WizardLicenseInfo newWizardLicenseInfo in newWizardLicenseInfos)
				{
					if (newWizardLicenseInfo.PackageActivationRequest != null)
					{
						// need to preserve SN and activation results, if any
						WizardLicenseInfo oldWizardLicenseInfo = WizardLicenseInfos.FirstOrDefault(
							wizardLicenseInfo => wizardLicenseInfo.PackageActivationRequest != null &&
												 (wizardLicenseInfo.PackageActivationRequest.PackageName == newWizardLicenseInfo.PackageActivationRequest.PackageName &&
												 	wizardLicenseInfo.PackageActivationRequest.PackageVersion == newWizardLicenseInfo.PackageActivationRequest.PackageVersion));

						if (oldWizardLicenseInfo != null)
						{
							newWizardLicenseInfo.PackageActivationRequest.SerialNumber = oldWizardLicenseInfo.PackageActivationRequest.SerialNumber;
							newWizardLicenseInfo.PackageActivationResultStatus = oldWizardLicenseInfo.PackageActivationResultStatus;
						}
					}
				}

				// The list is swapped only after the loop, so every lookup above searches the
				// previous entries.
				WizardLicenseInfos = newWizardLicenseInfos;
			}
			catch (Exception ex)
			{
				// On an exception the error is logged and WizardLicenseInfos keeps its previous
				// list.
				Logger.LogException("Error updating Licensing Wizard's activation list. Details: {0}", ex);
			}
		}
		#endregion
	}
}
