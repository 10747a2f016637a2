using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using NationalInstruments.LicenseManagement.IxridexCompatibility;
using Xunit;

namespace LicenseManagement.Tests.CompatibilityServer
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own store folder and
    /// LICENSE_STORE points at it. These variables are process-wide, which relies on the tests
    /// running one at a time.
    /// </summary>
    public class LicenseServerTests : IDisposable
    {
        private readonly string store = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));

        public LicenseServerTests()
        {
            Directory.CreateDirectory(store);
            // One product with one licence, package studio_core. The status test expects this
            // package to be known and any other package to be Unknown.
            File.WriteAllText(Path.Combine(store, "products.xml"),
                "<Products><Product name=\"Studio\" version=\"1.0\">" +
                "<License name=\"Studio Core\" version=\"1.0\" package=\"studio_core\" evaluationDays=\"30\" />" +
                "</Product></Products>");
            Environment.SetEnvironmentVariable("LICENSE_STORE", store);
        }

        public void Dispose()
        {
            // The port is cleared so it does not carry over to the next test. LICENSE_STORE is
            // overwritten by the next constructor.
            Environment.SetEnvironmentVariable("LICENSE_SERVER_PORT", null);
            Directory.Delete(store, true);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port. The probe is stopped so the server can bind
            // that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public async Task ServesPackageStatusesUntilShutdown()
        {
            int port = FreePort();
            Environment.SetEnvironmentVariable("LICENSE_SERVER_PORT", port.ToString(CultureInfo.InvariantCulture));
            string log = Path.Combine(store, "server.log");
            var server = new LicenseServer(log);
            Assert.True(server.StartServer());

            using (var client = new TcpClient("127.0.0.1", port))
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
            {
                // Each request is one line. The reply is the package name and its status, or OK
                // for shutdown.
                await writer.WriteLineAsync("studio_core");
                Assert.Equal("studio_core NotActivated", await reader.ReadLineAsync());
                await writer.WriteLineAsync("other_package");
                Assert.Equal("other_package Unknown", await reader.ReadLineAsync());
                await writer.WriteLineAsync("shutdown");
                Assert.Equal("OK", await reader.ReadLineAsync());
            }

            // Each wait has a timeout, so a server that never stops fails the test instead of
            // hanging it.
            Assert.True(server.ShutdownRequested.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(server.StopServerAsync().Wait(TimeSpan.FromSeconds(10)));
            Assert.Contains("Stopped", File.ReadAllText(log));
        }

        [Fact]
        public void StartServerFailsWhenThePortIsTaken()
        {
            // This listener holds the port for the whole try, so StartServer cannot bind it and
            // must return false rather than throw.
            var taken = new TcpListener(IPAddress.Loopback, 0);
            taken.Start();
            try
            {
                Environment.SetEnvironmentVariable("LICENSE_SERVER_PORT", ((IPEndPoint)taken.LocalEndpoint).Port.ToString(CultureInfo.InvariantCulture));
                Assert.False(new LicenseServer(string.Empty).StartServer());
            }
            finally
            {
                taken.Stop();
            }
        }
    }
}
