// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.Engine.Common;

namespace NationalInstruments.LicenseManagement.Activation
{
    public enum PackageActivationResultStatus
    {
        Success,
        Refused,
    }

    /// <summary>
    /// A request to the activation server for one package.
    /// </summary>
    public class PackageActivationRequest
    {
        public PackageActivationRequest(string packageName, string packageVersion, string serialNumber)
        {
            PackageName = packageName;
            PackageVersion = packageVersion;
            SerialNumber = serialNumber;
        }

        public string PackageName { get; }
        public string PackageVersion { get; }
        public string SerialNumber { get; set; }
    }

    /// <summary>
    /// What the wizard shows and decides from for one activatable licence or family, computed
    /// from the store. Ordered by status (best greatest), then by expiration.
    /// </summary>
    public class LicenseInfo : IComparable
    {
        internal LicenseInfo(string licenseDisplayName, string packageName, string packageVersion, string serialNumber, LicensingStatus licensingStatus, DateTimeOffset? expiration, DemoInfo demoInfo, IList<Tuple<string, string>> componentList)
        {
            LicenseDisplayName = licenseDisplayName;
            PackageName = packageName;
            PackageVersion = packageVersion;
            SerialNumber = serialNumber;
            LicensingStatus = licensingStatus;
            Expiration = expiration;
            DemoInfo = demoInfo;
            ComponentList = componentList;
        }

        protected LicenseInfo(LicenseInfo licenseInfo)
            : this(licenseInfo.LicenseDisplayName, licenseInfo.PackageName, licenseInfo.PackageVersion, licenseInfo.SerialNumber, licenseInfo.LicensingStatus, licenseInfo.Expiration, licenseInfo.DemoInfo, licenseInfo.ComponentList)
        {
        }

        public string LicenseDisplayName { get; }
        public string PackageName { get; }
        public string PackageVersion { get; }
        /// <summary>The serial number recorded for the package, if any.</summary>
        public string SerialNumber { get; }
        public LicensingStatus LicensingStatus { get; }
        public DateTimeOffset? Expiration { get; }
        public DemoInfo DemoInfo { get; }
        /// <summary>Package name and version of each component the licence covers.</summary>
        public IList<Tuple<string, string>> ComponentList { get; }

        /// <summary>Whole days left of a running evaluation, otherwise 0.</summary>
        public int AvailableDays =>
            LicensingStatus == LicensingStatus.Evaluation && Expiration.HasValue
                ? Math.Max(0, (int)Math.Ceiling((Expiration.Value - DateTimeOffset.Now).TotalDays))
                : 0;

        public bool NeedsAttention => LicensingStatus != LicensingStatus.Activated;
        public bool IsActivatable => !string.IsNullOrEmpty(PackageName);
        public bool IsNetworkBackup => false;
        public bool IsEntitlement => false;
        public bool IsEntitlementExpiring => false;
        public bool HasHardwareChanged => false;

        public PackageActivationRequest CreatePackageActivationRequest()
        {
            return new PackageActivationRequest(PackageName, PackageVersion, SerialNumber);
        }

        public PackageActivationRequest CreateEvaluationExtensionRequest()
        {
            return new PackageActivationRequest(PackageName, PackageVersion, null);
        }

        public PackageActivationRequest CreateEntitlementUpdateRequest()
        {
            return new PackageActivationRequest(PackageName, PackageVersion, SerialNumber);
        }

        public int CompareTo(object obj)
        {
            var other = obj as LicenseInfo;
            if (other == null)
            {
                return 1;
            }

            // LicensingStatus is ordered best first.
            int result = other.LicensingStatus.CompareTo(LicensingStatus);
            return result != 0 ? result : Nullable.Compare(Expiration, other.Expiration);
        }
    }
}
