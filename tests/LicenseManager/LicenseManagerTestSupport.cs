using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;

namespace NationalInstruments.LicenseManagement.Tests.LicenseManager
{
    /// <summary>
    /// Runs window code on one long-lived STA thread with a message loop, as the program does.
    /// </summary>
    internal static class UiThread
    {
        /// <summary>
        /// Guards the one-time creation of the UI thread when tests start it at the same time.
        /// </summary>
        private static readonly object StartLock = new object();
        private static Control marshal;

        /// <summary>
        /// Runs the action on the UI thread and blocks until it ends. An exception is caught there
        /// and rethrown here with its original stack trace.
        /// </summary>
        public static void Run(Action action)
        {
            EnsureStarted();
            Exception error = null;
            marshal.Invoke((Action)(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }));
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds; false when it did not within the time.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            // Must be called on the UI thread: Application.DoEvents pumps only the calling
            // thread's queue. The condition is polled about every 10 ms, and false is returned
            // once 15 s (the default) pass without it holding.
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }

                Application.DoEvents();
                Thread.Sleep(10);
            }

            return true;
        }

        private static void EnsureStarted()
        {
            lock (StartLock)
            {
                if (marshal != null)
                {
                    return;
                }

                using (var ready = new ManualResetEventSlim())
                {
                    var thread = new Thread(() =>
                    {
                        if (ControlUtils.IsDesignTime)
                        {
                            ControlUtils.MarkAsRuntime();
                        }

                        // en-US is fixed so localized texts and dates such as "Jan 8, 2026" match
                        // the assertions.
                        Localizer.Locale = CultureInfo.GetCultureInfo("en-US");
                        var control = new Control();
                        // Invoke needs a window handle, so the handle is forced before the control
                        // is published and ready is set.
                        control.CreateControl();
                        _ = control.Handle;
                        marshal = control;
                        ready.Set();
                        // A message loop with no form; it runs until the process ends. As a
                        // background thread, it does not keep the test host alive.
                        Application.Run();
                    });
                    // WinForms controls and dialogs require an STA thread.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                    ready.Wait();
                }
            }
        }
    }

    /// <summary>
    /// A licence store folder written by hand for one test, made current with LicensingEngine.Initialize.
    /// </summary>
    internal sealed class TestStore : IDisposable
    {
        /// <summary>
        /// Zeta Suite has no category and no evaluation. Alpha Studio has a 30-day Alpha Core and a
        /// 7-day Alpha Toolkits family. Tests rely on these names, days and the serial number.
        /// </summary>
        public const string ProductsXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Products>
  <Product name=""Zeta Suite"" version=""1.0"">
    <License name=""Zeta Core"" version=""1.0"" package=""zeta_core"" />
  </Product>
  <Product name=""Alpha Studio"" version=""2024.1"">
    <License name=""Alpha Core"" version=""2024.1"" category=""Application"" package=""alpha_core"" evaluationDays=""30"" serialNumber=""M12X34567"" />
    <Family name=""Alpha Toolkits"" version=""2024.1"" category=""Addons"" package=""alpha_toolkits"" evaluationDays=""7"">
      <License name=""Vision Toolkit"" version=""2024.1"" />
      <License name=""Motion Toolkit"" version=""2024.1"" />
    </Family>
  </Product>
</Products>";

        public const string LicenseFile = "IXRIDEX LICENSE FILE\ntype=TrialLicense\nlicense=Vision Toolkit|alpha_vision|2024.1|2099-01-31\n";

        /// <summary>
        /// Captured when the store is created, and restored in Dispose.
        /// </summary>
        private readonly string previousStore = Environment.GetEnvironmentVariable("LICENSE_STORE");

        public TestStore(bool withProducts = true)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lm-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            if (withProducts)
            {
                File.WriteAllText(System.IO.Path.Combine(Path, "products.xml"), ProductsXml);
            }

            // Set before Initialize, which the tests use to point the engine at this folder.
            Environment.SetEnvironmentVariable("LICENSE_STORE", Path);
            LicensingEngine.Initialize(CultureInfo.GetCultureInfo("en-US"), false);
        }

        public string Path { get; }

        public string Log => ReadOrEmpty("engine.log");

        public string ReadOrEmpty(string name)
        {
            var file = System.IO.Path.Combine(Path, name);
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        /// <summary>
        /// Writes a file outside the store (as a user picks one) and returns its path.
        /// </summary>
        public string WriteOutside(string name, string text)
        {
            var folder = System.IO.Path.Combine(Path, "outside");
            Directory.CreateDirectory(folder);
            var file = System.IO.Path.Combine(folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        public void Dispose()
        {
            // Initialize runs again only when an earlier store was set.
            Environment.SetEnvironmentVariable("LICENSE_STORE", previousStore);
            if (previousStore != null)
            {
                LicensingEngine.Initialize(CultureInfo.GetCultureInfo("en-US"), false);
            }

            // An IOException leaves the temporary folder behind instead of failing the test.
            try
            {
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Answers every dialog popup that opens while it lives, recording their messages.
    /// </summary>
    internal sealed class DialogAnswerer : IDisposable
    {
        /// <summary>
        /// A WinForms timer ticks on the thread that created it, so create the answerer on the UI
        /// thread. It ticks while a modal dialog pumps messages.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public DialogAnswerer(DialogResult answer, Func<Form, bool> match = null)
        {
            match = match ?? (form => form is IxridexDialogPopup);
            timer.Tick += (sender, e) =>
            {
                foreach (var popup in Application.OpenForms.Cast<Form>().Where(form => form.Visible && match(form)).ToList())
                {
                    // The answered set records each form once, even if it is still visible on a
                    // later tick.
                    if (answered.Add(popup))
                    {
                        Messages.Add(popup is IxridexDialogPopup dialog ? dialog.LabelMessage.Text
                            : string.Join("\n", Reflect.Descendants<IxridexLabelControl>(popup).Select(label => label.Text)));
                        // Setting DialogResult on a modal form closes it with that result.
                        popup.DialogResult = answer;
                    }
                }
            };
            timer.Start();
        }

        public List<string> Messages { get; } = new List<string>();

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    internal static class Reflect
    {
        public static T Field<T>(object target, string name)
        {
            // Only non-public instance fields of the runtime type are found; private fields
            // declared on a base class are not.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // A Type target means a static method; any other target means an instance method.
            var type = target as Type ?? target.GetType();
            var flags = BindingFlags.NonPublic | BindingFlags.Public | (target is Type ? BindingFlags.Static : BindingFlags.Instance);
            // Overloads are told apart only by argument count; Single throws when none or several
            // match.
            var method = type.GetMethods(flags).Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the method's own exception instead of the reflection wrapper. The throw
                // after it is never reached.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        public static object Property(object target, string name)
        {
            return target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// Depth-first, parent before its children, without the control itself.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is T match)
                {
                    yield return match;
                }

                foreach (var inner in Descendants<T>(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
