using System.IO;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using Xunit;

namespace LicenseManagement.Tests.UI
{
    public class LocalizerTests
    {
        /// <summary>
        /// This attribute marks a control that localizes its own children, so LocalizeUserControl
        /// must leave everything inside it untouched.
        /// </summary>
        [Localizer.DoNotLocalizeChildren]
        private sealed class SelfLocalizingPanel : Panel
        {
        }

        /// <summary>
        /// Nesting the child one panel deep checks that the lookup walks past plain containers to
        /// the enclosing UserControl's name.
        /// </summary>
        private static UserControl View(string name, Control child)
        {
            var view = new UserControl { Name = name };
            var panel = new Panel { Name = "pnlInner" };
            panel.Controls.Add(child);
            view.Controls.Add(panel);
            return view;
        }

        [Theory]
        [InlineData(null)]
        [InlineData("[Default]")]
        public void UnsetLookupString_IsDerivedFromTheEnclosingUserControlAndTheName(string stored)
        {
            var label = new IxridexLabelControl { Name = "lblServer", ResourceLookupString = stored };
            // The label is attached after its lookup string is set, so the derived key is resolved
            // on read. Null and "[Default]" both become "UserControlName.ControlName".
            View("EmbMainNetworkLicensesServer", label);

            Assert.Equal("EmbMainNetworkLicensesServer.lblServer", label.ResourceLookupString);
            Assert.Equal("EmbMainNetworkLicensesServer.lblServer.Hint", Localizer.GetLookupString(stored, label, ".Hint"));
            // An explicit key is used as given, without the suffix.
            Assert.Equal("Global.Licensed", Localizer.GetLookupString("Global.Licensed", label, ".Hint"));
        }

        [Fact]
        public void ItemOfAResourceOwner_DerivesFromTheOwnersUserControl()
        {
            var grid = new IxridexGridControl { Name = "gridLicenses" };
            var view = new IxridexGridView { GridControl = grid };
            grid.MainView = view;
            // A column is not a control, so its key comes through the grid view's GridControl up
            // to the UserControl.
            var column = new IxridexGridColumn { Name = "colStatus" };
            view.Columns.Add(column);
            View("EmbMainProductView", grid);

            Assert.Equal("EmbMainProductView.colStatus", column.ResourceLookupString);
        }

        [Fact]
        public void GetString_MissingKeyIsLoggedAndShownAsTheKey_AtPrefixIsLiteral()
        {
            using (var store = new TestStore())
            {
                // A missing key comes back as the key itself and is written to engine.log in the
                // store folder. A leading "@" returns the rest of the text unchanged.
                Assert.Equal("Nowhere.lblMissing", Localizer.GetString("Nowhere.lblMissing"));
                Assert.Equal("as written", Localizer.GetString("@as written"));
                Assert.Equal("Name: s1", Localizer.GetFormattedString("Global.ServerName", "s1"));
                Assert.Contains("Nowhere.lblMissing", File.ReadAllText(Path.Combine(store.Folder, "engine.log")));
            }
        }

        [Fact]
        public void LocalizeUserControl_SetsTextsButLeavesChildrenOfSelfLocalizingControls()
        {
            var label = new IxridexLabelControl { Name = "lblServer" };
            var skipped = new IxridexLabelControl { Name = "lblClient", Text = "unchanged" };
            var selfLocalizing = new SelfLocalizingPanel();
            selfLocalizing.Controls.Add(skipped);
            var view = View("EmbMainNetworkLicensesServer", label);
            view.Controls.Add(selfLocalizing);

            Localizer.LocalizeUserControl(view);

            Assert.Equal("Server", label.Text);
            Assert.Equal("unchanged", skipped.Text);
        }
    }
}
