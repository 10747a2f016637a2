using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using NationalInstruments.LicenseManagement.UI;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using UISettings = NationalInstruments.LicenseManagement.UI.Properties.Settings;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    /// <summary>
    /// The main window: a ribbon with one page per view (Product Summary, Local Licenses, Network
    /// Licenses) and the buttons of the program's actions, above the view of the selected page.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class FrmMain : IxridexForm
    {
        /// <summary>
        /// The view-dependent buttons; a view shows the ones that apply to its selection.
        /// </summary>
        [Flags]
        public enum ActionButtons
        {
            /// <summary>
            /// None hides all three buttons. The values are powers of two so that a view can
            /// combine them; for example, Disable | Enable is 6.
            /// </summary>
            None = 0,
            Deactivate = 1,
            Disable = 2,
            Enable = 4,
        }

        private RibbonControl ribbonControl;
        private IxridexRibbonPage pageProductSummary;
        private IxridexRibbonPage pageLocalLicenses;
        private IxridexRibbonPage pageNetworkLicenses;
        private IxridexBarButtonItem btnInstallLicenseFile;
        private IxridexBarButtonItem btnActivate;
        private IxridexBarButtonItem btnDeactivate;
        private IxridexBarButtonItem btnDisable;
        private IxridexBarButtonItem btnEnable;
        private IxridexBarButtonItem btnRefresh;
        private IxridexBarButtonItem btnManageServers;
        private IxridexBarButtonItem btnAbout;
        private IxridexBarButtonItem btnExit;
        private Panel panelViews;

        private EmbMainProductView embMainProductView;
        private EmbMainLocalLicenses embMainLocalLicenses;
        private EmbMainNetworkLicenses embMainNetworkLicenses;

        public FrmMain()
        {
            InitializeComponent();
            // This runs in the constructor, before the form is first shown. A Manual StartPosition
            // and the restored Bounds only take effect if they are set before the window appears.
            RestoreWindowBounds();
            // The views need panelViews and the ribbon's selected page, so they can only be
            // created after InitializeComponent.
            LoadViews();
        }

        /// <summary>
        /// Shows the buttons named by actionButtons and hides the other view-dependent ones.
        /// </summary>
        public void ShowActionButtons(ActionButtons actionButtons)
        {
            SetVisible(btnDeactivate, (actionButtons & ActionButtons.Deactivate) != 0);
            SetVisible(btnDisable, (actionButtons & ActionButtons.Disable) != 0);
            SetVisible(btnEnable, (actionButtons & ActionButtons.Enable) != 0);
        }

        /// <summary>
        /// Rebuilds every view from the engine and shows the one of the selected page again.
        /// </summary>
        public void Reload()
        {
            // The panel is laid out once, after all three views have been replaced, rather than
            // after each dispose and create.
            panelViews.SuspendLayout();
            try
            {
                // The old views are disposed before LoadViews overwrites the fields; disposing a
                // control also removes it from panelViews.
                embMainProductView?.Dispose();
                embMainLocalLicenses?.Dispose();
                embMainNetworkLicenses?.Dispose();
                LoadViews();
            }
            finally
            {
                panelViews.ResumeLayout();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base call raises FormClosing, where a handler may set Cancel. The bounds are
            // saved only when the close actually goes ahead.
            base.OnFormClosing(e);
            if (!e.Cancel)
            {
                SaveWindowBounds();
            }
        }

        private static void SetVisible(BarItem item, bool visible)
        {
            // Never takes the button off the ribbon entirely, rather than just greying it out.
            item.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void LoadViews()
        {
            embMainProductView = new EmbMainProductView(panelViews);
            embMainLocalLicenses = new EmbMainLocalLicenses(panelViews);
            // The network view is given two callbacks that turn the Refresh button off and back
            // on.
            embMainNetworkLicenses = new EmbMainNetworkLicenses(panelViews, () => btnRefresh.Enabled = false, () => btnRefresh.Enabled = true);
            // The view is chosen by the page that is currently selected, so the user stays on the
            // same page after a Reload.
            ShowSelectedView();
        }

        /// <summary>
        /// Hides every view but the one of the selected page, and shows that one with ShowView so
        /// it can set the action buttons.
        /// </summary>
        private void ShowSelectedView()
        {
            // Any page other than these two falls back to the product view, and so does no
            // selection at all.
            EmbMainView selected = ribbonControl.SelectedPage == pageLocalLicenses ? embMainLocalLicenses
                : ribbonControl.SelectedPage == pageNetworkLicenses ? (EmbMainView)embMainNetworkLicenses
                : embMainProductView;
            foreach (EmbMainView view in new EmbMainView[] { embMainProductView, embMainLocalLicenses, embMainNetworkLicenses })
            {
                if (view != null && view != selected)
                {
                    view.Hide();
                }
            }

            // The buttons are cleared first so that none from the previous view stay visible.
            ShowActionButtons(ActionButtons.None);
            selected?.ShowView();
        }

        /// <summary>
        /// This is the first read of the settings. An unreadable user.config is reported as a
        /// ConfigurationErrorsException whose inner exception names the file, the form that
        /// Program.RunApplication recovers from, whichever way the runtime reported it.
        /// </summary>
        private void RestoreWindowBounds()
        {
            try
            {
                RestoreWindowBoundsCore();
            }
            catch (TypeInitializationException ex) when (ex.InnerException is ConfigurationErrorsException inner)
            {
                // A failure in the settings' static initialisation arrives wrapped in a
                // TypeInitializationException. It is rethrown in the same shape as the direct
                // case.
                throw new ConfigurationErrorsException(inner.Message, inner);
            }
            catch (ConfigurationErrorsException ex) when (!(ex.InnerException is ConfigurationErrorsException))
            {
                // An exception that already has a ConfigurationErrorsException as its inner
                // exception is left to pass unchanged.
                throw new ConfigurationErrorsException(ex.Message, ex);
            }
        }

        private void RestoreWindowBoundsCore()
        {
            Rectangle? bounds = UISettings.Default.FrmMainBounds;
            // Stored bounds are used only while they still meet a screen, so a window saved on a
            // monitor since removed opens at the default place.
            if (bounds.HasValue && bounds.Value.Width > 0 && bounds.Value.Height > 0
                && Array.Exists(Screen.AllScreens, screen => screen.WorkingArea.IntersectsWith(bounds.Value)))
            {
                // Without Manual, the CenterScreen set in InitializeComponent would override the
                // restored Bounds.
                StartPosition = FormStartPosition.Manual;
                Bounds = bounds.Value;
            }

            if (UISettings.Default.FrmMainMaximized == true)
            {
                // Maximizing after Bounds has been set keeps the stored bounds as the size the
                // window restores to.
                WindowState = FormWindowState.Maximized;
            }
        }

        private void SaveWindowBounds()
        {
            try
            {
                UISettings.Default.FrmMainMaximized = WindowState == FormWindowState.Maximized;
                // When the window is not in the Normal state, Bounds holds the maximized or
                // minimized rectangle. RestoreBounds is stored instead, so the next start can
                // restore the normal size before maximizing.
                UISettings.Default.FrmMainBounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
                UISettings.Default.Save();
            }
            catch (ConfigurationException ex)
            {
                // A failed save is only logged, so closing still goes ahead.
                // ConfigurationException also covers ConfigurationErrorsException.
                Logger.LogException("The main window bounds could not be saved. Details: {0}", ex);
            }
        }

        /// <summary>
        /// Runs a button's action; an error is logged and reported, never passed to the message loop.
        /// </summary>
        private void RunAction(string actionName, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Logger.LogException("The " + actionName + " button of the main window encountered error: {0}", ex);
                PopupManager.PopupInformation(this, "Global.ErrorMessageCaption", "FrmMain.ErrorActionFailed");
            }
        }

        #region Event Handlers
        private void RibbonControl_SelectedPageChanged(object sender, EventArgs e)
        {
            ShowSelectedView();
        }

        private void BtnInstallLicenseFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("Install License File", () =>
            {
                InstallLicenseFile.Install(this);
                // The views are rebuilt only when Install returns; if it throws, Reload is skipped
                // and RunAction reports the error.
                Reload();
            });
        }

        private void BtnActivate_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("Activate", () =>
            {
                // If Localizer.Locale is null, the current UI culture is used.
                new UserInteractionHandler().ActivateAll(Localizer.Locale ?? System.Globalization.CultureInfo.CurrentUICulture, SourceOfActivation.Manual, null);
                Reload();
            });
        }

        private void BtnDeactivate_ItemClick(object sender, ItemClickEventArgs e)
        {
            // btnDeactivate is linked only on the Local Licenses page, so the action goes to the
            // local view.
            RunAction("Deactivate", () => embMainLocalLicenses.DeactivateSelectedNode());
        }

        private void BtnDisable_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Disable and Enable are linked only on the Network Licenses page.
            RunAction("Disable", () => embMainNetworkLicenses.DisableSelectedNetworkLicense());
        }

        private void BtnEnable_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("Enable", () => embMainNetworkLicenses.EnableSelectedNetworkLicense());
        }

        private void BtnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("Refresh", Reload);
        }

        private void BtnManageServers_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("Manage Servers", () =>
            {
                // The popup is disposed once the modal dialog returns.
                using (PopupManageVolumeLicenseServers popup = new PopupManageVolumeLicenseServers(this))
                {
                    PopupManager.ShowModal(this, popup);
                }
            });
        }

        private void BtnAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunAction("About", () =>
            {
                using (PopupAbout popup = new PopupAbout())
                {
                    PopupManager.ShowModal(this, popup);
                }
            });
        }

        private void BtnExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Close goes through OnFormClosing, so the bounds are saved just as when the window's
            // own close box is used.
            Close();
        }
        #endregion

        private IxridexBarButtonItem CreateButton(string name, Image largeImage, ItemClickEventHandler handler)
        {
            var button = new IxridexBarButtonItem
            {
                Name = name,
                ResourceLookupString = "FrmMain." + name,
                ResourceLookupStringHint = "FrmMain." + name + ".Hint",
            };
            button.Caption = Localizer.GetString(button.ResourceLookupString);
            button.LargeGlyph = largeImage;
            button.ItemClick += handler;
            // Each button is added to the ribbon's Items only once, and pages link to it. Refresh,
            // for example, is a single item with a single handler on all three pages.
            ribbonControl.Items.Add(button);
            return button;
        }

        private IxridexRibbonPage CreatePage(string name, params IxridexBarButtonItem[][] groups)
        {
            var page = new IxridexRibbonPage
            {
                Name = name,
                ResourceLookupString = "FrmMain." + name,
            };
            page.Text = Localizer.GetString(page.ResourceLookupString);
            // Each inner array becomes its own group, named by index; for example,
            // pageLocalLicensesGroup0 and pageLocalLicensesGroup1.
            for (int i = 0; i < groups.Length; i++)
            {
                var group = new IxridexRibbonPageGroup
                {
                    Name = name + "Group" + i,
                    ResourceLookupString = "Global.EmptyString",
                };
                foreach (var button in groups[i])
                {
                    group.ItemLinks.Add(button);
                }

                page.Groups.Add(group);
            }

            ribbonControl.Pages.Add(page);
            return page;
        }

        /// <summary>
        /// SelectedPageChanged is subscribed only after SelectedPage is set, so ShowSelectedView
        /// cannot run before the views exist. panelViews is added before ribbonControl so that the
        /// later-added ribbon docks first and takes the top, and the panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            ribbonControl = new RibbonControl();
            panelViews = new Panel();
            SuspendLayout();
            //
            // ribbonControl
            //
            ribbonControl.Name = "ribbonControl";
            ribbonControl.Dock = DockStyle.Top;
            btnInstallLicenseFile = CreateButton("btnInstallLicenseFile", UI.Properties.Resources.InstallLicense_24, BtnInstallLicenseFile_ItemClick);
            btnActivate = CreateButton("btnActivate", UI.Properties.Resources.Activate_32, BtnActivate_ItemClick);
            btnDeactivate = CreateButton("btnDeactivate", UI.Properties.Resources.Deactivate_32, BtnDeactivate_ItemClick);
            btnDisable = CreateButton("btnDisable", UI.Properties.Resources.Disable_32, BtnDisable_ItemClick);
            btnEnable = CreateButton("btnEnable", UI.Properties.Resources.Enable_32, BtnEnable_ItemClick);
            btnRefresh = CreateButton("btnRefresh", UI.Properties.Resources.Refresh_32, BtnRefresh_ItemClick);
            btnManageServers = CreateButton("btnManageServers", UI.Properties.Resources.ManageServers_24, BtnManageServers_ItemClick);
            btnAbout = CreateButton("btnAbout", UI.Properties.Resources.About_24, BtnAbout_ItemClick);
            btnExit = CreateButton("btnExit", UI.Properties.Resources.Exit_24, BtnExit_ItemClick);
            var general = new[] { btnRefresh, btnAbout, btnExit };
            pageProductSummary = CreatePage("pageProductSummary", new[] { btnInstallLicenseFile, btnActivate }, general);
            pageLocalLicenses = CreatePage("pageLocalLicenses", new[] { btnInstallLicenseFile, btnActivate, btnDeactivate }, general);
            pageNetworkLicenses = CreatePage("pageNetworkLicenses", new[] { btnManageServers, btnDisable, btnEnable }, general);
            ribbonControl.SelectedPage = pageProductSummary;
            ribbonControl.SelectedPageChanged += RibbonControl_SelectedPageChanged;
            //
            // panelViews
            //
            panelViews.Name = "panelViews";
            panelViews.Dock = DockStyle.Fill;
            //
            // FrmMain
            //
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(900, 600);
            MinimumSize = new Size(640, 480);
            Controls.Add(panelViews);
            Controls.Add(ribbonControl);
            Icon = UI.Properties.Resources.IXRIDEXMainIcon;
            Name = "FrmMain";
            ResourceLookupString = "Global.IXRIDEXFullName";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
