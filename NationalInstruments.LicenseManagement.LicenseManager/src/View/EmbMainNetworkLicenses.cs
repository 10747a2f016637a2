/*
 * Builds one tab per network server reported by the licensing engine, or shows a "no servers"
 * label whose hyperlink opens the volume license server management dialog. Loading is bracketed by
 * two owner callbacks: the start callback fires once after the pages are created, and the finish
 * callback fires once every server view has reported back through ServerLoadedCallback. The
 * selected tab index is kept in a static field, so it outlives this instance and routes enable and
 * disable requests to the matching server view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using NationalInstruments.LicenseManagement.UI.Controls;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal partial class EmbMainNetworkLicenses : EmbMainView
    {
        /// <summary>
        /// Static, so a newly created view reopens on the tab last chosen in any earlier instance,
        /// even if the server list has since changed.
        /// </summary>
        private static int lastSelectedPage;
        private Action serversStartLoadingCallback;
        private Action serversFinishLoadingCallback;
        /// <summary>
        /// Incremented once per server view report and compared against the page count; it is never
        /// reset.
        /// </summary>
        private int serversLoadedCount;
        private List<EmbMainNetworkLicensesServer> embMainNetworkLicensesServers;

        #region General methods

        ///<summary>
        /// EmbMainNetworkLicenses constructor.
        ///</summary>
        ///<param name="parent">Parent control.</param>
        ///<param name="serversStartLoadingCallback">Callback used to notify when servers data start loading.</param>
        ///<param name="serversFinishLoadingCallback">Callback used to notify when servers data finish loading.</param>
        public EmbMainNetworkLicenses(Control parent, Action serversStartLoadingCallback, Action serversFinishLoadingCallback) : base(parent)
        {
            InitializeComponent();
            this.serversStartLoadingCallback = serversStartLoadingCallback;
            this.serversFinishLoadingCallback = serversFinishLoadingCallback;
            // Nulling the callbacks on dispose means a server view that reports after disposal
            // notifies no one, since both invocations check for null.
            CallOnDispose(() => this.serversStartLoadingCallback = null);
            CallOnDispose(() => this.serversFinishLoadingCallback = null);
            lblNoServers.Text = Localizer.GetString("Global.NoServers");
            // Must come after the callbacks are stored, because loading may invoke the start
            // callback straight away.
            LoadNetworkServers();
        }

        /// <summary>
        /// Disables the selected network license.
        /// </summary>
        public void DisableSelectedNetworkLicense()
        {
            this.embMainNetworkLicensesServers[lastSelectedPage].DisableSelectedNode();
        }

        /// <summary>
        /// Enables the selected network license.
        /// </summary>
        public void EnableSelectedNetworkLicense()
        {
            this.embMainNetworkLicensesServers[lastSelectedPage].EnableSelectedNode();
        }

        /// <summary>
        /// Manages view pre-showing logic.
        /// </summary>
        protected override void OnShow()
        {
            // Guards against a stale index; with two servers and a stored index of 2 from an
            // earlier instance that had three, nothing is updated.
            if (this.embMainNetworkLicensesServers.Count > lastSelectedPage)
                this.embMainNetworkLicensesServers[lastSelectedPage].UpdateActionButtons();
        }

        /// <summary>
        /// Creates a server view for each network server of the licensing engine.
        /// </summary>
        private void LoadNetworkServers()
        {
            // Each server view receives ServerLoadedCallback so it can report when its own data is
            // ready.
            this.embMainNetworkLicensesServers = LicensingEngine.NetworkServers.Select(server => new EmbMainNetworkLicensesServer(server, ServerLoadedCallback)).ToList();
            this.autoTabControl.SetPages(embMainNetworkLicensesServers, lastSelectedPage);
            // Exactly one of the tab control and the label is visible, depending on whether any
            // pages exist.
            this.autoTabControl.Visible = this.autoTabControl.PageCount > 0;
            this.lblNoServers.Visible = this.autoTabControl.PageCount == 0;
            if (this.autoTabControl.PageCount > 0 && this.serversStartLoadingCallback != null)
                this.serversStartLoadingCallback.Invoke();
        }

        /// <summary>
        /// Invokes server finished loading callback when all servers finished loading.
        /// </summary>
        private void ServerLoadedCallback()
        {
            // Example: with 3 pages, the third report raises the count to 3 and the finish
            // callback fires; any later report pushes the count past 3, so it does not fire again.
            if (++this.serversLoadedCount == this.autoTabControl.PageCount && this.serversFinishLoadingCallback != null)
                this.serversFinishLoadingCallback.Invoke();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Manage "SelectedPageChanged" event of the AutoTabControl.
        /// </summary>
        private void AutoTabControl_SelectedPageChanged(object sender, AutoTabControl.SelectedPageChangedEventArgs e)
        {
            lastSelectedPage = e.PageIndex;
        }

        /// <summary>
        /// Manage "HyperlinkClick" event of the lblNoServers.
        /// </summary>
        private void LblNoServers_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                // The dialog opens only when the hosting form is FrmMain, and any exception is
                // logged rather than propagated to the click handler's caller.
                FrmMain frmMain = ParentForm as FrmMain;
                if (frmMain != null)
                    using (PopupManageVolumeLicenseServers frmManageVolumeLicenseServers = new PopupManageVolumeLicenseServers(frmMain))
                        PopupManager.ShowModal(TopLevelControl as Form, frmManageVolumeLicenseServers);
            }
            catch (Exception ex)
            {
                Logger.LogException("The Manage Volume License Servers dialog encountered error: {0}", ex.Message);
            }
        }
        #endregion
    }
}
