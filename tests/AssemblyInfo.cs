using System;
using System.Runtime.CompilerServices;
using NationalInstruments.LicenseManagement.Tests.LicenseManager;
using Xunit;

// The tests share one licence store (LICENSE_STORE) and WinForms state: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace NationalInstruments.LicenseManagement.Tests
{
    internal static class TestAssemblyStart
    {
        /// <summary>
        /// Mono posts every WinForms synchronization-context callback to the thread that first made
        /// one, so the long-lived test UI thread is started before any test opens a window.
        /// </summary>
        [ModuleInitializer]
        internal static void StartUiThread()
        {
            UiThread.Run(() => { });
        }
    }
}
