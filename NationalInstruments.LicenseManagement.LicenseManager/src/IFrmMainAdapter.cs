using System;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.LicenseManager.View;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Disposing the adapter disposes the form it wraps.
    /// </summary>
    internal interface IFrmMainAdapter : IDisposable
    {
        /// <summary>
        /// Adapter of NationalInstruments.LicenseManagement.LicenseManager.View.FrmMain. Used to create an instance
        /// of FrmMain.
        /// </summary>
        FrmMain InnerFrmMain { get; }
    }
}
