using System;
using System.Globalization;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace LicensingClient
{
    /// <summary>
    /// Example: opens the UI library's dialogs as a licensing client does.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "blocked-guest")
            {
                // Returns when the user closes the message box.
                new UserInteractionHandler().ShowBlockedGuestDialog(CultureInfo.CurrentUICulture);
                return 0;
            }

            if (args.Length < 2)
            {
                Console.WriteLine("Usage: LicensingClient.exe <package> <version> [<product name>] | LicensingClient.exe blocked-guest");
                return 2;
            }

            Client client = Client.CreateClient(CultureInfo.CurrentUICulture);
            var request = new CheckoutRequest(args[0], new Version(args[1]), RequestType.Core);
            var customWizardInfo = new CustomWizardInfo(WizardMode.License, args.Length > 2 ? args[2] : args[0], new Version(args[1]), DemoStartMode.Allowed);

            WizardResponse response = new UserInteractionHandler().Activate(CultureInfo.CurrentUICulture, SourceOfActivation.Manual, new[] { request }, customWizardInfo, client);
            Console.WriteLine("{0} {1}", response, client.CheckoutResults.GetStatus(request));
            return 0;
        }
    }
}
