using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.EngineInterface;

namespace LicenseManagement.Tests.UI
{
    /// <summary>
    /// A licence store in a temporary folder (LICENSE_STORE) with one product: a core licence
    /// with a recorded serial number and a toolkit family, both with evaluation days.
    /// </summary>
    internal sealed class TestStore : IDisposable
    {
        public const string CorePackage = "test_core";
        public const string RecordedSerialNumber = "M12X34567";

        /// <summary>
        /// Captured before the constructor body changes it, so Dispose can restore it. A null value
        /// removes the variable again.
        /// </summary>
        private readonly string previousStore = Environment.GetEnvironmentVariable("LICENSE_STORE");

        public TestStore(string coreVersion = "2024.1")
        {
            Folder = Path.Combine(Path.GetTempPath(), "ui-store-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "products.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Products>\n  <Product name=\"Test Studio\" version=\"2024.1\">\n" +
                $"    <License name=\"Test Studio Core\" version=\"{coreVersion}\" package=\"{CorePackage}\" evaluationDays=\"30\" serialNumber=\"{RecordedSerialNumber}\" />\n" +
                "    <Family name=\"Test Toolkits\" version=\"2024.1\" category=\"Addons\" package=\"test_toolkits\" evaluationDays=\"7\">\n" +
                "      <License name=\"Vision Toolkit\" version=\"2024.1\" />\n    </Family>\n  </Product>\n</Products>\n");
            // The engine is initialized only after the variable points at the new folder, so it
            // reads this store.
            Environment.SetEnvironmentVariable("LICENSE_STORE", Folder);
            LicensingEngine.Initialize(CultureInfo.GetCultureInfo("en-US"), false);
        }

        public string Folder { get; }

        /// <summary>
        /// Empty when no evaluation has been recorded yet.
        /// </summary>
        public string EvaluationsText =>
            File.Exists(Path.Combine(Folder, "evaluations.txt")) ? File.ReadAllText(Path.Combine(Folder, "evaluations.txt")) : string.Empty;

        public void Dispose()
        {
            // Restore the variable first, then initialize again so later tests see the earlier
            // store. The folder is deleted last.
            Environment.SetEnvironmentVariable("LICENSE_STORE", previousStore);
            LicensingEngine.Initialize(CultureInfo.GetCultureInfo("en-US"), false);
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Finds the windows a call opens on its own UI thread and works their controls there.
    /// </summary>
    internal static class Ui
    {
        public static T WaitForForm<T>(Func<T, bool> match = null) where T : Form
        {
            // Polls up to 300 times at 100 ms, about 30 seconds, before giving up.
            for (int attempt = 0; attempt < 300; attempt++)
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(candidate => candidate.Visible && (match == null || match(candidate)));
                if (form != null)
                {
                    // The extra wait gives a form that was just found time to finish showing
                    // before its controls are touched.
                    Thread.Sleep(300);
                    return form;
                }

                Thread.Sleep(100);
            }

            throw new TimeoutException("No window of type " + typeof(T).Name + " opened");
        }

        public static TResult On<TResult>(Control control, Func<TResult> action)
        {
            // Invoke runs the action on the control's UI thread and blocks until it returns, so
            // exceptions surface here.
            return (TResult)control.Invoke(action);
        }

        public static void On(Control control, Action action)
        {
            control.Invoke(action);
        }

        /// <summary>
        /// Depth first, with each parent yielded before its children.
        /// </summary>
        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Hidden controls are skipped, and First throws when nothing matches.
            return All(root).OfType<T>().First(control => control.Name == name && control.Visible);
        }

        /// <summary>
        /// Clicks a control as the mouse does (raises its Click) on its thread.
        /// </summary>
        public static void Click(Control root, string name)
        {
            On(root, () =>
            {
                var button = Find<Control>(root, name);
                // Calling the protected OnClick by reflection raises Click on any control, not
                // only those that have PerformClick.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
            });
        }

        public static List<string> Texts<T>(Control root) where T : Control
        {
            // Reads run on the UI thread and return only visible controls, in tree order.
            return On(root, () => All(root).OfType<T>().Where(control => control.Visible).Select(control => control.Text).ToList());
        }
    }
}
