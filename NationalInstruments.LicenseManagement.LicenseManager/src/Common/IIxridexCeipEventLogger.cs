/*
 * Disposable contract that starts and stops usage logging and records My Account link clicks.
 */
using System;

namespace NationalInstruments.LicenseManagement.LicenseManager.Common
{
    internal interface IIxridexCeipEventLogger : IDisposable
    {
        void CeipStart();
        void CeipStop();
        void LogMyAccountLinkClickedEvent(string source);
    }
}
