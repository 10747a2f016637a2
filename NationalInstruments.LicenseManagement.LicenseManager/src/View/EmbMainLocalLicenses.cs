/*
 * Fills a tree grid with the licenses found on the machine and lets the user act on them. The
 * constructor builds a flat list of TreeNode records, each given its parent row, and binds it as
 * the tree's data source. Supplemental license files go in first (header, file, license,
 * associated main license), then products (product, category, family, main license). Showing the
 * view and changing the selection refresh the parent form's Deactivate button. A right-click
 * builds a context menu from the row's activatable and uninstall data, and the status column's
 * info icon opens a modal popup built from per-license labels. Activate, and confirmed deactivate
 * or uninstall, finish by asking a hosting FrmMain to reload.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.LicenseManager.Controls;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using NationalInstruments.LicenseManagement.UI.Properties;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    /// <summary>
    /// View displayed under the "Local Licenses" tab, that shows what licenses
    /// and supplemental license files are on the machine.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal partial class EmbMainLocalLicenses : EmbMainView
    {
        #region Constants

        /// <summary>
        /// Given to the subscription notice panel as the event name for its hyperlink, in the
        /// constructor.
        /// </summary>
        private const string CeipPageName = "IXRIDEX Local Licenses Page";

        #endregion Constants

        #region Local types

        /// <summary>
        /// One row of the tree, holding everything the menu, the info popup and the action buttons
        /// read, so they never query the engine themselves; its properties are only set in the
        /// constructor, so a row is a snapshot taken at load time.
        /// </summary>
        private class TreeNode : LicenseStatusTreeNode
        {
            /// <summary>
            /// Grouping rows (the custom licenses header, products, categories) pass only parent
            /// and text, so they have no status, no expiration, no activatable and are not
            /// uninstallable; a null parent makes a root row.
            /// </summary>
            public TreeNode(TreeNode parent, string text, LicensingStatus? status = null, DateTimeOffset? expiration = null, bool uninstallable = false, ILicenseFile licenseFile = null, IActivatable activatable = null, string serialNumber = null)
                : base(parent, text, status)
            {
                // Localizer.Format gives an empty string for a missing expiration; a past one keeps
                // its date, which the info popup shows as the expiry date.
                ExpirationDisplayString = Localizer.Format(expiration, Localizer.FormatStringMonthDayYear);

                // The raw value is kept so the info popup can tell a missing date from a present one.
                Expiration = expiration;
                IsUninstallable = uninstallable;
                LicenseFile = licenseFile;
                Activatable = activatable;
                SerialNumber = serialNumber;
            }

            /// <summary>
            /// Bound by name through colExpiration's FieldName, as Status, SerialNumber and Name
            /// are bound by the other columns, so renaming any of these properties breaks its
            /// column.
            /// </summary>
            public string ExpirationDisplayString { get; private set; }
            /// <summary>
            /// CreateLabelForInfoPopup tests this for null to choose between the "not started" or
            /// "unactivated" text and the date-based text.
            /// </summary>
            public DateTimeOffset? Expiration { get; private set; }
            /// <summary>
            /// Copied from the file's IsInstalledByUser onto the file row and every row below it,
            /// so Uninstall is offered on any of them and always removes the whole file.
            /// </summary>
            public bool IsUninstallable { get; private set; }
            /// <summary>
            /// Set only on rows built from supplemental license files; Uninstall uses its Filename
            /// and its license list.
            /// </summary>
            public ILicenseFile LicenseFile { get; private set; }
            /// <summary>
            /// Set only for families and main licenses that implement IActivatable; it drives the
            /// Activate, Reactivate and Deactivate menu items, the Deactivate button and the
            /// evaluation-extension sentence.
            /// </summary>
            public IActivatable Activatable { get; private set; }
            public string SerialNumber { get; private set; }
        }

        /// <summary>
        /// Receives the row the menu was opened on, captured when the menu is built, so the action
        /// targets that row even if the selection changes before the click.
        /// </summary>
        private delegate void ContextMenuOptionHandler(object sender, EventArgs e, TreeNode node);

        #endregion Local types

        #region Constructors

        public EmbMainLocalLicenses(Control parent)
            : base(parent)
        {
            InitializeComponent();
            // The tree is made to finish initializing before the image list, column icon and data
            // source are set below.
            treeList.ForceInitialize();

            // Runs after InitializeComponent so the controls it localizes already exist.
            Localizer.LocalizeUserControl(this);

            // Set some data that depends on runtime information that can't be done at design time.
            subscriptionNoticePanel.CeipHyperlinkEventName = CeipPageName;

            // Set up the combo boxes
            Repository.ConfigureEnumComboBox<LicensingStatus>(icboLicenseStatus, false);

            // Set up the tree columns
            treeList.SelectImageList = Repository.ImageCollection;
            // The status column shows an info icon on rows where ShouldShowStatusInfoIcon returns
            // true, and a click on it calls InfoClicked with that row.
            treeList.ConfigureColumnIcon(colStatus, false, ShouldShowStatusInfoIcon, Resources.Info, Resources.InfoHover, InfoClicked);

            // Load the local licenses
            LoadLocalLicenses();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Null unless exactly one row is selected, so an empty or multiple selection yields no
        /// Deactivate button.
        /// </summary>
        private TreeNode SelectedTreeNode
        {
            get
            {
                if (treeList.Selection.Count != 1)
                {
                    return null;
                }

                return GetTreeNode(treeList.Selection[0]);
            }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Used for the parent form's Deactivate button, which UpdateActionButtons only shows when
        /// the single selected row is deactivatable.
        /// </summary>
        public void DeactivateSelectedNode()
        {
            DeactivateNode(SelectedTreeNode);
        }

        #endregion Public methods

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Refreshes the parent form's action buttons so they match this view's current selection
        /// each time it is shown.
        /// </summary>
        protected override void OnShow()
        {
            UpdateActionButtons();
        }

        /// <summary>
        /// Builds one localized menu item bound to the given row; if setting it up throws, the item
        /// is disposed and the exception rethrown, and it is added to the menu only after setup
        /// succeeds.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "TreeListMenu is the class that is being used to display a context menu.")]
        private static void AddContextMenuOption(TreeListMenu menu, TreeNode node, string label, ContextMenuOptionHandler menuOptionHandler)
        {
            // The label is a resource key, not display text.
            DevExpress.Utils.Menu.DXMenuItem menuItem = new DevExpress.Utils.Menu.DXMenuItem(Localizer.GetString(label));

            try
            {
                menuItem.Appearance.Font = new System.Drawing.Font("Segoe UI", 10);
                menuItem.Click += (sender, e) => menuOptionHandler(sender, e, node);
                menuItem.Tag = node;
                menuItem.Image = null; // menu doesn't handle images correctly
            }
            catch
            {
                menuItem.Dispose();
                throw;
            }

            menu.Items.Add(menuItem);
        }

        /// <summary>
        /// Create an appropriately formatted label for use in a popup
        /// </summary>
        /// <param name="licenseName">License name, excluding any version information</param>
        /// <param name="licenseNode">Tree node containing the information about the current offline licensing entity </param>
        /// <returns>A label containing the information found in the licenseNode</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Object is handed off and disposed of elsewhere")]
        private static IxridexLabelControl CreateLabelForInfoPopup(string licenseName, TreeNode licenseNode)
        {
            // Docked to the top with vertical auto-size so several labels stack in the popup, each
            // with bottom padding.
            IxridexLabelControl content = new IxridexLabelControl()
            {
                AllowHtmlString = true,
                AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical,
                Dock = DockStyle.Top,
                ResourceLookupString = "Global.EmptyString",
                Padding = new Padding() { Bottom = 8 },
            };

            // Starts null; concatenating onto null acts as empty, and if there is neither a name
            // nor a matching status the label text stays null.
            string text = null;
            var sentenceSeparator = " ";
            if (!string.IsNullOrEmpty(licenseName))
            {
                // Example: an Evaluation row named "X" whose activatable can extend gives
                // "<b><u>X</b></u>\n", then the expires-on sentence, a space, and the extension
                // sentence.
                text += string.Format("<b><u>{0}</b></u>\n", licenseName);
            }

            // Rows without a status, such as associated main-license rows, get only the name line.
            if (licenseNode.Status.HasValue)
            {
                switch (licenseNode.Status.Value)
                {
                    case LicensingStatus.Evaluation:
                        text += Localizer.GetFormattedString("Popup.EvaluationExpiresOn", licenseNode.ExpirationDisplayString);
                        if (licenseNode.Activatable != null && licenseNode.Activatable.CanExtendEvaluation)
                        {
                            text += sentenceSeparator + Localizer.GetString("Popup.EvaluationExtentionAvailable");
                        }

                        break;
                    // With an expiration present, only the extension sentence can be added, and it
                    // then starts with the separator space.
                    case LicensingStatus.NotActivated:
                        if (!licenseNode.Expiration.HasValue)
                        {
                            text += Localizer.GetString("Popup.EvaluationNotStarted");
                        }

                        if (licenseNode.Activatable != null && licenseNode.Activatable.CanExtendEvaluation)
                        {
                            text += sentenceSeparator + Localizer.GetString("Popup.EvaluationExtentionAvailable");
                        }

                        break;
                    // No expiration means the license was never activated; a date means it ran out
                    // on that date.
                    case LicensingStatus.Unusable:
                        if (!licenseNode.Expiration.HasValue)
                        {
                            text += Localizer.GetString("Popup.LicenseUnactivated");
                        }
                        else
                        {
                            text += Localizer.GetFormattedString("Popup.LicenseExpiredOn", licenseNode.ExpirationDisplayString);
                        }

                        break;
                    // Other statuses add nothing beyond the name line.
                    default:
                        break;
                }
            }

            content.Text = text;
            return content;
        }

        #endregion Overrides

        #region Private methods - Populate TreeList

        /// <summary>
        /// Creates the custom licenses header lazily, so it appears only when at least one file
        /// exists. Files are sorted by type, then by filename ignoring case, and licenses by name
        /// with the newest version first. Parents are always added before their children.
        /// </summary>
        private static void AddSupplementalLicenses(List<TreeNode> nodes)
        {
            TreeNode filesNode = null;
            foreach (ILicenseFile licenseFile in LicensingEngine.SupplementalLicenseFiles
                .OrderBy(item => item.LicenseFileType)
                .ThenBy(item => item.Filename, StringComparer.CurrentCultureIgnoreCase))
            {
                if (null == filesNode)
                {
                    filesNode = new TreeNode(null, Localizer.GetString("Global.CustomLicenses"));
                    nodes.Add(filesNode);
                }

                // Every row under this file shares the file's flag and LicenseFile, so Uninstall
                // from a license row still removes the whole file.
                var uninstallable = licenseFile.IsInstalledByUser;
                var fileNode = new TreeNode(
                    filesNode,
                    Localizer.Format("{0} <color=gray>({1})</color>", Repository.GetDisplayString(licenseFile.LicenseFileType), licenseFile.Filename),
                    uninstallable: uninstallable,
                    licenseFile: licenseFile);
                nodes.Add(fileNode);

                foreach (var license in licenseFile.Licenses
                    .OrderBy(item => item.SortableName)
                    .ThenByDescending(item => item.SortableVersion))
                {
                    // License rows from files get status and expiration but no activatable, so
                    // they never offer Activate or Deactivate and have no serial number.
                    TreeNode licenseNode = new TreeNode(
                        fileNode,
                        license.DisplayString,
                        status: license.Status,
                        expiration: license.Expiration,
                        uninstallable: uninstallable,
                        licenseFile: licenseFile);
                    nodes.Add(licenseNode);

                    foreach (var mainLicense in license.AssociatedMainLicenses
                        .OrderBy(item => item.SortableName)
                        .ThenByDescending(item => item.SortableVersion))
                    {
                        // Associated main-license rows carry no status, so they show no info icon.
                        nodes.Add(new TreeNode(
                            licenseNode,
                            mainLicense.DisplayString,
                            uninstallable: uninstallable,
                            licenseFile: licenseFile));
                    }
                }
            }
        }

        /// <summary>
        /// Builds product, category and entity levels; categories follow the order of their key and
        /// each entity goes to the family or main-license builder by its runtime type.
        /// </summary>
        private static void AddProductLicenses(List<TreeNode> nodes)
        {
            // Start by iterating the products
            foreach (var product in LicensingEngine.Products
                .OrderBy(product => product.SortableName)
                .ThenByDescending(product => product.SortableVersion))
            {
                var productNode = new TreeNode(null, product.DisplayString);
                nodes.Add(productNode);

                // Group all licensing entities in a product by category
                foreach (var licensingEntityGrouping in product.LicensingEntities
                    .GroupBy(item => item.Category).OrderBy(item => item.Key))
                {
                    var categoryNode = new TreeNode(productNode, Repository.GetDisplayString(licensingEntityGrouping.Key));
                    nodes.Add(categoryNode);

                    foreach (ILicensingEntity licensingEntity in licensingEntityGrouping
                        .OrderBy(item => item.SortableName).ThenByDescending(item => item.SortableVersion))
                    {
                        if (licensingEntity is IFamily)
                        {
                            AddFamilyLicenses(licensingEntity as IFamily, categoryNode, nodes);
                        }
                        else if (licensingEntity is IMainLicense)
                        {
                            AddMainLicense(licensingEntity as IMainLicense, categoryNode, nodes);
                        }
                        else
                        {
                            // An entity of any other type is logged and left out of the tree.
                            Logger.AssertMessage("Unknown ILicensingEntity [{0}]", licensingEntity.GetType().Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A family that does not implement IActivatable gets a null expiration, serial number and
        /// activatable, so it offers no activation items; its licenses become its children.
        /// </summary>
        private static void AddFamilyLicenses(IFamily family, TreeNode parentNode, List<TreeNode> nodes)
        {
            var activatable = family as IActivatable;
            var node = new TreeNode(
                parentNode,
                family.DisplayString,
                status: family.StatusFamilyOnly,
                expiration: activatable?.ExpirationDisplayDate,
                activatable: activatable,
                serialNumber: activatable?.SerialNumber);
            nodes.Add(node);

            foreach (var license in family.Licenses.OrderBy(lic => lic.SortableName)
                .ThenByDescending(lic => lic.SortableVersion))
            {
                AddMainLicense(license, node, nodes);
            }
        }

        /// <summary>
        /// The status is not taken as reported but passed through ComputeLicenseNodeStatus first.
        /// </summary>
        private static void AddMainLicense(IMainLicense license, TreeNode parentNode, List<TreeNode> nodes)
        {
            var activatable = license as IActivatable;
            nodes.Add(new TreeNode(
                parentNode,
                license.DisplayString,
                status: ComputeLicenseNodeStatus(license, activatable),
                expiration: activatable?.ExpirationDisplayDate,
                activatable: activatable,
                serialNumber: activatable?.SerialNumber));
        }

        // This is needed because some products report unstarted or expired evaluations
        // as evaluations instead of as not activated.
        private static LicensingStatus ComputeLicenseNodeStatus(IMainLicense license, IActivatable activatable)
        {
            var status = license.StatusLicenseOnly;
            // Example: a reported Evaluation whose display date was yesterday, or is null, becomes
            // NotActivated; one ending next week stays Evaluation; a license that is not
            // IActivatable keeps whatever it reports.
            if (status == LicensingStatus.Evaluation
                && null != activatable
                && (null == activatable.ExpirationDisplayDate
                    || activatable.ExpirationDisplayDate < DateTimeOffset.Now))
            {
                status = LicensingStatus.NotActivated;
            }

            return status;
        }

        #endregion Private methods - Populate TreeList

        #region Private methods

        /// <summary>
        /// Rebuilds the whole list; supplemental files are added ahead of products in the list
        /// bound to the tree.
        /// </summary>
        private void LoadLocalLicenses()
        {
            // Get the categories grouped by the products
            var nodes = new List<TreeNode>();
            AddSupplementalLicenses(nodes);
            AddProductLicenses(nodes);

            treeList.DataSource = nodes;
            treeList.ExpandToLevel(1);
            treeList.BestFitColumns();

            // Clears any selection left after binding, so the action buttons start with no row
            // selected.
            treeList.Selection.Clear();
        }

        /// <summary>
        /// Maps a tree node back to the record it was bound to; the result is null when the record
        /// is not a TreeNode.
        /// </summary>
        private TreeNode GetTreeNode(TreeListNode devExpressNode)
        {
            return treeList.GetDataRecordByNode(devExpressNode) as TreeNode;
        }

        /// <summary>
        /// Returns null when the hit test returns no information.
        /// </summary>
        private TreeListNode GetTreeListNodeAtPoint(System.Drawing.Point location)
        {
            var hit = treeList.CalcHitInfo(location);
            if (null == hit)
            {
                return null;
            }

            return hit.Node;
        }

        /// <summary>
        /// Returns whether any item was added; false makes the handler suppress the menu. Example:
        /// an activated, deactivatable license gets Reactivate and Deactivate; a row in a
        /// user-installed file gets only Uninstall.
        /// </summary>
        private bool PopulateContextMenu(TreeListMenu menu, TreeNode node)
        {
            bool allowMenu = false;
            if (node == null)
            {
                return allowMenu;
            }

            // Removes whatever items the menu already had before adding this row's options.
            menu.Items.Clear();

            if (node.Activatable != null)
            {
                if (node.Activatable.IsActivatable)
                {
                    if (node.Activatable.IsActivated)
                    {
                        // Reactivate and Activate share the same handler and differ only in their
                        // label.
                        AddContextMenuOption(menu, node, "EmbMainLocalLicenses.menuReactivate", ActivateMenuItemClick);
                        allowMenu = true;
                    }
                    else
                    {
                        AddContextMenuOption(menu, node, "EmbMainLocalLicenses.menuActivate", ActivateMenuItemClick);
                        allowMenu = true;
                    }
                }

                if (node.Activatable.IsDeactivatable)
                {
                    AddContextMenuOption(menu, node, "EmbMainLocalLicenses.menuDeactivate", DeactivateMenuItemClick);
                    allowMenu = true;
                }
            }

            if (node.IsUninstallable)
            {
                AddContextMenuOption(menu, node, "EmbMainLocalLicenses.menuUninstall", UninstallMenuItemClick);
                allowMenu = true;
            }

            return allowMenu;
        }

        private void DeactivateNode(TreeNode node)
        {
            // The confirmation lists the display name of what will be deactivated, and nothing
            // changes unless the user answers Yes.
            var result = PopupManager.PopupConfirmation(ParentForm, "Popup.Deactivate.Title", "Popup.Deactivate.Message", node.Activatable.DeactivatableLicensesDisplayName);
            if (result == DialogResult.Yes)
            {
                node.Activatable.Deactivate();
                var frmMain = ParentForm as FrmMain;

                if (frmMain != null)
                {
                    frmMain.Reload();
                }
            }
        }

        /// <summary>
        /// Only two states exist, None or Deactivate; outside a FrmMain this does nothing, and any
        /// exception is logged instead of thrown.
        /// </summary>
        private void UpdateActionButtons()
        {
            try
            {
                FrmMain.ActionButtons actions = FrmMain.ActionButtons.None;
                var frmMain = ParentForm as FrmMain;

                if (frmMain == null)
                {
                    return;
                }

                var node = SelectedTreeNode;
                if (node != null && node.Activatable != null && node.Activatable.IsDeactivatable)
                {
                    actions = FrmMain.ActionButtons.Deactivate;
                }

                frmMain.ShowActionButtons(actions);
            }
            catch (Exception e)
            {
                Logger.LogException("An exception has occured while updating the action buttons in local licenses view: {0}", e);
            }
        }

        private bool ShouldShowStatusInfoIcon(TreeListNode node)
        {
            // Reads the bound Status cell; grouping rows have none, so they never show the icon.
            var status = node[colStatus] as LicensingStatus?;
            if (!status.HasValue)
            {
                return false;
            }

            return status.Value == LicensingStatus.Unusable
                || status.Value == LicensingStatus.Evaluation
                || status.Value == LicensingStatus.NotActivated;
        }

        /// <summary>
        /// Climbs to the root row for the popup's heading, which for supplemental rows is the
        /// custom licenses header.
        /// </summary>
        private void InfoClicked(TreeListNode node)
        {
            try
            {
                var productNode = node.ParentNode;
                if (productNode != null)
                {
                    while (productNode.ParentNode != null)
                    {
                        productNode = productNode.ParentNode;
                    }
                }

                var productTreeNode = GetTreeNode(productNode);
                var licenseTreeNode = GetTreeNode(node);

                var product = productTreeNode.Name;
                var licenseInformation = licenseTreeNode.Name;
                var image = (Repository.ImageCollection as DevExpress.Utils.ImageCollection).Images[licenseTreeNode.ImageIndex];
                var labels = new List<IxridexLabelControl>();

                // A row with children gets one label per direct child that has no children of its
                // own, each headed with that child's name; example: a family with three license
                // rows gives three labels. A leaf row gets a single label without a name line.
                if (node.HasChildren)
                {
                    foreach (var item in node.Nodes.Where(treeListNode => !treeListNode.HasChildren))
                    {
                        var childNode = GetTreeNode(item);
                        labels.Add(CreateLabelForInfoPopup(childNode.Name, childNode));
                    }
                }
                else
                {
                    labels.Add(CreateLabelForInfoPopup(null, licenseTreeNode));
                }

                // The popup is shown modally and disposed once it closes.
                using (PopupLocalLicenseInformation popUp = new PopupLocalLicenseInformation(product, image, licenseInformation, labels))
                {
                    PopupManager.ShowModal(ParentForm, popUp);
                }
            }
            catch (Exception e)
            {
                Logger.LogException("The info clicked event handler for the local licenses tree list encountered error: {0}", e);
            }
        }

        #endregion Private methods

        #region Private event handlers

        private void FindPanel_FindValueChanged(object sender, Controls.FindPanel.FindValueChangedEventArgs e)
        {
            try
            {
                // The typed text becomes the tree's find filter, which the designer limits to the
                // Name field.
                treeList.SetFindFilterValue(e.FindValue);
            }
            catch (Exception ex)
            {
                Logger.LogException("The find value changed event handler for the local licenses tree list encountered error: {0}", ex);
            }
        }

        private void TreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // A click on empty space gives a null row, and PopulateContextMenu then suppresses the
            // menu.
            var node = GetTreeNode(e.HitInfo?.Node);

            e.Allow = PopulateContextMenu(e.Menu, node);
        }

        private void ActivateMenuItemClick(object sender, EventArgs e, TreeNode node)
        {
            try
            {
                // Also used for reactivation; on success the parent form is asked to reload, and
                // errors are only logged.
                node.Activatable.Activate();
                var frmMain = ParentForm as FrmMain;

                if (frmMain != null)
                {
                    frmMain.Reload();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("The Activate context menu event handler for the local licenses tree list encountered error: {0}", ex);
            }
        }

        private void DeactivateMenuItemClick(object sender, EventArgs e, TreeNode node)
        {
            try
            {
                DeactivateNode(node);
            }
            catch (Exception ex)
            {
                Logger.LogException("The Deactivate context menu event handler for the local licenses tree list encountered error: {0}", ex);
            }
        }

        /// <summary>
        /// Only rows carrying a LicenseFile can uninstall; the confirmation lists every license in
        /// that file, and the whole file is removed by filename.
        /// </summary>
        private void UninstallMenuItemClick(object sender, EventArgs e, TreeNode node)
        {
            try
            {
                if (node.LicenseFile != null)
                {
                    var result = PopupManager.PopupConfirmation(ParentForm, "Popup.Uninstall.Title", "Popup.Uninstall.Message", node.LicenseFile.Licenses.Select(item => item.DisplayString));

                    if (DialogResult.Yes == result)
                    {
                        LicenseManager.Common.InstallLicenseFile.Uninstall(node.LicenseFile.Filename);
                        var frmMain = ParentForm as FrmMain;

                        if (frmMain != null)
                        {
                            frmMain.Reload();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("The Uninstall context menu event handler for the local licenses tree list encountered error: {0}", ex);
            }
        }

        /// <summary>
        /// Keeps the Deactivate button in step with the selection.
        /// </summary>
        private void TreeList_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionButtons();
        }

        #endregion Private event handlers
    }
}
