// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NationalInstruments.LicenseManagement.Engine
{
    /// <summary>
    /// The folder holding the store's files: LICENSE_STORE, or a folder under the user's
    /// application data. Read again by Initialize; before that, on every use.
    /// </summary>
    internal static class LicenseStore
    {
        internal const string ProductsFileName = "products.xml";
        internal const string EvaluationsFileName = "evaluations.txt";
        internal const string ServersFileName = "servers.txt";
        internal const string LicensesFolderName = "licenses";
        internal const string LegacyFolderName = "legacy";

        private static readonly object FileLock = new object();
        private static string initializedPath;

        internal static string StorePath => initializedPath ?? ResolvePath();

        internal static void Initialize()
        {
            initializedPath = ResolvePath();
        }

        private static string ResolvePath()
        {
            string path = Environment.GetEnvironmentVariable("LICENSE_STORE");
            if (string.IsNullOrWhiteSpace(path))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IXRIDEX", "LicenseStore");
            }

            return Path.GetFullPath(path);
        }

        /// <summary>
        /// Full path of a file or folder of the store; the store folder is created on demand.
        /// </summary>
        internal static string GetPath(string name)
        {
            string storePath = StorePath;
            Directory.CreateDirectory(storePath);
            return Path.Combine(storePath, name);
        }

        internal static string GetFolder(string name)
        {
            string path = GetPath(name);
            Directory.CreateDirectory(path);
            return path;
        }

        internal static IList<string> ReadLines(string name)
        {
            string path = GetPath(name);
            lock (FileLock)
            {
                return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            }
        }

        internal static void AppendLine(string name, string line)
        {
            string path = GetPath(name);
            lock (FileLock)
            {
                // A file written by hand may lack its last line break.
                bool needsBreak = false;
                if (File.Exists(path) && new FileInfo(path).Length > 0)
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        stream.Seek(-1, SeekOrigin.End);
                        needsBreak = stream.ReadByte() != '\n';
                    }
                }

                File.AppendAllText(path, (needsBreak ? Environment.NewLine : string.Empty) + line + Environment.NewLine);
            }
        }

        internal static void WriteLines(string name, IEnumerable<string> lines)
        {
            string path = GetPath(name);
            lock (FileLock)
            {
                File.WriteAllLines(path, lines);
            }
        }

        /// <summary>
        /// Evaluation start of each package, from lines "package=start".
        /// </summary>
        internal static IDictionary<string, DateTimeOffset> ReadEvaluationStarts()
        {
            var starts = new Dictionary<string, DateTimeOffset>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in ReadLines(EvaluationsFileName))
            {
                int separator = line.LastIndexOf('=');
                DateTimeOffset start;
                if (separator > 0 && DateTimeOffset.TryParse(line.Substring(separator + 1).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                {
                    string package = line.Substring(0, separator).Trim();
                    if (!starts.ContainsKey(package))
                    {
                        starts[package] = start;
                    }
                }
                else if (line.Trim().Length > 0)
                {
                    Logger.LogException("Ignoring the malformed evaluation record [{0}]", line);
                }
            }

            return starts;
        }

        internal static void StartEvaluation(string package)
        {
            if (!ReadEvaluationStarts().ContainsKey(package))
            {
                AppendLine(EvaluationsFileName, package + "=" + DateTimeOffset.Now.ToString("o", CultureInfo.InvariantCulture));
                Logger.LogInfo("Evaluation of package [{0}] started", package);
            }
        }

        internal static IList<string> ReadServerNames()
        {
            return ReadLines(ServersFileName)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }
    }
}
