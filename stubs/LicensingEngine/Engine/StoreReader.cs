// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace NationalInstruments.LicenseManagement.Engine
{
    /// <summary>
    /// Reads products.xml and the licence files of the store (formats in the README).
    /// </summary>
    internal static class StoreReader
    {
        internal const string LicenseFileHeader = "IXRIDEX LICENSE FILE";
        internal static readonly string[] LicenseFileExtensions = { ".lic", ".lc" };
        private static readonly LicenseFileType[] StoredFileTypes =
        {
            LicenseFileType.DisconnectedLicense, LicenseFileType.HomeLicense, LicenseFileType.DongleLicense, LicenseFileType.TrialLicense, LicenseFileType.OtherLicense,
        };

        /// <summary>
        /// The installed products; an unreadable products.xml is logged and gives none.
        /// </summary>
        internal static IList<StoreProduct> ReadProducts()
        {
            string path = LicenseStore.GetPath(LicenseStore.ProductsFileName);
            if (!File.Exists(path))
            {
                return new List<StoreProduct>();
            }

            try
            {
                IDictionary<string, DateTimeOffset> starts = LicenseStore.ReadEvaluationStarts();
                return XDocument.Load(path).Root.Elements("Product")
                    .Select(product => new StoreProduct(
                        Required(product, "name"),
                        ReadVersion(product),
                        product.Elements().Select(element => ReadEntity(element, starts)).ToList()))
                    .ToList();
            }
            catch (Exception ex)
            {
                Logger.LogException("Unable to read the product definitions [{0}]. Details: {1}", path, ex.Message);
                return new List<StoreProduct>();
            }
        }

        private static ActivatableEntity ReadEntity(XElement element, IDictionary<string, DateTimeOffset> starts)
        {
            string package = Required(element, "package");
            int evaluationDays = (int?)element.Attribute("evaluationDays") ?? 0;
            string serialNumber = (string)element.Attribute("serialNumber");
            LicenseCategory category = ReadCategory(element, LicenseCategory.Application);
            switch (element.Name.LocalName)
            {
                case "License":
                    return new StoreLicense(Required(element, "name"), ReadVersion(element), category, package, evaluationDays, serialNumber, StartOf(package, starts));
                case "Family":
                    var licenses = element.Elements("License")
                        .Select(license =>
                        {
                            // A family's licence shares the family's package unless it names its own.
                            bool ownPackage = license.Attribute("package") != null;
                            string licensePackage = ownPackage ? Required(license, "package") : package;
                            return new StoreLicense(
                                Required(license, "name"),
                                ReadVersion(license),
                                ReadCategory(license, category),
                                licensePackage,
                                ownPackage ? (int?)license.Attribute("evaluationDays") ?? 0 : evaluationDays,
                                ownPackage ? (string)license.Attribute("serialNumber") : serialNumber,
                                StartOf(licensePackage, starts));
                        })
                        .ToList();
                    return new StoreFamily(Required(element, "name"), ReadVersion(element), category, package, evaluationDays, serialNumber, StartOf(package, starts), licenses);
                default:
                    throw new FormatException("Unexpected element <" + element.Name + ">");
            }
        }

        private static DateTimeOffset? StartOf(string package, IDictionary<string, DateTimeOffset> starts)
        {
            DateTimeOffset start;
            return starts.TryGetValue(package, out start) ? start : (DateTimeOffset?)null;
        }

        private static string Required(XElement element, string attribute)
        {
            string value = ((string)element.Attribute(attribute))?.Trim();
            if (string.IsNullOrEmpty(value))
            {
                throw new FormatException("<" + element.Name + "> lacks the attribute " + attribute);
            }

            return value;
        }

        private static Version ReadVersion(XElement element)
        {
            return new Version(Required(element, "version"));
        }

        private static LicenseCategory ReadCategory(XElement element, LicenseCategory defaultCategory)
        {
            string text = (string)element.Attribute("category");
            return text == null ? defaultCategory : (LicenseCategory)Enum.Parse(typeof(LicenseCategory), text, false);
        }

        /// <summary>
        /// The licence files installed in the store; invalid files are logged and left out.
        /// Licences are associated with the products' licences of the same package.
        /// </summary>
        internal static IList<StoreLicenseFile> ReadLicenseFiles(IList<StoreProduct> products)
        {
            var mainLicenses = products.SelectMany(product => product.MainLicenses).ToList();
            var files = new List<StoreLicenseFile>();
            foreach (string path in Directory.GetFiles(LicenseStore.GetFolder(LicenseStore.LicensesFolderName)).Where(HasLicenseFileExtension))
            {
                StoreLicenseFile file = ParseLicenseFile(path);
                if (file == null)
                {
                    Logger.LogException("Ignoring the invalid licence file [{0}]", path);
                    continue;
                }

                foreach (FileLicense license in file.FileLicenses)
                {
                    license.AssociatedMainLicenses = mainLicenses
                        .Where(main => string.Equals(main.Package, license.PackageName, StringComparison.OrdinalIgnoreCase))
                        .ToList();
                }

                files.Add(file);
            }

            return files;
        }

        internal static bool HasLicenseFileExtension(string path)
        {
            return LicenseFileExtensions.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parses a licence file; null when it is missing, unreadable or not in the format.
        /// </summary>
        internal static StoreLicenseFile ParseLicenseFile(string path)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();
            }
            catch (Exception ex)
            {
                Logger.LogException("Unable to read the licence file [{0}]. Details: {1}", path, ex.Message);
                return null;
            }

            if (lines.Length == 0 || lines[0] != LicenseFileHeader)
            {
                return null;
            }

            LicenseFileType? type = null;
            var licenses = new List<FileLicense>();
            foreach (string line in lines.Skip(1).Where(line => !line.StartsWith("#", StringComparison.Ordinal)))
            {
                int separator = line.IndexOf('=');
                string key = separator > 0 ? line.Substring(0, separator).Trim() : null;
                string value = separator > 0 ? line.Substring(separator + 1).Trim() : null;
                if (key == "type" && !type.HasValue)
                {
                    LicenseFileType parsed;
                    if (!Enum.TryParse(value, false, out parsed) || !StoredFileTypes.Contains(parsed) || value != parsed.ToString())
                    {
                        return null;
                    }

                    type = parsed;
                }
                else if (key == "license")
                {
                    FileLicense license = ParseFileLicense(value);
                    if (license == null)
                    {
                        return null;
                    }

                    licenses.Add(license);
                }
                else
                {
                    return null;
                }
            }

            return licenses.Count == 0 ? null : new StoreLicenseFile(Path.GetFileName(path), type ?? LicenseFileType.OtherLicense, licenses);
        }

        /// <summary>
        /// Parses "name|package|version[|expiry yyyy-MM-dd]"; the licence expires at the start of
        /// its expiry day, local time.
        /// </summary>
        private static FileLicense ParseFileLicense(string value)
        {
            string[] fields = value.Split('|').Select(field => field.Trim()).ToArray();
            Version version;
            if ((fields.Length != 3 && fields.Length != 4) || fields[0].Length == 0 || fields[1].Length == 0 || !Version.TryParse(fields[2], out version))
            {
                return null;
            }

            DateTimeOffset? expiry = null;
            if (fields.Length == 4)
            {
                DateTime date;
                if (!DateTime.TryParseExact(fields[3], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return null;
                }

                expiry = new DateTimeOffset(date);
            }

            return new FileLicense(fields[0], fields[1], version, expiry);
        }
    }
}
