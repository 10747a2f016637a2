// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System;
using Newtonsoft.Json;
using NationalInstruments.LicenseManagement.Engine;

namespace NationalInstruments.LicenseManagement.Ceip
{
    public enum MyAccountEventProperty
    {
        Source,
    }

    public interface ICeipLogger : IDisposable
    {
        void StartLogging();
        void StopLogging();
        void LogMessage(string eventName, string key, string value);
    }

    /// <summary>
    /// The usage-data service: a stand-in that appends each event as a line to the store's
    /// ceip.log and sends nothing. Keys are written as given.
    /// </summary>
    public sealed class CeipLogger : ICeipLogger
    {
        private const string UsageDataFileName = "ceip.log";
        private readonly string clientId;
        private bool disposed;

        public CeipLogger(string clientId)
        {
            this.clientId = clientId;
        }

        public void StartLogging()
        {
            LogMessage("SESSION_START", string.Empty, string.Empty);
        }

        public void StopLogging()
        {
            LogMessage("SESSION_STOP", string.Empty, string.Empty);
        }

        public void LogMessage(string eventName, string key, string value)
        {
            if (disposed)
            {
                return;
            }

            try
            {
                LicenseStore.AppendLine(UsageDataFileName, string.Join("\t", DateTimeOffset.Now.ToString("o"), clientId, eventName, key, value));
            }
            catch (Exception ex)
            {
                Logger.LogException("Unable to record the usage event [{0}]. Details: {1}", eventName, ex.Message);
            }
        }

        public void Dispose()
        {
            disposed = true;
        }
    }

    public interface IUsageDataSerializer
    {
        bool TrySerializeUsageDataEventValue(object value, out string json);
    }

    public class UsageDataSerializer : IUsageDataSerializer
    {
        /// <summary>
        /// Serializes the event value to JSON; on failure json is null.
        /// </summary>
        public bool TrySerializeUsageDataEventValue(object value, out string json)
        {
            try
            {
                json = JsonConvert.SerializeObject(value);
                return true;
            }
            catch (JsonException ex)
            {
                Logger.LogException("Unable to serialize a usage event. Details: {0}", ex.Message);
                json = null;
                return false;
            }
        }
    }
}
