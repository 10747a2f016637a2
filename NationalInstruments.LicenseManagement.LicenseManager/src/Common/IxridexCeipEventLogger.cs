/*
 * Sends My Account link click events to a usage logger created for a fixed client ID, formatting
 * each event through a replaceable formatter. CeipStart and CeipStop forward to the logger.
 * Setting CeipLogger disposes the previous instance before taking the new one, and Dispose
 * releases the current one.
 */
using System;
using NationalInstruments.LicenseManagement.Ceip;

namespace NationalInstruments.LicenseManagement.LicenseManager.Common
{
    internal class IxridexCeipEventLogger : IIxridexCeipEventLogger
    {
        private const string IxridexClientId = "IXRIDEX";

        private ICeipLogger _ceipLogger = new CeipLogger(IxridexClientId);

        internal ICeipLogger CeipLogger
        {
            get => _ceipLogger;
            set
            {
                // Because the old logger is disposed here, whoever replaces it must not keep using
                // the previous instance.
                _ceipLogger?.Dispose();
                _ceipLogger = value;
            }
        }

        internal IIxridexCeipEventFormatter IxridexCeipEventFormatter { get; set; } = new IxridexCeipEventFormatter();

        public void CeipStart()
        {
            CeipLogger.StartLogging();
        }

        public void CeipStop()
        {
            CeipLogger.StopLogging();
        }

        public void LogMyAccountLinkClickedEvent(string source)
        {
            var eventValue = IxridexCeipEventFormatter.FormatMyAccountLinkClickedEvent(source);
            CeipLogger.LogMessage("IXRIDEX_MY_ACCOUNT_LINK", "]PV\\TcPJM^\\XcSS]R", eventValue);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ceipLogger?.Dispose();
            }
        }
    }
}
