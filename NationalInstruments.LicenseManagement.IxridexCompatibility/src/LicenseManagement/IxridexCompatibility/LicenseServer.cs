using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;

namespace NationalInstruments.LicenseManagement.IxridexCompatibility
{
    /// <summary>
    /// Serves the licensing engine's local store to older clients on the loopback address.
    /// Each request line names a package; the reply line is "package status [expiration]",
    /// or "package Unknown" for a package the store does not hold. A "shutdown" line asks the
    /// server to stop.
    /// </summary>
    public sealed class LicenseServer
    {
        private const string PortVariable = "LICENSE_SERVER_PORT";
        private const int DefaultPort = 27750;
        private const string ShutdownRequest = "shutdown";

        private readonly string logFilePath;
        private readonly TaskCompletionSource<bool> shutdownRequested = new TaskCompletionSource<bool>();
        private readonly List<TcpClient> connections = new List<TcpClient>();
        private TcpListener listener;
        private Task acceptLoop;

        /// <summary>
        /// Creates the server. Its log lines go to the given file, or to the engine's log when the
        /// path is empty.
        /// </summary>
        public LicenseServer(string logFilePath)
        {
            this.logFilePath = logFilePath;
        }

        /// <summary>
        /// Completes when a client sends the shutdown request.
        /// </summary>
        public Task ShutdownRequested => shutdownRequested.Task;

        /// <summary>
        /// Listens on the loopback address at the port named by LICENSE_SERVER_PORT (or the
        /// default one). Returns false when the port cannot be bound.
        /// </summary>
        public bool StartServer()
        {
            string portSetting = Environment.GetEnvironmentVariable(PortVariable);
            int port = string.IsNullOrEmpty(portSetting) ? DefaultPort : int.Parse(portSetting, CultureInfo.InvariantCulture);
            try
            {
                LicensingEngine.Initialize(CultureInfo.CurrentUICulture, true);
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
            }
            catch (SocketException ex)
            {
                Log("Could not listen on port {0}: {1}", port, ex.Message);
                return false;
            }
            Log("Listening on {0}", listener.LocalEndpoint);
            acceptLoop = AcceptClientsAsync();
            return true;
        }

        /// <summary>
        /// Closes the listener and the open connections.
        /// </summary>
        public async Task StopServerAsync()
        {
            listener.Stop();
            lock (connections)
            {
                connections.ForEach(connection => connection.Close());
            }
            await acceptLoop;
            Log("Stopped");
        }

        private async Task AcceptClientsAsync()
        {
            var clientTasks = new List<Task>();
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException)
                {
                    break;
                }
                lock (connections)
                {
                    connections.Add(client);
                }
                clientTasks.Add(ServeClientAsync(client));
            }
            await Task.WhenAll(clientTasks);
        }

        private async Task ServeClientAsync(TcpClient client)
        {
            try
            {
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
                {
                    string request;
                    while ((request = await reader.ReadLineAsync()) != null)
                    {
                        request = request.Trim();
                        if (request.Equals(ShutdownRequest, StringComparison.OrdinalIgnoreCase))
                        {
                            Log("Shutdown requested");
                            await writer.WriteLineAsync("OK");
                            shutdownRequested.TrySetResult(true);
                        }
                        else if (request.Length > 0)
                        {
                            await writer.WriteLineAsync(GetPackageStatus(request));
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                // The connection was closed by the client or by StopServerAsync.
            }
            finally
            {
                lock (connections)
                {
                    connections.Remove(client);
                }
                client.Close();
            }
        }

        private static string GetPackageStatus(string packageName)
        {
            var licenseInfo = LicensingEngine.GetLicenseInfosFromAllActivatableLicenses()
                .FirstOrDefault(info => string.Equals(info.PackageName, packageName, StringComparison.OrdinalIgnoreCase));
            if (licenseInfo == null)
            {
                return packageName + " Unknown";
            }
            return licenseInfo.Expiration.HasValue
                ? string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:yyyy-MM-dd}", packageName, licenseInfo.LicensingStatus, licenseInfo.Expiration.Value)
                : string.Format(CultureInfo.InvariantCulture, "{0} {1}", packageName, licenseInfo.LicensingStatus);
        }

        private void Log(string format, params object[] args)
        {
            if (string.IsNullOrEmpty(logFilePath))
            {
                Logger.LogInfo(format, args);
                return;
            }
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ss.fffzzz} ", DateTimeOffset.Now)
                + string.Format(CultureInfo.InvariantCulture, format, args);
            lock (shutdownRequested)
            {
                File.AppendAllText(logFilePath, line + Environment.NewLine);
            }
        }
    }
}
