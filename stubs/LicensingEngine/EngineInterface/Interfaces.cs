// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using System.Drawing;
using NationalInstruments.LicenseManagement.Engine;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace NationalInstruments.LicenseManagement.EngineInterface
{
    /// <summary>
    /// An installed product with its licences and families.
    /// </summary>
    public interface IProduct
    {
        string DisplayString { get; }
        string SortableName { get; }
        Version SortableVersion { get; }
        Image Icon32 { get; }
        IEnumerable<ILicensingEntity> LicensingEntities { get; }
        LicensingStatus Status { get; }
        /// <summary>Quick status shown while Status is computed; null when unknown.</summary>
        LicensingStatus? StatusInitial { get; }
        DateTimeOffset? Expiration { get; }
        DateTimeOffset? ExpirationInitial { get; }
    }

    /// <summary>
    /// A licence or a family of licences of a product.
    /// </summary>
    public interface ILicensingEntity
    {
        string DisplayString { get; }
        string SortableName { get; }
        Version SortableVersion { get; }
        LicenseCategory Category { get; }
        LicensingStatus Status { get; }
        LicensingStatus? StatusInitial { get; }
        DateTimeOffset? Expiration { get; }
        DateTimeOffset? ExpirationInitial { get; }
    }

    public interface IMainLicense : ILicensingEntity
    {
        LicensingStatus StatusLicenseOnly { get; }
    }

    public interface IFamily : ILicensingEntity
    {
        LicensingStatus StatusFamilyOnly { get; }
        IEnumerable<IMainLicense> Licenses { get; }
    }

    /// <summary>
    /// A licence or family that the activation server can activate.
    /// </summary>
    public interface IActivatable
    {
        DateTimeOffset? ExpirationDisplayDate { get; }
        string SerialNumber { get; }
        bool CanExtendEvaluation { get; }
        bool IsActivatable { get; }
        bool IsActivated { get; }
        bool IsDeactivatable { get; }
        IEnumerable<string> DeactivatableLicensesDisplayName { get; }
        void Activate();
        void Deactivate();
    }

    /// <summary>
    /// A licence granted by a licence file or a licence server.
    /// </summary>
    public interface ILicense
    {
        string DisplayString { get; }
        string SortableName { get; }
        Version SortableVersion { get; }
        string PackageName { get; }
        LicensingStatus Status { get; }
        DateTimeOffset? Expiration { get; }
        /// <summary>The installed products' licences this licence applies to.</summary>
        IEnumerable<IMainLicense> AssociatedMainLicenses { get; }
    }

    public interface ILicenseFile
    {
        string Filename { get; }
        LicenseFileType LicenseFileType { get; }
        bool IsInstalledByUser { get; }
        IEnumerable<ILicense> Licenses { get; }
    }

    public interface INetworkLicense : ILicense
    {
        string Product { get; }
        Model LicenseModel { get; }
        int SeatCount { get; }
        IEnumerable<IInUseClient> InUseClients { get; }
    }

    public interface IInUseClient
    {
        string User { get; }
        string Computer { get; }
        bool IsDisconnected { get; }
    }

    public interface IAdminInfo
    {
        string Name { get; }
        string Phone { get; }
        string Email { get; }
        string Url { get; }
    }

    public interface IGroup
    {
        string GroupId { get; }
        string GroupName { get; }
        string Description { get; }
        GroupType GroupType { get; }
        GroupMembershipStatus MembershipStatus { get; }
    }

    /// <summary>
    /// A user or computer field a licence server asks its clients for.
    /// </summary>
    public interface ICustomField
    {
        string Id { get; }
        string Name { get; }
        string Value { get; }
    }

    /// <summary>
    /// A network licence server. Values named Cached are known without contacting the server.
    /// </summary>
    public interface IServer
    {
        string DisplayName { get; }
        string ServiceId { get; }
        string CachedServiceId { get; }
        IAdminInfo AdminInfo { get; }
        IAdminInfo CachedAdminInfo { get; }
        IEnumerable<IGroup> Groups { get; }
        IEnumerable<INetworkLicense> Licenses { get; }
        IEnumerable<string> BlockedPackages { get; }
        IEnumerable<ICustomField> UserInfo { get; }
        IEnumerable<ICustomField> ComputerInfo { get; }
        void BlockPackage(string packageName);
        void UnblockPackage(string packageName);
        bool SendRequestToServer(IEnumerable<string> groupIds, IEnumerable<ICustomField> clientInfo, GroupType groupType);
    }
}
