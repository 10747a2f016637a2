// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace NationalInstruments.LicenseManagement.Engine
{
    /// <summary>
    /// Versions of the running program, read from the entry assembly.
    /// </summary>
    public static class VersionUtils
    {
        private static Version ProgramVersion => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;

        public static string FullVersion => ProgramVersion.ToString();

        public static string DisplayVersion => ProgramVersion.ToString(2);
    }

    public static class SystemInformation
    {
        public static string Username => Environment.UserName;

        public static string ComputerName => Environment.MachineName;
    }

    public static class StringUtils
    {
        /// <summary>
        /// Formats text that is not shown to users, culture-invariant.
        /// </summary>
        public static string FormatInternal(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }

    public static class TypeUtils
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary != null && key != null && dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }
    }

    public static class ProcessUtils
    {
        /// <summary>
        /// Opens the URL with the system's handler; a failure is logged.
        /// </summary>
        public static void LaunchUrl(string url)
        {
            try
            {
                using (Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }))
                {
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("Unable to open [{0}]. Details: {1}", url, ex.Message);
            }
        }
    }

    public interface IProcessUtilsAdapter
    {
        void LaunchUrl(string url);
    }

    /// <summary>
    /// Instance wrapper of ProcessUtils, so callers can replace it.
    /// </summary>
    public class ProcessUtilsAdapter : IProcessUtilsAdapter
    {
        public void LaunchUrl(string url)
        {
            ProcessUtils.LaunchUrl(url);
        }
    }
}
