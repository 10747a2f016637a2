// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NationalInstruments.LicenseManagement.Engine;

namespace NationalInstruments.LicenseManagement.ClientInteraction
{
    public enum RequestType
    {
        Core,
        Optional,
    }

    public enum CheckoutStatus
    {
        Success,
        Failure,
    }

    /// <summary>
    /// Whether a checkout may start an evaluation: only Allowed does.
    /// </summary>
    public enum DemoStartMode
    {
        Never,
        Unavailable,
        Allowed,
    }

    public enum WizardMode
    {
        License,
        ActivateAll,
    }

    /// <summary>
    /// A licensing client's request for a package (by name) at or above a version.
    /// </summary>
    public sealed class CheckoutRequest : IEquatable<CheckoutRequest>
    {
        public CheckoutRequest(string requestName, Version version, RequestType requestType)
        {
            RequestName = requestName;
            Version = version;
            RequestType = requestType;
        }

        public string RequestName { get; }
        public Version Version { get; }
        public RequestType RequestType { get; }

        internal bool IsMetBy(string packageName, Version version)
        {
            return string.Equals(packageName, RequestName, StringComparison.OrdinalIgnoreCase) && version >= Version;
        }

        public bool Equals(CheckoutRequest other)
        {
            return other != null && string.Equals(RequestName, other.RequestName, StringComparison.OrdinalIgnoreCase)
                && Version.Equals(other.Version) && RequestType == other.RequestType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CheckoutRequest);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(RequestName ?? string.Empty) ^ Version.GetHashCode();
        }
    }

    /// <summary>
    /// What the wizard is opened for: its mode, the product asking and whether it may start an
    /// evaluation.
    /// </summary>
    public class CustomWizardInfo
    {
        public CustomWizardInfo(WizardMode wizardMode, string productName, Version productVersion, DemoStartMode demoStartMode)
        {
            WizardMode = wizardMode;
            ProductName = productName;
            ProductVersion = productVersion;
            DemoStartMode = demoStartMode;
        }

        public WizardMode WizardMode { get; }
        public string ProductName { get; }
        public Version ProductVersion { get; }
        public DemoStartMode DemoStartMode { get; }
    }

    public class CheckoutResults
    {
        private readonly Dictionary<CheckoutRequest, CheckoutStatus> statuses;

        internal CheckoutResults(IDictionary<CheckoutRequest, CheckoutStatus> statuses)
        {
            this.statuses = new Dictionary<CheckoutRequest, CheckoutStatus>(statuses);
        }

        /// <summary>
        /// A request that was not checked out counts as failed.
        /// </summary>
        public CheckoutStatus GetStatus(CheckoutRequest request)
        {
            CheckoutStatus status;
            return request != null && statuses.TryGetValue(request, out status) ? status : CheckoutStatus.Failure;
        }

        internal CheckoutResults Merge(CheckoutResults newer)
        {
            var merged = new Dictionary<CheckoutRequest, CheckoutStatus>(statuses);
            foreach (var entry in newer.statuses)
            {
                merged[entry.Key] = entry.Value;
            }

            return new CheckoutResults(merged);
        }
    }

    /// <summary>
    /// A licensing client checking licences out of the local store.
    /// </summary>
    public class Client
    {
        private Client()
        {
            CheckoutResults = new CheckoutResults(new Dictionary<CheckoutRequest, CheckoutStatus>());
        }

        /// <summary>The latest result of each request this client checked out.</summary>
        public CheckoutResults CheckoutResults { get; private set; }

        /// <summary>
        /// The stand-in's messages are not localized, so the locale is not kept.
        /// </summary>
        public static Client CreateClient(CultureInfo locale)
        {
            return new Client();
        }

        /// <summary>
        /// A request succeeds only for a package whose evaluation is running; with
        /// DemoStartMode.Allowed a package with evaluation days whose evaluation has not started
        /// starts it now.
        /// </summary>
        public CheckoutResults Checkout(IEnumerable<CheckoutRequest> requests, DemoStartMode demoStartMode)
        {
            var licenses = StoreReader.ReadProducts().SelectMany(product => product.MainLicenses).ToList();
            var statuses = new Dictionary<CheckoutRequest, CheckoutStatus>();
            foreach (CheckoutRequest request in requests)
            {
                var candidates = licenses.Where(license => request.IsMetBy(license.Package, license.Version)).ToList();
                bool success = candidates.Any(license => license.Status == LicensingStatus.Evaluation);
                if (!success && demoStartMode == DemoStartMode.Allowed)
                {
                    StoreLicense startable = candidates.FirstOrDefault(license => license.EvaluationDays > 0 && !license.EvaluationStart.HasValue);
                    if (startable != null)
                    {
                        LicenseStore.StartEvaluation(startable.Package);
                        success = true;
                    }
                }

                statuses[request] = success ? CheckoutStatus.Success : CheckoutStatus.Failure;
                Logger.LogInfo("Checkout of [{0}] {1}: {2}", request.RequestName, request.Version, statuses[request]);
            }

            var results = new CheckoutResults(statuses);
            CheckoutResults = CheckoutResults.Merge(results);
            return results;
        }
    }
}
