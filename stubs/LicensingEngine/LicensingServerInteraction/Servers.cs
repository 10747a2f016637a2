// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;

namespace NationalInstruments.LicenseManagement.LicensingServerInteraction
{
    /// <summary>
    /// The activation server: a stand-in that refuses every request and contacts nothing.
    /// </summary>
    public static class ActivationServer
    {
        public static PackageActivationResultStatus Activate(PackageActivationRequest request)
        {
            Logger.LogException("Activation of package [{0}] {1} refused by the activation server (code {2})", request.PackageName, request.PackageVersion, ErrorCodes.ActivationRefused);
            return PackageActivationResultStatus.Refused;
        }
    }

    /// <summary>
    /// A network licence server from the store's list: a stand-in that is never reachable, so it
    /// has no licences, groups or administrator information, and refuses every request.
    /// </summary>
    internal sealed class NetworkServer : IServer
    {
        private static readonly IAdminInfo NoAdminInfo = new EmptyAdminInfo();

        internal NetworkServer(string name)
        {
            DisplayName = name;
        }

        public string DisplayName { get; }
        public string ServiceId => null;
        public string CachedServiceId => null;
        public IAdminInfo AdminInfo => null;
        public IAdminInfo CachedAdminInfo => NoAdminInfo;
        public IEnumerable<IGroup> Groups => new IGroup[0];
        public IEnumerable<INetworkLicense> Licenses => new INetworkLicense[0];
        public IEnumerable<string> BlockedPackages => new string[0];
        public IEnumerable<ICustomField> UserInfo => new ICustomField[0];
        public IEnumerable<ICustomField> ComputerInfo => new ICustomField[0];

        public void BlockPackage(string packageName)
        {
            throw Unreachable("block package " + packageName);
        }

        public void UnblockPackage(string packageName)
        {
            throw Unreachable("unblock package " + packageName);
        }

        public bool SendRequestToServer(IEnumerable<string> groupIds, IEnumerable<ICustomField> clientInfo, GroupType groupType)
        {
            Unreachable("send a " + groupType + " request");
            return false;
        }

        private InvalidOperationException Unreachable(string action)
        {
            string message = StringUtils.FormatInternal("Could not {0}: the licence server [{1}] is not reachable (code {2})", action, DisplayName, ErrorCodes.ServerUnreachable);
            Logger.LogException(message);
            return new InvalidOperationException(message);
        }

        private sealed class EmptyAdminInfo : IAdminInfo
        {
            public string Name => string.Empty;
            public string Phone => string.Empty;
            public string Email => string.Empty;
            public string Url => string.Empty;
        }
    }
}
