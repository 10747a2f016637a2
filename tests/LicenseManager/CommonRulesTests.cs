using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.Ceip;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using NationalInstruments.LicenseManagement.LicenseManager.View;
using NationalInstruments.LicenseManagement.UI.Common;
using Xunit;

namespace NationalInstruments.LicenseManagement.Tests.LicenseManager
{
    /// <summary>
    /// Records each URL instead of opening it, so a test can check what would have been launched
    /// and how many times.
    /// </summary>
    internal class FakeProcessUtils : IProcessUtilsAdapter
    {
        public List<string> Launched { get; } = new List<string>();
        public void LaunchUrl(string url) { Launched.Add(url); }
    }

    public class HyperLinkLauncherTests
    {
        /// <summary>
        /// Returns the one URL that was launched. Assert.Single fails if NavigateToUrl launched
        /// none or more than one.
        /// </summary>
        private static string Navigate(string url, bool addProductRef = true)
        {
            var process = new FakeProcessUtils();
            new HyperLinkLauncher { ProcessUtilsAdapter = process }.NavigateToUrl(url, addProductRef);
            return Assert.Single(process.Launched);
        }

        [Fact]
        public void ProductRefIsAddedOnce()
        {
            // productref=565898 is joined with '?' when the URL has no query and with '&' when it
            // has one. An existing productref is kept as given (42 stays 42) and is never added a
            // second time.
            Assert.Equal("https://example.com/account?productref=565898", Navigate("https://example.com/account"));
            Assert.Equal("https://example.com/a?x=1&productref=565898", Navigate("https://example.com/a?x=1"));
            Assert.Equal("https://example.com/a?productref=42", Navigate("https://example.com/a?productref=42"));
        }

        [Fact]
        public void ProductRefIsLeftOutWhenNotWanted()
        {
            Assert.Equal("https://example.com/a?x=1", Navigate("https://example.com/a?x=1", false));
        }
    }

    public class IxridexCeipEventFormatterTests
    {
        /// <summary>
        /// Reports failure but still hands back a string, and keeps the value it was given so the
        /// test can inspect what the formatter built.
        /// </summary>
        private class FailingSerializer : IUsageDataSerializer
        {
            public object Value { get; private set; }
            public bool TrySerializeUsageDataEventValue(object value, out string json)
            {
                Value = value;
                json = "partial";
                return false;
            }
        }

        [Fact]
        public void SourceIsSerializedAsJson()
        {
            Assert.Equal("{\"Source\":\"IXRIDEX Local Licenses Page\"}", new IxridexCeipEventFormatter().FormatMyAccountLinkClickedEvent("IXRIDEX Local Licenses Page"));
        }

        [Fact]
        public void SerializerResultIsReturnedEvenOnFailure()
        {
            var serializer = new FailingSerializer();
            // The formatter returns the serializer's output even when
            // TrySerializeUsageDataEventValue returns false.
            Assert.Equal("partial", new IxridexCeipEventFormatter { UsageDataSerializer = serializer }.FormatMyAccountLinkClickedEvent("page"));
            // The formatter must pass a Dictionary keyed by MyAccountEventProperty, with the
            // source under Source.
            var values = Assert.IsType<Dictionary<MyAccountEventProperty, object>>(serializer.Value);
            Assert.Equal("page", values[MyAccountEventProperty.Source]);
        }
    }

    public class SubscriptionNoticePanelTests
    {
        private class FakeCeipLogger : IIxridexCeipEventLogger
        {
            public List<string> Logged { get; } = new List<string>();
            public void CeipStart() { }
            public void CeipStop() { }
            public void LogMyAccountLinkClickedEvent(string source) { Logged.Add(source); }
            public void Dispose() { }
        }

        /// <summary>
        /// Every link is launched exactly once. Only the panel's own subscription link is also
        /// logged, with CeipHyperlinkEventName as its source: expectedLogs is 1 for that link and 0
        /// for any other.
        /// </summary>
        private static void Click(string link, int expectedLogs)
        {
            UiThread.Run(() =>
            {
                // TestStore(false) makes a store without products.xml current while the panel
                // exists.
                using (var store = new TestStore(false))
                using (var panel = new SubscriptionNoticePanel())
                {
                    var logger = new FakeCeipLogger();
                    var process = new FakeProcessUtils();
                    panel.IxridexCeipEventLogger = logger;
                    panel.ProcessUtilsAdapter = process;
                    panel.CeipHyperlinkEventName = "Page";
                    panel.ViewSubscriptionsLinkClicked(link);
                    Assert.Equal(expectedLogs, logger.Logged.Count);
                    Assert.All(logger.Logged, source => Assert.Equal("Page", source));
                    Assert.Equal(new[] { link }, process.Launched);
                }
            });
        }

        [Fact]
        public void ItsOwnLinkIsLoggedAndLaunched()
        {
            string text = Localizer.GetString("SubscriptionNoticePanel.SubscriptionHyperlink");
            // The link is the text between the first '=' and the first '>' of the localized
            // hyperlink markup. For "<a href=X>" that gives "X".
            int start = text.IndexOf("=") + 1;
            string link = text.Substring(start, text.IndexOf('>') - start);
            Click(link, 1);
        }

        [Fact]
        public void AnotherLinkIsOnlyLaunched()
        {
            Click("https://elsewhere.invalid/other", 0);
        }
    }

    public class InstallLicenseFileTests
    {
        /// <summary>
        /// Calls the private static InstallLicenseFile.Install on the UI thread, with the main form
        /// shown. Every dialog gets the same answer, and the dialog messages are returned in order.
        /// </summary>
        private static List<string> Install(TestStore store, string file, DialogResult answer)
        {
            List<string> messages = null;
            UiThread.Run(() =>
            {
                using (var frmMain = new FrmMainAdapterFactory().Create())
                using (var answerer = new DialogAnswerer(answer))
                {
                    frmMain.InnerFrmMain.Show();
                    Reflect.Call(typeof(InstallLicenseFile), "Install", frmMain.InnerFrmMain, file);
                    messages = answerer.Messages;
                }
            });
            return messages;
        }

        [Fact]
        public void InvalidFileIsReportedAndNotInstalled()
        {
            using (var store = new TestStore(false))
            {
                // Content that is not a licence file must give exactly one error dialog and add
                // nothing to the store.
                var file = store.WriteOutside("bad.lic", "not a licence file");
                var messages = Install(store, file, DialogResult.OK);
                Assert.Equal(new[] { Localizer.GetString("FrmMain.ErrorInvalidLicenseFile") }, messages);
                Assert.False(LicensingEngine.LicenseFileExists("bad.lic"));
            }
        }

        [Fact]
        public void SameNameAsksBeforeReplacing()
        {
            using (var store = new TestStore(false))
            {
                var first = store.WriteOutside("trial.lic", TestStore.LicenseFile);
                // A new file name must install without any dialog, so the No answer is never used
                // here.
                Assert.Empty(Install(store, first, DialogResult.No));
                Assert.True(LicensingEngine.LicenseFileExists("trial.lic"));

                // Same file name but a different folder and changed content, so only the name
                // clashes with the installed file.
                var second = Path.Combine(Path.GetDirectoryName(first), "again", "trial.lic");
                Directory.CreateDirectory(Path.GetDirectoryName(second));
                File.WriteAllText(second, TestStore.LicenseFile + "# changed\n");
                // Answering No to the replace prompt keeps the installed copy; answering Yes
                // overwrites it.
                var messages = Install(store, second, DialogResult.No);
                Assert.Equal(new[] { Localizer.GetString("FrmMain.ReplaceLicenseFilePrompt") }, messages);
                Assert.DoesNotContain("# changed", File.ReadAllText(Path.Combine(store.Path, "licenses", "trial.lic")));

                Install(store, second, DialogResult.Yes);
                Assert.Contains("# changed", File.ReadAllText(Path.Combine(store.Path, "licenses", "trial.lic")));
            }
        }
    }
}
