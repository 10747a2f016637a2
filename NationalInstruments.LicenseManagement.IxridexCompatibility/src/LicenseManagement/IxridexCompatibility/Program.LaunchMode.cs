using System.Threading.Tasks;

namespace NationalInstruments.LicenseManagement.IxridexCompatibility;

/// <summary>
/// Represents the main startup and instantiation for the IXRIDEX Compatibility Server
/// </summary>
public static class Program
{
    /// <summary>
    /// The main entry point and startup routine for the License Service
    /// </summary>
    /// <param name="args">
    /// Represents the set of arguments for the IXRIDEX compatibility service
    /// Sending in no arguments, or an empty collection of arguments, passes an empty launch mode to the server
    /// </param>
    public static async Task Main(string[] args)
    {
        var launchMode = string.Empty;

        // Only the first argument is used; any others are ignored.
        if (args != null && args.Length > 0)
        {
            launchMode = args[0];
        }

        var server = new LicenseServer(launchMode);
        // If the server fails to start, Main returns at once and no stop is attempted.
        if (server.StartServer())
        {
            // Stopping waits for the shutdown request, so the process stays alive while the server
            // runs.
            await server.ShutdownRequested;
            await server.StopServerAsync();
        }
    }
}
