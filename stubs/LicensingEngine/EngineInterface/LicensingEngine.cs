// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.LicensingServerInteraction;

namespace NationalInstruments.LicenseManagement.EngineInterface
{
    /// <summary>
    /// The licensing engine over the local licence store (see the README for its files). Nothing
    /// is cached: every call reads the store again.
    /// </summary>
    public static class LicensingEngine
    {
        /// <summary>
        /// Reads LICENSE_STORE again; with startServices the store folder is created and its
        /// product definitions checked at once.
        /// </summary>
        public static void Initialize(CultureInfo locale, bool startServices)
        {
            LicenseStore.Initialize();
            Logger.LogInfo("Licensing engine initialized on store [{0}], locale [{1}]", LicenseStore.StorePath, locale);
            if (startServices)
            {
                LicenseStore.GetFolder(LicenseStore.LicensesFolderName);
                StoreReader.ReadProducts();
            }
        }

        public static IEnumerable<IProduct> Products => StoreReader.ReadProducts();

        public static IEnumerable<ILicenseFile> SupplementalLicenseFiles => StoreReader.ReadLicenseFiles(StoreReader.ReadProducts());

        public static IEnumerable<IServer> NetworkServers => LicenseStore.ReadServerNames().Select(name => new NetworkServer(name)).ToList();

        public static void AddNetworkServer(string name)
        {
            name = name?.Trim();
            if (!string.IsNullOrEmpty(name) && !LicenseStore.ReadServerNames().Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                LicenseStore.AppendLine(LicenseStore.ServersFileName, name);
            }
        }

        public static void RemoveNetworkServer(string name)
        {
            LicenseStore.WriteLines(LicenseStore.ServersFileName, LicenseStore.ReadServerNames().Where(server => !string.Equals(server, name?.Trim(), StringComparison.OrdinalIgnoreCase)).ToList());
        }

        /// <summary>
        /// A licence file is valid when it has a licence file extension and its content is in the
        /// store's licence file format.
        /// </summary>
        public static bool IsLicenseFileValid(string path)
        {
            return StoreReader.HasLicenseFileExtension(path) && StoreReader.ParseLicenseFile(path) != null;
        }

        public static bool LicenseFileExists(string fileName)
        {
            return FindInstalledLicenseFile(fileName) != null;
        }

        /// <summary>
        /// Copies a valid licence file into the store, replacing one of the same name.
        /// </summary>
        public static void InstallLicenseFile(string path)
        {
            if (!IsLicenseFileValid(path))
            {
                Logger.LogException("Not installing the invalid licence file [{0}]", path);
                return;
            }

            string existing = FindInstalledLicenseFile(Path.GetFileName(path));
            if (existing != null && string.Equals(Path.GetFullPath(existing), Path.GetFullPath(path), StringComparison.Ordinal))
            {
                return;
            }

            if (existing != null)
            {
                File.Delete(existing);
            }

            File.Copy(path, Path.Combine(LicenseStore.GetFolder(LicenseStore.LicensesFolderName), Path.GetFileName(path)), true);
            Logger.LogInfo("Installed the licence file [{0}]", path);
        }

        public static void UninstallLicenseFile(string fileName)
        {
            string installed = FindInstalledLicenseFile(fileName);
            if (installed != null)
            {
                File.Delete(installed);
                Logger.LogInfo("Uninstalled the licence file [{0}]", fileName);
            }
        }

        /// <summary>
        /// Path of the installed licence file with this file name (ignoring case), or null.
        /// </summary>
        private static string FindInstalledLicenseFile(string fileName)
        {
            return Directory.GetFiles(LicenseStore.GetFolder(LicenseStore.LicensesFolderName))
                .FirstOrDefault(path => string.Equals(Path.GetFileName(path), Path.GetFileName(fileName), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Moves an older store layout (the store's legacy folder) into the current one: valid
        /// licence files not yet installed, and the server list.
        /// </summary>
        public static void MigrateLegacyInformation()
        {
            string legacyFolder = LicenseStore.GetPath(LicenseStore.LegacyFolderName);
            if (!Directory.Exists(legacyFolder))
            {
                return;
            }

            foreach (string path in Directory.GetFiles(legacyFolder).Where(IsLicenseFileValid))
            {
                if (!LicenseFileExists(Path.GetFileName(path)))
                {
                    File.Move(path, Path.Combine(LicenseStore.GetFolder(LicenseStore.LicensesFolderName), Path.GetFileName(path)));
                    Logger.LogInfo("Migrated the licence file [{0}]", path);
                }
            }

            string legacyServers = Path.Combine(legacyFolder, LicenseStore.ServersFileName);
            if (File.Exists(legacyServers))
            {
                foreach (string name in File.ReadAllLines(legacyServers).Where(line => !line.TrimStart().StartsWith("#", StringComparison.Ordinal)))
                {
                    AddNetworkServer(name);
                }

                File.Delete(legacyServers);
            }

            if (!Directory.EnumerateFileSystemEntries(legacyFolder).Any())
            {
                Directory.Delete(legacyFolder);
            }
        }

        /// <summary>
        /// The activatable licences and families of the store that any of the requests asks for;
        /// without includeActivatedLicenses, activated ones are left out.
        /// </summary>
        public static IEnumerable<LicenseInfo> GetLicenseInfosFromCheckoutRequests(IEnumerable<CheckoutRequest> checkoutRequests, CheckoutResults checkoutResults, bool includeActivatedLicenses)
        {
            var requests = checkoutRequests.ToList();
            return GetLicenseInfosFromAllActivatableLicenses()
                .Where(info => info.ComponentList.Any(component => requests.Any(request => request.IsMetBy(component.Item1, new ClientInteraction.Version(component.Item2)))))
                .Where(info => includeActivatedLicenses || info.LicensingStatus != LicensingStatus.Activated)
                .ToList();
        }

        /// <summary>
        /// One entry per activatable licence or family of the installed products, with its package
        /// name, computed status and expiration.
        /// </summary>
        public static IEnumerable<LicenseInfo> GetLicenseInfosFromAllActivatableLicenses()
        {
            return StoreReader.ReadProducts().SelectMany(product => product.Entities).Select(entity => entity.ToLicenseInfo()).ToList();
        }

        public static bool AggregateNeedsAttention(IEnumerable<LicenseInfo> licenseInfos)
        {
            return licenseInfos.Any(info => info.NeedsAttention);
        }

        /// <summary>
        /// Whether a network connection is up; no address is contacted.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            try
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
            catch (NetworkInformationException ex)
            {
                Logger.LogException("Unable to read the network state. Details: {0}", ex.Message);
                return false;
            }
        }
    }
}
