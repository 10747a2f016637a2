using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.LicenseManager.View;
using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.UI.Common;
using System.Configuration;
using System.IO;

namespace NationalInstruments.LicenseManagement.LicenseManager
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
       Justification = "Bootstrapper shares commonality with the Measurement Studio Lab UI.")]
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] cmdArgs)
        {
            // The current UI culture is the default. Only a "/locale <name>" pair overrides it.
            CultureInfo applicationLocale = CultureInfo.CurrentUICulture;
            try
            {
                for (int i = 0; i < cmdArgs.Length; i++)
                {
                    // A trailing /locale with no value is ignored. The loop stops at the first
                    // /locale, so a /upgrade that comes after it is never seen.
                    if (cmdArgs[i].Equals("/locale", StringComparison.OrdinalIgnoreCase) && i < cmdArgs.Length - 1)
                    {
                        // An unknown culture name throws here. The catch below logs it, and
                        // startup continues with the default culture.
                        applicationLocale = new CultureInfo(cmdArgs[i + 1]);
                        break;
                    }
                    else if (cmdArgs[i].Equals("/upgrade", StringComparison.OrdinalIgnoreCase))
                    {
                        // Upgrade mode migrates the legacy data and exits without showing any UI.
                        // A normal start passes true instead of false.
                        LicensingEngine.Initialize(applicationLocale, false);
                        LicensingEngine.MigrateLegacyInformation();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while parsing arguments is only logged, and the normal launch still
                // runs.
                Logger.LogException("An exception was thrown while trying to read command-line arguments. Details: {0}", ex);
            }

            try
            {
                // The locale is set before the splash screen and the engine start, so that both
                // use the chosen culture.
                SetUILocale(applicationLocale);
                FrmSplashScreen.ShowSplashScreen();
                SetupApplicationExceptionHandling();

                LicensingEngine.Initialize(applicationLocale, true);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                using (IxridexCeipEventLogger ceipEventLogger = new IxridexCeipEventLogger())
                {
                    ceipEventLogger.CeipStart();
                    RunApplication(new ApplicationAdapter(), new FrmSplashScreenAdapter(), new FrmMainAdapterFactory(), new FileAdapter(), new MessageBoxAdapter());
                    ceipEventLogger.CeipStop();
                }
            }
            catch (Exception ex)
            {
                // Any startup failure is logged, and Main then returns, which ends the process.
                Logger.LogException("An exception was thrown while trying to launch License Manager Utility. Details: {0}", ex);
            }
        }

        internal static void RunApplication(IApplicationAdapter applicationAdapter, IFrmSplashScreenAdapter frmSplashScreenAdapter,
            IFrmMainAdapterFactory frmMainAdapterFactory, IFileAdapter fileAdapter, IMessageBoxAdapter messageBoxAdapter)
        {
            // This is assigned by the exception filter and only holds a value inside that catch.
            ConfigurationErrorsException userConfigException;
            // Only a ConfigurationErrorsException whose inner exception names a file called
            // user.config is handled here. Anything else propagates to the catch in Main.
            try
            {
                using (IFrmMainAdapter frmMain = frmMainAdapterFactory.Create())
                {
                    // The splash screen stays visible until the main form has been created.
                    frmSplashScreenAdapter.HideSplashScreen();
                    applicationAdapter.Run(frmMain);
                }
            }
            catch (ConfigurationErrorsException ex) when ((userConfigException = ex.InnerException as ConfigurationErrorsException) != null
                && Path.GetFileName(userConfigException.Filename) == "user.config")
            {
                // Note: The code below is relevant in the scenario the user.config file is corrupted on first run of the utility.
                // After the control goes out of the catch block, C#'s using semantic will dispose any IDispoable objects (e.g.: frmMain) created in the try block.
                // After all that, we will display an error message explaining the user the situation. LicenseManager utility executable will finish its execution after the user clicks ok in that message.
                // It's expected that the user re-launches the utility, that's why, before displaying that error message, we try to fix the root cause: deleting the corrupted user.config file.
                // We also consider the scenario where the user file couldn't get deleted by the file adapter (it could still exist and the soon to be recreated application scope file causes the same issue that took place the first time around)
                // if so, the same inner exception InvalidOperationException.ParseIniBytes will show up again (similar to the first launch of the utility but without
                // the empty user.config file).
                if (fileAdapter.Exists(userConfigException.Filename))
                {
                    fileAdapter.Delete(userConfigException.Filename);
                }
                ShowDeleteMessage(messageBoxAdapter);
                // The exception can come from creating the form, before the splash screen was
                // hidden above.
                frmSplashScreenAdapter.HideSplashScreen();
                applicationAdapter.Exit();
            }
        }

        private static void ShowDeleteMessage(IMessageBoxAdapter messageBoxAdapter)
        {
            // The main form is already disposed at this point, so the box is shown with no owner
            // window.
            MessageBoxOptions options = MessageBoxOptions.DefaultDesktopOnly;
            // A null culture is treated as left-to-right.
            if (Thread.CurrentThread.CurrentUICulture?.TextInfo.IsRightToLeft ?? false)
            {
                options |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }
            messageBoxAdapter.Show(Localizer.GetString("LicenseManager.InternalExceptionMessage"),
                Localizer.GetString("Global.IXRIDEXFullName"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1, options);
        }

        private static void SetUILocale(CultureInfo locale)
        {
            // DefaultThreadCurrentUICulture covers threads started later. CurrentUICulture only
            // covers this thread.
            ControlUtils.MarkAsRuntime();
            Localizer.Locale = locale;
            CultureInfo.CurrentUICulture = locale;
            CultureInfo.DefaultThreadCurrentUICulture = locale;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Handling all non-corrupted exceptions. " +
                            "Note that corrupted exceptions are treated as fatal, and cannot be caught in the CatchAll clause. " +
                            "Corrupted exceptions are not recoverable, and represent the corruption of the process state.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
            Justification = "Application.ThreadException is not a constructor and is only called on a specific thread local event.")]
        private static void SetupApplicationExceptionHandling()
        {
            // Unless we set ThrowException mode, the exceptions happening during the windows message pump would get eaten silently by the runtime.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            // Setting the global event handler. These handlers don't actually prevent the app from crashing.
            AppDomain.CurrentDomain.UnhandledException += delegate (object sender, UnhandledExceptionEventArgs args)
            {
                Exception ex = args.ExceptionObject as Exception;
                Logger.LogException(ex.Message);
            };

            Application.ThreadException += delegate (object sender, ThreadExceptionEventArgs args)
            {
                Logger.LogException(args.Exception.Message);
            };
        }
    }
}
