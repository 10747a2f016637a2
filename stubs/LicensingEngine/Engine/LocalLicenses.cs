// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicensingServerInteraction;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace NationalInstruments.LicenseManagement.Engine
{
    /// <summary>
    /// Status rules shared by the store's licences: statuses are computed from the evaluation
    /// records, never read from the store.
    /// </summary>
    internal static class StatusRules
    {
        /// <summary>
        /// Not started: NotActivated with no date; started: Evaluation until start + days, then
        /// Unusable.
        /// </summary>
        internal static LicensingStatus ForEvaluation(int evaluationDays, DateTimeOffset? start)
        {
            if (!start.HasValue)
            {
                return LicensingStatus.NotActivated;
            }

            return DateTimeOffset.Now < start.Value.AddDays(evaluationDays) ? LicensingStatus.Evaluation : LicensingStatus.Unusable;
        }

        /// <summary>
        /// A licence file's licence is never verified: Unlicensed, or Unusable past its expiry.
        /// </summary>
        internal static LicensingStatus ForLicenseFile(DateTimeOffset? expiry)
        {
            return expiry.HasValue && expiry.Value <= DateTimeOffset.Now ? LicensingStatus.Unusable : LicensingStatus.Unlicensed;
        }

        /// <summary>
        /// The best status of a group (the enum is ordered best first) with the latest date of
        /// the members having it. An empty group is NotActivated.
        /// </summary>
        internal static LicensingStatus Best(IEnumerable<ILicensingEntity> members, out DateTimeOffset? expiration)
        {
            var list = members.ToList();
            expiration = null;
            if (list.Count == 0)
            {
                return LicensingStatus.NotActivated;
            }

            LicensingStatus best = list.Min(member => member.Status);
            expiration = list.Where(member => member.Status == best).Max(member => member.Expiration);
            return best;
        }
    }

    internal abstract class StoreEntity : ILicensingEntity
    {
        protected StoreEntity(string name, Version version, LicenseCategory category)
        {
            Name = name;
            Version = version;
            Category = category;
        }

        internal string Name { get; }
        internal Version Version { get; }

        public string DisplayString => Name + " " + Version;
        public string SortableName => Name;
        public Version SortableVersion => Version;
        public LicenseCategory Category { get; }
        public abstract LicensingStatus Status { get; }
        public LicensingStatus? StatusInitial => Status;
        public abstract DateTimeOffset? Expiration { get; }
        public DateTimeOffset? ExpirationInitial => Expiration;
    }

    /// <summary>
    /// A licence or family with its own package: it can be evaluated and sent for activation.
    /// </summary>
    internal abstract class ActivatableEntity : StoreEntity, IActivatable
    {
        protected ActivatableEntity(string name, Version version, LicenseCategory category, string package, int evaluationDays, string serialNumber, DateTimeOffset? evaluationStart)
            : base(name, version, category)
        {
            Package = package;
            EvaluationDays = evaluationDays;
            SerialNumber = serialNumber;
            EvaluationStart = evaluationStart;
        }

        internal string Package { get; }
        internal int EvaluationDays { get; }
        internal DateTimeOffset? EvaluationStart { get; }

        /// <summary>Status of this entity's own package.</summary>
        internal LicensingStatus OwnStatus => StatusRules.ForEvaluation(EvaluationDays, EvaluationStart);
        internal DateTimeOffset? OwnExpiration => EvaluationStart?.AddDays(EvaluationDays);

        internal abstract IEnumerable<Tuple<string, string>> Components { get; }

        public DateTimeOffset? ExpirationDisplayDate => OwnExpiration;
        public string SerialNumber { get; }
        public bool CanExtendEvaluation => false;
        public bool IsActivatable => true;
        public bool IsActivated => false;
        public bool IsDeactivatable => IsActivated;
        public abstract IEnumerable<string> DeactivatableLicensesDisplayName { get; }

        public void Activate()
        {
            ActivationServer.Activate(new PackageActivationRequest(Package, Version.ToString(), SerialNumber));
        }

        public void Deactivate()
        {
            Logger.LogException("Deactivation of package [{0}] refused (code {1}): the package is not activated", Package, ErrorCodes.ActivationRefused);
        }

        internal LicenseInfo ToLicenseInfo()
        {
            return new LicenseInfo(DisplayString, Package, Version.ToString(), SerialNumber, Status, Expiration, EvaluationDays > 0 && !EvaluationStart.HasValue ? new Common.DemoInfo(true) : EvaluationDays > 0 ? new Common.DemoInfo(false) : null, Components.ToList());
        }
    }

    internal sealed class StoreLicense : ActivatableEntity, IMainLicense
    {
        internal StoreLicense(string name, Version version, LicenseCategory category, string package, int evaluationDays, string serialNumber, DateTimeOffset? evaluationStart)
            : base(name, version, category, package, evaluationDays, serialNumber, evaluationStart)
        {
        }

        public LicensingStatus StatusLicenseOnly => OwnStatus;
        public override LicensingStatus Status => OwnStatus;
        public override DateTimeOffset? Expiration => OwnExpiration;
        public override IEnumerable<string> DeactivatableLicensesDisplayName => new[] { DisplayString };
        internal override IEnumerable<Tuple<string, string>> Components => new[] { Tuple.Create(Package, Version.ToString()) };
    }

    internal sealed class StoreFamily : ActivatableEntity, IFamily
    {
        internal StoreFamily(string name, Version version, LicenseCategory category, string package, int evaluationDays, string serialNumber, DateTimeOffset? evaluationStart, IList<StoreLicense> licenses)
            : base(name, version, category, package, evaluationDays, serialNumber, evaluationStart)
        {
            FamilyLicenses = licenses;
        }

        internal IList<StoreLicense> FamilyLicenses { get; }

        public IEnumerable<IMainLicense> Licenses => FamilyLicenses;
        public LicensingStatus StatusFamilyOnly => OwnStatus;

        public override LicensingStatus Status => StatusRules.Best(FamilyLicenses.Cast<ILicensingEntity>().Concat(new[] { new FamilyOwnPackage(this) }), out _);

        public override DateTimeOffset? Expiration
        {
            get
            {
                DateTimeOffset? expiration;
                StatusRules.Best(FamilyLicenses.Cast<ILicensingEntity>().Concat(new[] { new FamilyOwnPackage(this) }), out expiration);
                return expiration;
            }
        }

        public override IEnumerable<string> DeactivatableLicensesDisplayName => FamilyLicenses.Select(license => license.DisplayString).ToList();

        internal override IEnumerable<Tuple<string, string>> Components =>
            new[] { Tuple.Create(Package, Version.ToString()) }.Concat(FamilyLicenses.Select(license => Tuple.Create(license.Package, license.Version.ToString())));

        /// <summary>
        /// The family's own package, as a member when the family's status is computed.
        /// </summary>
        private sealed class FamilyOwnPackage : StoreEntity
        {
            private readonly StoreFamily family;

            internal FamilyOwnPackage(StoreFamily family)
                : base(family.Name, family.Version, family.Category)
            {
                this.family = family;
            }

            public override LicensingStatus Status => family.OwnStatus;
            public override DateTimeOffset? Expiration => family.OwnExpiration;
        }
    }

    internal sealed class StoreProduct : IProduct
    {
        internal StoreProduct(string name, Version version, IList<ActivatableEntity> entities)
        {
            Name = name;
            Version = version;
            Entities = entities;
        }

        internal string Name { get; }
        internal Version Version { get; }
        internal IList<ActivatableEntity> Entities { get; }

        public string DisplayString => Name + " " + Version;
        public string SortableName => Name;
        public Version SortableVersion => Version;
        public Image Icon32 => null;
        public IEnumerable<ILicensingEntity> LicensingEntities => Entities;
        public LicensingStatus Status => StatusRules.Best(Entities, out _);
        public LicensingStatus? StatusInitial => Status;

        public DateTimeOffset? Expiration
        {
            get
            {
                DateTimeOffset? expiration;
                StatusRules.Best(Entities, out expiration);
                return expiration;
            }
        }

        public DateTimeOffset? ExpirationInitial => Expiration;

        /// <summary>
        /// The product's licences, including those inside families.
        /// </summary>
        internal IEnumerable<StoreLicense> MainLicenses =>
            Entities.OfType<StoreLicense>().Concat(Entities.OfType<StoreFamily>().SelectMany(family => family.FamilyLicenses));
    }

    internal sealed class FileLicense : ILicense
    {
        internal FileLicense(string name, string package, Version version, DateTimeOffset? expiration)
        {
            Name = name;
            PackageName = package;
            Version = version;
            Expiration = expiration;
        }

        internal string Name { get; }
        internal Version Version { get; }

        public string DisplayString => Name + " " + Version;
        public string SortableName => Name;
        public Version SortableVersion => Version;
        public string PackageName { get; }
        public LicensingStatus Status => StatusRules.ForLicenseFile(Expiration);
        public DateTimeOffset? Expiration { get; }
        public IEnumerable<IMainLicense> AssociatedMainLicenses { get; internal set; } = new IMainLicense[0];
    }

    internal sealed class StoreLicenseFile : ILicenseFile
    {
        internal StoreLicenseFile(string filename, LicenseFileType licenseFileType, IList<FileLicense> licenses)
        {
            Filename = filename;
            LicenseFileType = licenseFileType;
            FileLicenses = licenses;
        }

        internal IList<FileLicense> FileLicenses { get; }

        public string Filename { get; }
        public LicenseFileType LicenseFileType { get; }
        public bool IsInstalledByUser => true;
        public IEnumerable<ILicense> Licenses => FileLicenses;
    }
}
