/*
 * Shows one network license server: a sidebar with the server name, service ID, administrator
 * contact details, the local user and computer and, once known, the client's groups, next to a
 * searchable tree of the server's licenses. The constructor fills the sidebar from cached server
 * values, then starts a chain that queries the server on a pool thread, invokes the loaded
 * callback on the UI thread, waits on a pool thread until Load or dispose sets viewLoaded, and
 * applies the results on the UI thread. The serverDataCalculated and serverDown flags link that
 * chain to the wait overlay and to empty-area drawing. Block and unblock requests from the context
 * menu and the public methods all go through DisableNode and EnableNode.
 */
using DevExpress.Utils.Menu;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using static NationalInstruments.LicenseManagement.LicenseManager.Controls.ScrollableLabelList;
using NationalInstruments.LicenseManagement.UI.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.LicenseManager.View;

[ExcludeFromCodeCoverage]
internal partial class EmbMainNetworkLicensesServer : UI.Controls.IxridexUserControl, ITabTextProvider
{
    /// <summary>
    /// Static, so every instance shares it: a splitter move in one view is stored here and applied
    /// when any view becomes visible. Zero means no move yet, and the designer's position of 175 is
    /// kept.
    /// </summary>
    static int globalSplitterPosition;

    readonly IServer server;
    /// <summary>
    /// Set by Load, or by dispose, to release the loading chain; the chain disposes it after its
    /// wait returns.
    /// </summary>
    readonly ManualResetEventSlim viewLoaded = new();
    /// <summary>
    /// Set to null on dispose, and invoked with ?., so a chain that finishes after disposal skips
    /// the callback.
    /// </summary>
    Action serverLoadedCallback;

    /// <summary>
    /// Written on a pool thread when the server query returns; VisibleChanged reads it to decide
    /// whether to show the wait overlay.
    /// </summary>
    bool serverDataCalculated;
    /// <summary>
    /// Set only when the query reports that the server could not be contacted; it makes the empty
    /// tree area paint a message.
    /// </summary>
    bool serverDown;

    /// <summary>
    /// Editor for the Model column, filled in the constructor with the values of the Engine.Model
    /// enum.
    /// </summary>
    IxridexImageComboBoxEdit.IxridexRepositoryItemImageComboBox icboModel;

    public EmbMainNetworkLicensesServer(IServer server, Action serverLoadedCallback)
    {
        InitializeComponent();
        // Forces the tree list to finish initializing so that the column and repository setup
        // below applies before it is first shown.
        treeList.ForceInitialize();

        this.server = server;
        this.serverLoadedCallback = serverLoadedCallback;
        // Runs on dispose, so the callback invocation in the chain below finds null.
        CallOnDispose(() => this.serverLoadedCallback = null);

        Localizer.LocalizeUserControl(this);

        Common.Repository.ConfigureEnumComboBox<Engine.Model>(icboModel, false);
        treeList.SelectImageList = Common.Repository.ImageCollection;

        // Puts an info icon only in rows whose InUse cell holds a value; a click on it calls
        // InfoClicked with that row.
        treeList.ConfigureColumnIcon(colInUse, true, node => node[colInUse] is not null, UI.Properties.Resources.Info, UI.Properties.Resources.InfoHover, InfoClicked);

        // Cached values show at once, so the sidebar is not empty while the server query runs.
        LoadCachedServerData();

        // On dispose, set the ManualResetEventSlim so that the calculation task does not block any threads
        CallOnDispose(() => viewLoaded.Set());

        // The wait sits on a pool thread so the UI thread is never blocked while Load is pending;
        // only the first and third steps run off the UI thread.
        _ = Task.Factory.StartNew(() =>
        {
            // Query the server for information to populate the UI.
            ServerUIData serverData = ServerUIData.LoadServerData(this.server);
            // Set before the task completes, so a VisibleChanged that comes after this skips the
            // wait overlay.
            serverDataCalculated = true;
            return serverData;
        }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default)

        .ContinueWith(task =>
        {
            // Runs through the synchronization context of the thread that built the control.
            this.serverLoadedCallback?.Invoke();
            return task.Result;
        }, TaskScheduler.FromCurrentSynchronizationContext())

        .ContinueWith(task =>
        {
            // Returns once Load or dispose has set the event.
            viewLoaded.Wait();
            viewLoaded.Dispose();
            return task.Result;
        }, TaskScheduler.Default)

        .ContinueWith(task => LoadUpdatedServerData(task.Result), TaskScheduler.FromCurrentSynchronizationContext());
    }

    #region ITabTextProvider Implementation

    string ITabTextProvider.TabText => server.DisplayName;

    #endregion

    /// <summary>
    /// Yields a node only when exactly one row is selected; no selection or a multiple selection
    /// gives null.
    /// </summary>
    TreeNode SelectedTreeNode =>
        treeList.Selection.Count == 1 ? GetTreeNode(treeList.Selection[0]) : null;

    public void DisableSelectedNode()
    {
        DisableNode(this.SelectedTreeNode);
    }

    public void EnableSelectedNode()
    {
        EnableNode(this.SelectedTreeNode);
    }

    /// <summary>
    /// Chooses the buttons from the selected row: Enable for a Blocked row with a Model, Disable
    /// for any other row with a Model, and None when there is no single row or no Model. Outside a
    /// FrmMain host it does nothing, and errors are logged rather than thrown.
    /// </summary>
    public void UpdateActionButtons()
    {
        try
        {
            if (ParentForm is not FrmMain frmMain)
            {
                return;
            }

            FrmMain.ActionButtons actionButtons = FrmMain.ActionButtons.None;

            TreeNode node = SelectedTreeNode;

            if (node is not null)
            {
                if (node.Model is not null)
                {
                    actionButtons = node.BlockStatus == Engine.BlockStatus.Blocked ?
                        FrmMain.ActionButtons.Enable : FrmMain.ActionButtons.Disable;
                }
            }

            frmMain.ShowActionButtons(actionButtons);
        }
        catch (Exception ex)
        {
            Logger.LogException("An exception has occured while updating the action buttons in network servers view: {0}", ex);
        }
    }

    #region Protected/Delegate Functions

    delegate void ContextMenuOptionHandler(object sender, EventArgs e, TreeNode node);

    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "TreeListMenu is the class that is being used to display a context menu.")]
    static void AddContextMenuOption(TreeListMenu menu, TreeNode node, string label, ContextMenuOptionHandler menuOptionHandler)
    {
        DXMenuItem menuItem = new DXMenuItem(Localizer.GetString(label));
        try
        {
            // call the ContextMenuOptionHandler delegate, passing the node to its parameters, when the menu is clicked
            menuItem.Click += (sender, e) => menuOptionHandler(sender, e, node);
            menuItem.Tag = node;
            menuItem.Image = null; // override the set images in the menu
        }
        catch
        {
            menuItem.Dispose();
            throw;
        }

        menu.Items.Add(menuItem);
    }

    void DisableNode(TreeNode node)
    {
        // The server call comes first, so the row's status and redraw change only when blocking
        // did not throw. After this a Blocked row offers Enable in its menu.
        server.BlockPackage(node.License.PackageName);

        node.BlockStatus = Engine.BlockStatus.Blocked;
        treeList.RefreshNode(GetTreeListNode(node));
    }

    void EnableNode(TreeNode node)
    {
        // Same order as DisableNode: the server must accept the unblock before the row shows
        // Unblocked.
        server.UnblockPackage(node.License.PackageName);

        node.BlockStatus = Engine.BlockStatus.Unblocked;
        treeList.RefreshNode(GetTreeListNode(node));
    }

    TreeListNode GetTreeListNodeAtPoint(System.Drawing.Point location)
    {
        // Converts a point in tree-list client coordinates to the row under it, or null when there
        // is no hit info.
        TreeListHitInfo info = treeList.CalcHitInfo(location);

        if (info is null)
        {
            return null;
        }

        return info.Node;
    }

    void DisableMenuItemClick(object sender, EventArgs e, TreeNode node)
    {
        try
        {
            this.DisableNode(node);
        }
        catch (Exception ex)
        {
            Logger.LogException("The Disable context menu event handler for the network licenses tree list encountered error: {0}", ex);
        }
    }

    void EnableMenuItemClick(object sender, EventArgs e, TreeNode node)
    {
        try
        {
            this.EnableNode(node);
        }
        catch (Exception ex)
        {
            Logger.LogException("The Enable context menu event handler for the network licenses tree list encountered error: {0}", ex);
        }
    }

    void TreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
        // Setting Allow to false suppresses the menu when no item was added.
        e.Allow = PopulateContextMenu(e.Menu, GetTreeNode(e.HitInfo?.Node));
    }

    bool PopulateContextMenu(TreeListMenu menu, TreeNode node)
    {
        bool allowMenu = false;
        // Clearing first drops the default items, so only the option added below can appear.
        menu.Items.Clear();

        if (node is not null)
        {
            // Rows without a Model get no menu, matching UpdateActionButtons.
            if (node.Model is not null)
            {
                if (node.BlockStatus == Engine.BlockStatus.Blocked)
                {
                    AddContextMenuOption(menu, node, "EmbMainNetworkLicensesServer.menuEnable", this.EnableMenuItemClick);
                    allowMenu = true;
                }
                else
                {
                    AddContextMenuOption(menu, node, "EmbMainNetworkLicensesServer.menuDisable", this.DisableMenuItemClick);
                    allowMenu = true;
                }
            }
        }

        return allowMenu;
    }

    TreeNode GetTreeNode(TreeListNode devExpressNode)
    {
        // Gives null when the row's record is not a TreeNode.
        return treeList.GetDataRecordByNode(devExpressNode) as TreeNode;
    }

    TreeListNode GetTreeListNode(TreeNode node)
    {
        // Finds the row by using the data object itself as its key.
        return treeList.FindNodeByKeyID(node);
    }

    void EmbMainNetworkLicensesServer_Load(object sender, EventArgs e)
    {
        // Releases the pool thread waiting in the constructor's chain.
        viewLoaded.Set();
    }

    void LoadCachedServerData()
    {
        lblServerName.Text = Localizer.GetFormattedString("Global.ServerName", server.DisplayName);
        SetServiceId(server.CachedServiceId);
        SetAdminInfo(server.CachedAdminInfo);
        // Client labels come from the local machine, not from the server.
        lblClientUsername.Text = Engine.SystemInformation.Username;
        lblClientComputerName.Text = Engine.SystemInformation.ComputerName;
    }

    void LoadUpdatedServerData(ServerUIData serverData)
    {
        // Dispose also sets viewLoaded, so this step can run after the control is gone.
        if (IsDisposed)
        {
            return;
        }

        // Remove the wait control
        UI.Controls.WaitControl.HideWaitControl(treeList);

        // Either set the UI values from the server data or keep the cached ones if the server could not be contacted
        if (serverData.CouldNotContactServer)
        {
            // Cached sidebar values stay; the refresh repaints the empty area, which now draws the
            // could-not-contact message.
            serverDown = true;
            treeList.Refresh();
            return;
        }

        // Each part is applied only when the query returned it; otherwise the cached value stays.
        if (serverData.ServiceId is not null)
        {
            SetServiceId(serverData.ServiceId);
        }
        if (serverData.AdminInfo is not null)
        {
            SetAdminInfo(serverData.AdminInfo);
        }
        if (serverData.Groups is not null)
        {
            SetGroupInfo(serverData.Groups, serverData.IsMemberOfGroups);
        }
        // The find panel is enabled again only here, so a server with no licenses leaves it
        // disabled after VisibleChanged disabled it.
        if (serverData.LicenseNodes.Any())
        {
            treeList.DataSource = serverData.LicenseNodes;
            treeList.ExpandToLevel(0);
            treeList.BestFitColumns();
            treeList.Selection.Clear();
            findPanel.Enabled = true;
        }
    }

    void SetServiceId(string serviceId)
    {
        lblServerServiceID.Text = Localizer.GetFormattedString("Global.ServerServiceID", serviceId);
        // A null or blank ID hides the whole row, not just its text.
        layoutServerServiceID.Visibility = string.IsNullOrWhiteSpace(serviceId) ? LayoutVisibility.Never : LayoutVisibility.Always;
    }

    void SetAdminInfo(IAdminInfo adminInfo)
    {
        lblAdministratorName.Text = adminInfo.Name;
        lblAdministratorPhone.Text = adminInfo.Phone;
        lblAdministratorEmail.Text = Localizer.GetFormattedString("Global.AdminEmailLink", adminInfo.Email);
        lblAdministratorUrl.Text = Localizer.GetFormattedString("Global.AdminUrlLink", adminInfo.Url);
        lblAdministratorUrl.ToolTip = adminInfo.Url;

        layoutAdministratorName.Visibility = string.IsNullOrWhiteSpace(adminInfo.Name) ? LayoutVisibility.Never : LayoutVisibility.Always;
        layoutAdministratorPhone.Visibility = string.IsNullOrWhiteSpace(adminInfo.Phone) ? LayoutVisibility.Never : LayoutVisibility.Always;
        layoutAdministratorEmail.Visibility = string.IsNullOrWhiteSpace(adminInfo.Email) ? LayoutVisibility.Never : LayoutVisibility.Always;
        layoutAdministratorUrl.Visibility = string.IsNullOrWhiteSpace(adminInfo.Url) ? LayoutVisibility.Never : LayoutVisibility.Always;
        // The "no info" row shows only when all four rows above are hidden, for example when name,
        // phone, email and URL are all blank.
        layoutAdministratorNoInfo.Visibility = (layoutAdministratorName.Visible ||
                                                layoutAdministratorPhone.Visible ||
                                                layoutAdministratorEmail.Visible ||
                                                layoutAdministratorUrl.Visible) ? LayoutVisibility.Never : LayoutVisibility.Always;
    }

    void SetGroupInfo(IEnumerable<LabelListItem> groups, bool isMemberOfGroups)
    {
        scrollableLabelListClientGroups.SetItems(groups, isMemberOfGroups, isMemberOfGroups);
        // These three items start hidden in the designer and are shown only once group data has
        // arrived.
        layoutClientGroupHeader.Visibility = LayoutVisibility.Always;
        layoutClientGroups.Visibility = LayoutVisibility.Always;
        layoutClientManage.Visibility = LayoutVisibility.Always;
        layoutControlSidebar.Refresh(); // Fixes a bug where the LayoutControl is not showing all of its LayoutItems after the group items are shown
    }

    #endregion

    #region Event Handlers

    void LblAdministratorEmail_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
    {
        try
        {
            // The link taken from the label text is launched; a failure is logged, not shown.
            ProcessUtils.LaunchUrl(e.Link);
        }
        catch (Exception ex)
        {
            Logger.LogException("The administrator email hyperlink event handler for the network licenses view encountered error: {0}", ex);
        }
    }

    void LblAdministratorUrl_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
    {
        try
        {
            ProcessUtils.LaunchUrl(e.Link);
        }
        catch (Exception ex)
        {
            Logger.LogException("The administrator hyperlink event handler for the network licenses view encountered error: {0}", ex);
        }
    }

    void LblClientManage_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
    {
        try
        {
            using PopupManageClient popup = new(server);
            // The popup is modal over the containing form and is disposed once it closes.
            PopupManager.ShowModal(FindForm(), popup);
        }
        catch (Exception ex)
        {
            Logger.LogException("The Manage Client dialog encountered error: {0}", ex);
        }
    }

    void SplitContainerControl_SplitterPositionChanged(object sender, EventArgs e)
    {
        globalSplitterPosition = splitContainerControl.SplitterPosition;
    }

    void EmbMainNetworkLicensesServer_VisibleChanged(object sender, EventArgs e)
    {
        try
        {
            if (Visible)
            {
                // Zero means no splitter move has been stored yet.
                if (globalSplitterPosition > 0)
                {
                    splitContainerControl.SplitterPosition = globalSplitterPosition;
                }

                // Shows the wait overlay until LoadUpdatedServerData hides it and applies the
                // data.
                if (!serverDataCalculated)
                {
                    findPanel.Enabled = false;
                    UI.Controls.WaitControl.ShowWaitControl(treeList, Localizer.GetString("Global.ContactingServer"));
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogException("The visible changed event handler for the network licenses view encountered error: {0}", ex.Message);
        }
    }

    void InfoClicked(TreeListNode node)
    {
        try
        {
            TreeNode treeNode = GetTreeNode(node);
            // Takes the image for the node's ImageIndex from the shared collection so the popup
            // matches the row icon.
            System.Drawing.Image image = (Common.Repository.ImageCollection as DevExpress.Utils.ImageCollection).Images[treeNode.ImageIndex];
            using PopupNetworkLicenseClientInformation popup = new(node, treeNode.License, image);
            PopupManager.ShowModal(ParentForm, popup);
        }
        catch (Exception ex)
        {
            Logger.LogException("The info clicked event handler for the network licenses tree list encountered error: {0}", ex);
        }
    }

    void FindPanel_FindValueChanged(object sender, FindPanel.FindValueChangedEventArgs e)
    {
        try
        {
            // Filters on the Name field, as set by FindFilterColumns.
            treeList.SetFindFilterValue(e.FindValue);
        }
        catch (Exception ex)
        {
            Logger.LogException("The find value changed event handler for the local licenses tree list encountered error: {0}", ex);
        }
    }

    void TreeList_CustomDrawEmptyArea(object sender, CustomDrawEmptyAreaEventArgs e)
    {
        try
        {
            if (serverDown)
            {
                // Default drawing runs first and the message is drawn over it.
                e.DefaultDraw();
                string message = Localizer.GetString("Global.CouldNotContactServer");
                // Center the text
                System.Drawing.Rectangle bounds = StringPainter.Default.Calculate(e.Graphics, e.Appearance, message, e.Bounds.Width).Bounds;
                // Centers the measured text: in a 500×200 area, text measuring 200×20 is shifted
                // by 150 and 90.
                bounds.Offset((e.Bounds.Width - bounds.Width) / 2, (e.Bounds.Height - bounds.Height) / 2);
                StringPainter.Default.DrawString(e.Cache, e.Appearance, message, bounds, DevExpress.Utils.TextOptions.DefaultOptionsCenteredWithEllipsis);
                // Create a rectangle slightly larger than the text to outline as separation between the text and TreeListControl rows at top.
                bounds.Inflate(36, 14);
                // Draw a border around the text
                using System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.WindowFrame);
                using System.Drawing.Pen pen = new(brush);
                e.Graphics.DrawRectangle(pen, bounds);
                // Marks the event handled so the tree list does not draw the area again over the
                // message.
                e.Handled = true;
            }
        }
        catch (Exception ex)
        {
            Logger.LogException("The custom draw empty area event handler for the network licenses tree list encountered error: {0}", ex);
        }
    }

    void TreeList_SelectionChanged(object sender, EventArgs e)
    {
        UpdateActionButtons();
    }

    #endregion
}
