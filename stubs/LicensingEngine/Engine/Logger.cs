// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using System.Globalization;
using System.Linq;

namespace NationalInstruments.LicenseManagement.Engine
{
    /// <summary>
    /// Appends entries to the store's engine.log. Assertions are logged, never thrown, and a log
    /// that cannot be written is ignored.
    /// </summary>
    public static class Logger
    {
        private const string LogFileName = "engine.log";

        public static void LogException(string format, params object[] args)
        {
            Write("ERROR", format, args);
        }

        public static void AssertTrue(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                Write("ASSERT", format, args);
            }
        }

        public static void AssertNull(object value, string format, params object[] args)
        {
            AssertTrue(value == null, format, args);
        }

        public static void AssertMessage(string format, params object[] args)
        {
            Write("ASSERT", format, args);
        }

        /// <summary>
        /// Checks that the enum has the given number of distinct values, so a caller's table of
        /// values is known to be complete.
        /// </summary>
        public static void AssertAssumedEnumValueCount(Type enumType, int expectedCount)
        {
            int count = Enum.GetValues(enumType).Cast<object>().Distinct().Count();
            AssertTrue(count == expectedCount, "Enum [{0}] has {1} values, {2} assumed", enumType, count, expectedCount);
        }

        public static void LogInfo(string format, params object[] args)
        {
            Write("INFO", format, args);
        }

        private static void Write(string level, string format, object[] args)
        {
            try
            {
                string message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
                LicenseStore.AppendLine(LogFileName, StringUtils.FormatInternal("{0:yyyy-MM-ddTHH:mm:ss.fffzzz} [{1}] {2}", DateTimeOffset.Now, level, message));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Log entry lost: " + ex.Message);
            }
        }
    }
}
