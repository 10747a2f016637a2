/*
 * Starts a license server with an optional log path from the first argument, waits until the
 * server signals a shutdown request, then stops it; if starting fails, the program exits without
 * waiting.
 */
using System;
using System.Threading.Tasks;

namespace NationalInstruments.LicenseManagement.IxridexCompatibility
{
    /// <summary>
    /// Application entry point
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Asynchronous main method.
        /// </summary>
        /// <param name="args">Command line arguments</param>
        public static async Task Main(string[] args)
        {
            string logFilePath = string.Empty;

            // A null or empty args array makes this test false, so the log path stays empty.
            if (args?.Length > 0)
            {
                logFilePath = args[0];
            }
            
            LicenseServer server = new LicenseServer(logFilePath);

            if (server.StartServer())
            {
                await server.ShutdownRequested;

                await server.StopServerAsync();
            }
        }
    }
}
