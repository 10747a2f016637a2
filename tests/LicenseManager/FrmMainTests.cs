using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using NationalInstruments.LicenseManagement.LicenseManager.View;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using Xunit;

namespace NationalInstruments.LicenseManagement.Tests.LicenseManager
{
    /// <summary>
    /// One test per task of the License Manager window, on a store written by hand, with the main
    /// form built as Program builds it.
    /// </summary>
    public class FrmMainTests
    {
        /// <summary>
        /// Stands in for the application loop: instead of pumping messages it hands the main form
        /// to OnRun, so the window can be inspected while RunApplication is still running. OnRun
        /// must be set, because Run calls it unconditionally.
        /// </summary>
        private class ShowingApplication : IApplicationAdapter
        {
            public Action<FrmMain> OnRun { get; set; }
            public void Run(IFrmMainAdapter frmMain) { OnRun(frmMain.InnerFrmMain); }
            public void Exit() { }
        }

        /// <summary>
        /// Builds the main form through the factory, as Program does, and shows it so child views
        /// exist before the test runs. If the test throws, Close is skipped, but the using block
        /// still disposes the adapter.
        /// </summary>
        private static void WithMainForm(Action<FrmMain> test)
        {
            UiThread.Run(() =>
            {
                using (var adapter = new FrmMainAdapterFactory().Create())
                {
                    adapter.InnerFrmMain.Show();
                    test(adapter.InnerFrmMain);
                    adapter.InnerFrmMain.Close();
                }
            });
        }

        /// <summary>
        /// Exactly one descendant of type T must exist; Single throws if the view is missing or
        /// duplicated.
        /// </summary>
        private static T View<T>(FrmMain frmMain) where T : Control
        {
            return Reflect.Descendants<T>(frmMain).Single();
        }

        /// <summary>
        /// Matches the ribbon page by Name, not by its localized Text.
        /// </summary>
        private static void SelectPage(FrmMain frmMain, string pageName)
        {
            var ribbon = View<RibbonControl>(frmMain);
            ribbon.SelectedPage = ribbon.Pages.Single(page => page.Name == pageName);
        }

        /// <summary>
        /// Returns a snapshot of the tree's data source. Call it again after anything that reloads
        /// the tree.
        /// </summary>
        private static List<LicenseStatusTreeNode> LocalNodes(FrmMain frmMain)
        {
            var treeList = Reflect.Field<IxridexTreeList>(View<EmbMainLocalLicenses>(frmMain), "treeList");
            return ((IEnumerable)treeList.DataSource).Cast<LicenseStatusTreeNode>().ToList();
        }

        [Fact]
        public void StartShowsTheMainWindowWithTheRibbonAndUpgradeMigrates()
        {
            using (var store = new TestStore())
            {
                string[] pages = null;
                UiThread.Run(() =>
                {
                    // The splash must be open before RunApplication starts and already hidden by
                    // the time the application's Run receives the form.
                    FrmSplashScreen.ShowSplashScreen();
                    Assert.Contains(Application.OpenForms.Cast<Form>(), form => form is FrmSplashScreen);
                    var application = new ShowingApplication
                    {
                        OnRun = frmMain =>
                        {
                            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is FrmSplashScreen);
                            frmMain.Show();
                            pages = View<RibbonControl>(frmMain).Pages.Select(page => page.Text).ToArray();
                            frmMain.Close();
                        },
                    };
                    Program.RunApplication(application, new FrmSplashScreenAdapter(), new FrmMainAdapterFactory(), new FileAdapter(), new MessageBoxAdapter());
                });
                // The ribbon pages must appear in this order, with localized captions.
                Assert.Equal(new[] { "FrmMain.pageProductSummary", "FrmMain.pageLocalLicenses", "FrmMain.pageNetworkLicenses" }.Select(Localizer.GetString), pages);

                // A licence file placed in the store's legacy folder must be present under
                // licenses after Main runs with /upgrade.
                var legacy = Path.Combine(store.Path, "legacy");
                Directory.CreateDirectory(legacy);
                File.WriteAllText(Path.Combine(legacy, "old.lic"), TestStore.LicenseFile);
                Program.Main(new[] { "/upgrade" });
                Assert.True(File.Exists(Path.Combine(store.Path, "licenses", "old.lic")));
            }
        }

        [Fact]
        public void ProductSummaryListsProductsAndTheLicencesOfTheSelectedOne()
        {
            using (var store = new TestStore())
            {
                // alpha_core has evaluationDays="30" in ProductsXml, and its evaluation started 10
                // days ago. The product row is expected to read 19 days remaining.
                File.WriteAllText(Path.Combine(store.Path, "evaluations.txt"), "alpha_core=" + DateTimeOffset.Now.AddDays(-10).ToString("o"));
                WithMainForm(frmMain =>
                {
                    var view = View<EmbMainProductView>(frmMain);
                    var products = ((IEnumerable)Reflect.Field<IxridexGridControl>(view, "gridProducts").DataSource).Cast<object>().ToList();
                    // Alpha Studio is listed before Zeta Suite, although ProductsXml declares Zeta
                    // first.
                    Assert.Equal(new[] { "Alpha Studio 2024.1", "Zeta Suite 1.0" }, products.Select(item => Reflect.Property(item, "Name")));
                    // Status and expiration may be filled in after the grid is bound, so the test
                    // waits for them instead of reading them once.
                    Assert.True(UiThread.WaitFor(() => Equals(Reflect.Property(products[0], "Status"), LicensingStatus.Evaluation)));
                    Assert.True(UiThread.WaitFor(() => Equals(Reflect.Property(products[0], "Expiration"), Localizer.GetFormattedNumericString("Global.DaysRemaining", 19))));
                    // Zeta Suite has no evaluation entry and no evaluationDays, so it stays
                    // NotActivated.
                    Assert.Equal(LicensingStatus.NotActivated, Reflect.Property(products[1], "Status"));

                    // Loads the licence grid for the first product directly rather than by
                    // selecting a grid row.
                    Reflect.Call(view, "LoadLicenses", products[0]);
                    var licenses = ((IEnumerable)Reflect.Field<IxridexGridControl>(view, "gridLicenses").DataSource).Cast<object>().ToList();
                    Assert.Equal(new object[] { LicenseCategory.Application, LicenseCategory.Addons }, licenses.Select(item => Reflect.Property(item, "Category")));
                });
            }
        }

        [Fact]
        public void LocalLicensesTreeFindAndInformationPopup()
        {
            using (var store = new TestStore())
            {
                // Alpha Toolkits has evaluationDays="7", and its evaluation started 2026-01-01
                // 12:00 UTC. The popup for a toolkit must therefore report expiry on Jan 8, 2026.
                File.WriteAllText(Path.Combine(store.Path, "evaluations.txt"), "alpha_toolkits=2026-01-01T12:00:00.0000000+00:00");
                WithMainForm(frmMain =>
                {
                    SelectPage(frmMain, "pageLocalLicenses");
                    var view = View<EmbMainLocalLicenses>(frmMain);
                    var nodes = LocalNodes(frmMain);
                    // Expected order: product, Application category, Alpha Core, Addons category,
                    // family, then its licences. Motion comes before Vision although ProductsXml
                    // lists Vision first. Only the first 7 nodes are compared because Zeta's nodes
                    // follow.
                    Assert.Equal(new[] { "Alpha Studio 2024.1", Localizer.GetString("Global.Application"), "Alpha Core 2024.1", Localizer.GetString("Global.Addons"), "Alpha Toolkits 2024.1", "Motion Toolkit 2024.1", "Vision Toolkit 2024.1" },
                        nodes.Take(7).Select(node => node.Name));
                    Assert.Equal("M12X34567", Reflect.Property(nodes[2], "SerialNumber"));
                    Assert.Equal(LicensingStatus.NotActivated, nodes[2].Status);

                    var treeList = Reflect.Field<IxridexTreeList>(view, "treeList");
                    // Turns on the tree's find filter; the popups below are opened while it is on.
                    Reflect.Field<FindPanel>(view, "findPanel").FindValue = "Motion";
                    Assert.True(treeList.IsFindFilterActive);

                    var treeNode = treeList.FindNodeByKeyID(nodes[2]);
                    // Information popups are not IxridexDialogPopup, so they must be matched
                    // explicitly. Their message is then all their labels joined.
                    using (var answerer = new DialogAnswerer(DialogResult.OK, form => form is PopupLocalLicenseInformation))
                    {
                        Reflect.Call(view, "InfoClicked", treeNode);
                        // Alpha Core has no evaluation entry, so its popup must say the evaluation
                        // has not started.
                        Assert.Contains(answerer.Messages, text => text.Contains("Alpha Studio 2024.1") && text.Contains(Localizer.GetString("Popup.EvaluationNotStarted")));
                    }

                    using (var answerer = new DialogAnswerer(DialogResult.OK, form => form is PopupLocalLicenseInformation))
                    {
                        // nodes[5] is Motion Toolkit, which takes the Alpha Toolkits family's
                        // evaluation dates.
                        Reflect.Call(view, "InfoClicked", treeList.FindNodeByKeyID(nodes[5]));
                        Assert.Contains(answerer.Messages, text => text.Contains(Localizer.GetFormattedString("Popup.LicenseExpiredOn", "Jan 8, 2026")));
                    }
                });
            }
        }

        [Fact]
        public void InstallThenUninstallALicenceFile()
        {
            using (var store = new TestStore())
            {
                var file = store.WriteOutside("trial.lic", TestStore.LicenseFile);
                WithMainForm(frmMain =>
                {
                    // Reload is needed before reading the tree so the newly installed file
                    // appears.
                    Reflect.Call(typeof(InstallLicenseFile), "Install", frmMain, file);
                    frmMain.Reload();
                    var fileNode = LocalNodes(frmMain).Single(node => node.Name.Contains("trial.lic"));
                    using (var answerer = new DialogAnswerer(DialogResult.Yes))
                    {
                        // Exactly one confirmation must be shown, and answering Yes removes the
                        // file from the tree and from the engine.
                        Reflect.Call(View<EmbMainLocalLicenses>(frmMain), "UninstallMenuItemClick", null, EventArgs.Empty, fileNode);
                        Assert.Single(answerer.Messages);
                    }

                    Assert.DoesNotContain(LocalNodes(frmMain), node => node.Name.Contains("trial.lic"));
                    Assert.False(LicensingEngine.LicenseFileExists("trial.lic"));
                });
            }
        }

        [Fact]
        public void ActivateIsRefusedAndStatusesStay()
        {
            using (var store = new TestStore())
            {
                WithMainForm(frmMain =>
                {
                    // A refused activation must be written to engine.log for alpha_core and must
                    // leave the node NotActivated after the tree is read again.
                    var core = LocalNodes(frmMain).Single(node => node.Name == "Alpha Core 2024.1");
                    Reflect.Call(View<EmbMainLocalLicenses>(frmMain), "ActivateMenuItemClick", null, EventArgs.Empty, core);
                    Assert.Contains("alpha_core", store.Log);
                    Assert.Contains("refused", store.Log);
                    Assert.Equal(LicensingStatus.NotActivated, LocalNodes(frmMain).Single(node => node.Name == "Alpha Core 2024.1").Status);
                });
            }
        }

        [Fact]
        public void NetworkLicensesNoServerLinkTabsAndRefusals()
        {
            using (var store = new TestStore())
            {
                WithMainForm(frmMain =>
                {
                    SelectPage(frmMain, "pageNetworkLicenses");
                    var view = View<EmbMainNetworkLicenses>(frmMain);
                    // With no servers configured, the no-servers label shows and there are no
                    // tabs.
                    Assert.True(Reflect.Field<Control>(view, "lblNoServers").Visible);
                    Assert.Equal(0, Reflect.Field<AutoTabControl>(view, "autoTabControl").PageCount);

                    using (var popup = new PopupManageVolumeLicenseServers(frmMain))
                    {
                        Reflect.Field<TextBox>(popup, "txtServerName").Text = "licenses-a.local";
                        Reflect.Call(popup, "BtnAdd_Click", null, EventArgs.Empty);
                        Reflect.Field<TextBox>(popup, "txtServerName").Text = "licenses-b.local";
                        Reflect.Call(popup, "BtnAdd_Click", null, EventArgs.Empty);
                        popup.Show();
                        popup.Close();
                    }

                    // Looked up again after the popup closes, so the check sees the network view
                    // as the form now holds it.
                    view = View<EmbMainNetworkLicenses>(frmMain);
                    var tabs = Reflect.Field<AutoTabControl>(view, "autoTabControl");
                    // One tab per server, in the order they were added.
                    Assert.Equal(new[] { "licenses-a.local", "licenses-b.local" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
                    var server = Reflect.Descendants<EmbMainNetworkLicensesServer>(tabs.SelectedTab).First();
                    // Waits until the server view sets serverDown for the selected server.
                    Assert.True(UiThread.WaitFor(() => Reflect.Field<bool>(server, "serverDown")));

                    using (var answerer = new DialogAnswerer(DialogResult.OK))
                    using (var popup = new PopupManageClient(LicensingEngine.NetworkServers.First()))
                    {
                        popup.Show();
                        Reflect.Call(popup, "BtnSend_Click", null, EventArgs.Empty);
                        // Sending a request must end in exactly one message dialog, which may
                        // appear after BtnSend_Click returns.
                        Assert.True(UiThread.WaitFor(() => answerer.Messages.Count == 1));
                    }
                });

                // A server view built on its own, outside the main form, holding one user-based
                // licence.
                var fake = new FakeServer { Licenses = new[] { new FakeNetworkLicense("P", "A", "1.0", Model.UserBased) } };
                UiThread.Run(() =>
                {
                    using (var form = new Form())
                    using (var serverView = new EmbMainNetworkLicensesServer(fake, null) { Dock = DockStyle.Fill })
                    {
                        form.Controls.Add(serverView);
                        form.Show();
                        var treeList = Reflect.Field<IxridexTreeList>(serverView, "treeList");
                        Assert.True(UiThread.WaitFor(() => treeList.DataSource != null));
                        // The licence row is the only node with a Model; the other nodes have
                        // none.
                        var licenseNode = ((IEnumerable)treeList.DataSource).Cast<NationalInstruments.LicenseManagement.LicenseManager.View.TreeNode>().Single(node => node.Model != null);
                        // Disabling the node must throw and leave its BlockStatus Unblocked.
                        Assert.Throws<InvalidOperationException>(() => Reflect.Call(serverView, "DisableNode", licenseNode));
                        Assert.Equal(BlockStatus.Unblocked, licenseNode.BlockStatus);
                    }
                });
            }
        }

        [Fact]
        public void AboutShowsTheEngineVersionAndTheSubscriptionLinkIsLogged()
        {
            using (var store = new TestStore())
            {
                UiThread.Run(() =>
                {
                    using (var about = new PopupAbout())
                    {
                        about.Show();
                        Assert.Equal(VersionUtils.DisplayVersion, Reflect.Field<IxridexLabelControl>(about, "lblDisplayVersion").Text);
                        // Each label's top-left corner must lie inside the About window's client
                        // area.
                        Assert.All(new[] { "lblDisplayVersion", "lblCopyright", "lblUrl" }, name => Assert.True(about.ClientRectangle.Contains(Reflect.Field<IxridexLabelControl>(about, name).Location), name));
                    }

                    // No logger is injected here. The final assertion expects the click to reach
                    // ceip.log in the store.
                    using (var panel = new SubscriptionNoticePanel { CeipHyperlinkEventName = "Page" })
                    {
                        var process = new FakeProcessUtils();
                        panel.ProcessUtilsAdapter = process;
                        string text = Localizer.GetString("SubscriptionNoticePanel.SubscriptionHyperlink");
                        int start = text.IndexOf('=') + 1;
                        panel.ViewSubscriptionsLinkClicked(text.Substring(start, text.IndexOf('>') - start));
                        Assert.Single(process.Launched);
                    }
                });
                Assert.Contains("IXRIDEX_MY_ACCOUNT_LINK", store.ReadOrEmpty("ceip.log"));
            }
        }
    }
}
