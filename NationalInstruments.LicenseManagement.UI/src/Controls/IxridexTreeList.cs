/*
 * Extends the DevExpress TreeList with fixed defaults, find-filter handling and an optional
 * clickable icon in one column. The constructor and the Create* factory overrides install option
 * objects whose constructors set the same defaults their DefaultValue attributes declare.
 * FilterNodes saves the set of expanded nodes when the find filter turns on and restores it when
 * the filter turns off. RaiseGetNodeDisplayValue highlights the first find match inside markup
 * text. The column icon is set up once through ConfigureColumnIcon; cell drawing records each
 * icon's rectangle per node, the mouse handlers test against those rectangles for hover and click,
 * and assigning DataSource clears them and expands every node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Common;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    [ToolboxItem(true)]
    [ExcludeFromCodeCoverage]
    public sealed class IxridexTreeList : TreeList, ICustomLocalizationProvider
    {
        public const int ImageIndexNoImage = -10000;

        private const string DefaultKeyFieldName = "Id";
        private const string DefaultParentFieldName = "ParentId";
        private const object DefaultRootValue = null;
        private const int DefaultRowHeight = 20;
        private const ShowButtonModeEnum DefaultShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;

        /// <summary>
        /// Whether the find filter was active at the end of the last FilterNodes call. FilterNodes
        /// compares it with the current state to detect the filter switching on or off.
        /// </summary>
        private bool previousFindFilterActive;
        /// <summary>
        /// Stays null until ConfigureColumnIcon is called. Every icon-related handler does nothing
        /// while it is null.
        /// </summary>
        private ColumnIconInfo customIconInfo;

        /// <summary>
        /// The nodes that were expanded just before the find filter switched on. The same set
        /// instance is handed to both expand-state operations.
        /// </summary>
        private readonly HashSet<TreeListNode> expandedNodeCache = new HashSet<TreeListNode>();

        public IxridexTreeList()
        {
            // With these keys a flat data source builds its hierarchy from the rows themselves: a
            // row's ParentId refers to another row's Id, and rows whose ParentId equals RootValue
            // (null) become roots.
            KeyFieldName = DefaultKeyFieldName;
            ParentFieldName = DefaultParentFieldName;
            RootValue = DefaultRootValue;
            RowHeight = DefaultRowHeight;
            ShowButtonMode = DefaultShowButtonMode;
        }
        
        [DefaultValue(DefaultKeyFieldName)]
        public new string KeyFieldName
        {
            get
            {
                return base.KeyFieldName;
            }

            set
            {
                base.KeyFieldName = value;
            }
        }

        [DefaultValue(DefaultParentFieldName)]
        public new string ParentFieldName
        {
            get
            {
                return base.ParentFieldName;
            }

            set
            {
                base.ParentFieldName = value;
            }
        }

        [DefaultValue(DefaultRootValue)]
        public new object RootValue
        {
            get
            {
                return base.RootValue;
            }

            set
            {
                base.RootValue = value;
            }
        }

        [DefaultValue(DefaultRowHeight)]
        public new int RowHeight
        {
            get
            {
                return base.RowHeight;
            }

            set
            {
                base.RowHeight = value;
            }
        }

        [DefaultValue(DefaultShowButtonMode)]
        public new ShowButtonModeEnum ShowButtonMode
        {
            get
            {
                return base.ShowButtonMode;
            }

            set
            {
                base.ShowButtonMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of tree levels (from the root level) in which node
        /// images should be absent
        /// </summary>
        [DefaultValue(0)]
        [Description("The number of tree levels (from the root level) in which node images should be absent")]
        public int LevelsWithoutImages { get; set; }

        public new object DataSource
        {
            get
            {
                return base.DataSource;
            }

            set
            {
                // The new data produces new nodes, so the old icon state no longer applies. That
                // state is the recorded icon rectangles, the hover node and any minimum width the
                // column grew to, and the next step resets all of it.
                base.DataSource = value;
                if (customIconInfo != null)
                {
                    customIconInfo.DataChangedReset();
                }

                // Every node starts expanded after each data source change.
                ExpandAll();
            }
        }

        /// <summary>Localizes all the strings defining the tree columns</summary>
        public void Localize()
        {
            // Only columns that implement ILocalizable are visited. Each caption is replaced by
            // the localized string for that column's lookup key.
            foreach (TreeListColumn column in Columns.OfType<ILocalizable>())
            {
                column.Caption = Localizer.GetString(((ILocalizable)column).ResourceLookupString);
            }
        }

        public void ConfigureColumnIcon(
            IxridexTreeListColumn column,
            bool alignRight,
            Func<TreeListNode, bool> shouldShowIcon,
            Image iconNormal,
            Image iconHover,
            Action<TreeListNode> clickHandler)
        {
            // The tree holds one icon configuration. The assertion expects this method to be
            // called at most once, and the next line replaces any earlier configuration.
            Logger.AssertNull(this.customIconInfo, "Should only configure the custom column icon once per tree");
            this.customIconInfo = new ColumnIconInfo(column, alignRight, shouldShowIcon, iconNormal, iconHover, clickHandler);
        }

        public void SetFindFilterValue(string findValue)
        {
            // Double quotes are removed and the whole value is wrapped in quotes, so it is
            // searched as one phrase. For example, ab "c becomes "ab c". A null or empty value
            // applies an empty filter.
            ApplyFindFilter(!string.IsNullOrEmpty(findValue) ? StringUtils.FormatInternal("\"{0}\"", findValue.Replace("\"", string.Empty)) : string.Empty);
            // Scrolls back to the top so the filtered results are shown from their first row.
            TopVisibleNodePixel = 0;
        }

        public override void FilterNodes()
        {
            // The snapshot must be taken before base.FilterNodes runs, because the filter options
            // expand nodes while filtering and the snapshot would then record that expanded state
            // instead of the user's.
            if (!previousFindFilterActive && IsFindFilterActive)
            {
                var operation = new GetExpandedNodesOperation(expandedNodeCache);
                NodesIterator.DoOperation(operation);
            }

            base.FilterNodes();

            // Restoring runs after the base call, once the filter is cleared. Nodes that were
            // collapsed before the search go back to collapsed.
            if (previousFindFilterActive && !IsFindFilterActive)
            {
                var operation = new SetExpandedNodesOperation(expandedNodeCache);
                NodesIterator.DoOperation(operation);
            }

            previousFindFilterActive = IsFindFilterActive;
        }

        protected override void RaiseCustomDrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            base.RaiseCustomDrawNodeCell(e);

            // Runs only for the configured icon column and only for nodes the shouldShowIcon
            // callback accepts. All other cells are drawn as usual.
            if (customIconInfo != null && Equals(e.Column, customIconInfo.Column) && customIconInfo.ShouldShowIcon(e.Node))
            {
                Image iconImage = Equals(e.Node, customIconInfo.CurrentIconHoverNode) ? customIconInfo.IconHover : customIconInfo.IconNormal;
                var cellBounds = e.Bounds;
                var textBounds = e.EditViewInfo.GetTextBounds();
                var textWidth = StringPainter.Default.Calculate(e.Graphics, e.Appearance, e.CellText, 0).Bounds.Width;
                // A right-aligned icon ends at the text area's right edge. Otherwise the icon sits
                // 4 pixels after the measured end of the text.
                int iconX = customIconInfo.IconAlignRight ? textBounds.Right - iconImage.Width : textBounds.Left + textWidth + ColumnIconInfo.TextToIconSpacing;
                // Centres the icon vertically in the text area. For example, with Top 10, Height
                // 20 and a 16-pixel icon, iconY = 10 + (20 - 16) / 2 = 12.
                int iconY = textBounds.Top + ((textBounds.Height - iconImage.Height) / 2);
                var imageRect = new Rectangle(new Point(iconX, iconY), iconImage.Size);
                // Stores the rectangle where the icon was drawn. The mouse handlers use it for hit
                // testing, so a node gets its rectangle only once its cell has been drawn.
                this.customIconInfo.IconCoordinatesLookup[e.Node] = imageRect;

                if (!this.customIconInfo.Column.OptionsColumn.FixedWidth)
                {
                    // We need to calculate the size of the text as XtraTreeList does not account for cell icons in column sizing.
                    // After calculating the size of the non-icon cells widths, we make sure our icon column is wide enough.
                    int minimumWidth = textBounds.Left - cellBounds.Left + textWidth + ColumnIconInfo.TextToIconSpacing + iconImage.Width + (cellBounds.Right - textBounds.Right);
                    // Example: 2 pixels of left padding, 50 of text, 4 of spacing, a 16-pixel icon
                    // and 2 pixels of right padding give 74. MinWidth only grows here and goes
                    // back to its original value only in DataChangedReset.
                    this.customIconInfo.Column.MinWidth = Math.Max(this.customIconInfo.Column.MinWidth, minimumWidth);
                }

                // The cell is drawn normally first and the icon is drawn over it. Setting Handled
                // then prevents the cell from being drawn again by default.
                e.DefaultDraw();
                e.Graphics.DrawImage(iconImage, imageRect);
                e.Handled = true;
            }
        }

        protected override void RaiseGetNodeDisplayValue(GetNodeDisplayValueEventArgs e)
        {
            base.RaiseGetNodeDisplayValue(e);
            var displayText = e.Value as string;
            // Only text that StringPainter does not treat as a simple string is changed here.
            if (!string.IsNullOrEmpty(displayText) && !StringPainter.Default.IsSimpleString(displayText))
            {
                string findMatchedText = GetFindMatchedText(e.Column, displayText);
                if (!string.IsNullOrEmpty(findMatchedText))
                {
                    // Escaping makes the find text match literally. The trailing lookahead rejects
                    // a match followed by a '>' with no '<' before it, which keeps text inside a
                    // markup tag from being wrapped.
                    string regex = StringUtils.FormatInternal("(?!<<[^>]*)(?<FirstMatch>{0})(?![^<]*>)", Regex.Escape(findMatchedText));
                    // The highlight colour comes from the current skin's search highlight
                    // appearance and is written as hexadecimal ARGB in a backcolor tag.
                    string replace = Localizer.Format("<backcolor=#{0:x}>${{FirstMatch}}</backcolor>", LookAndFeelHelper.GetHighlightSearchAppearance(UserLookAndFeel.Default, true).BackColor.ToArgb());
                    // The match ignores case, and the count of 1 wraps only the first occurrence.
                    e.Value = new Regex(regex, RegexOptions.IgnoreCase).Replace(displayText, replace, 1);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (customIconInfo != null)
            {
                var oldIconHoverNode = customIconInfo.CurrentIconHoverNode;
                var newIconHoverNode = CalcHitInfo(e.Location).Node;
                // A node counts as hovered only when the pointer is inside the icon rectangle
                // recorded for it during drawing.
                if (newIconHoverNode != null && TypeUtils.GetValueOrDefault(customIconInfo.IconCoordinatesLookup, newIconHoverNode).Contains(e.Location))
                {
                    customIconInfo.CurrentIconHoverNode = newIconHoverNode;
                    Cursor = Cursors.Hand;
                }
                else
                {
                    customIconInfo.CurrentIconHoverNode = null;
                    // The cursor is reset only when the pointer has just left an icon and the hand
                    // cursor is still showing, so other code's cursor changes are left alone.
                    if (oldIconHoverNode != null && Cursor == Cursors.Hand)
                    {
                        Cursor = Cursors.Default;
                    }
                }

                // Both the old and the new node are repainted so that each icon switches between
                // its normal and hover image.
                RefreshNode(oldIconHoverNode);
                RefreshNode(newIconHoverNode);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (customIconInfo != null)
            {
                customIconInfo.CurrentIconHoverNode = null;
                Cursor = Cursors.Default;
                // Repaints the whole control because the hover node has already been cleared.
                Refresh();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (customIconInfo != null)
            {
                var hoverNode = CalcHitInfo(e.Location).Node;
                if (hoverNode != null && TypeUtils.GetValueOrDefault(customIconInfo.IconCoordinatesLookup, hoverNode).Contains(e.Location))
                {
                    // The click handler receives the node, and the base handling is skipped, so a
                    // click on the icon does not also reach the tree.
                    customIconInfo.ClickHandler(hoverNode);
                    return;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void RaiseSelectionChanged()
        {
            // The base raises the event first, so subscribers see the selection before it is
            // trimmed to the focused node.
            base.RaiseSelectionChanged();

            // Only one node should be selected at a time: keep just the focused node.
            if (this.Selection.Count > 1)
            {
                this.Selection.Clear();
                this.Selection.Add(this.FocusedNode);
            }
        }

        protected override void RaiseCustomDrawColumnHeader(CustomDrawColumnHeaderEventArgs e)
        {
            // Don't highlight the column head on mouse over
            e.ObjectArgs.State = ObjectState.Normal;
            base.RaiseCustomDrawColumnHeader(e);
        }

        protected override AppearanceObject RaiseGetCustomNodeCellStyle(GetCustomNodeCellStyleEventArgs e)
        {
            // Root-level rows take the grid group-row appearance from the current skin. A selected
            // root row keeps its original back colour so the selection still shows.
            if (e.Node.Level == 0)
            {
                Color savedColor = e.Appearance.BackColor;
                e.Appearance.Assign(GridSkins.GetSkin(this.LookAndFeel)[GridSkins.SkinGridGroupRow].GetAppearanceDefault());
                if (e.Node.Selected)
                {
                    e.Appearance.BackColor = savedColor;
                }
            }

            return base.RaiseGetCustomNodeCellStyle(e);
        }

        protected override void RaiseGetCustomNodeCellEdit(GetCustomNodeCellEditEventArgs e, ref RepositoryItem item)
        {
            base.RaiseGetCustomNodeCellEdit(e, ref item);
            // Only string columns without an explicit editor are changed. They switch to the HTML
            // editor when the text is not simple, so markup such as the find highlight tag is
            // rendered.
            if (e.Column.ColumnType == typeof(string) && e.Column.ColumnEdit == null)
            {
                var cellText = e.Node[e.Column] as string;
                if (!StringPainter.Default.IsSimpleString(cellText))
                {
                    item = ControlUtils.HtmlRepositoryItem;
                }
            }
        }

        protected override TreeListColumnCollection CreateColumns()
        {
            // Each column created through this collection, including in the designer, is an
            // IxridexTreeListColumn, which is what Localize and ConfigureColumnIcon work with.
            return new IxridexTreeListColumn.IxridexTreeListColumnCollection(this);
        }

        protected override TreeListViewInfo CreateViewInfo()
        {
            return new IxridexTreeListViewInfo(this);
        }

        protected override TreeListOptionsBehavior CreateOptionsBehavior()
        {
            return new IxridexTreeListOptionsBehavior(this);
        }

        protected override TreeListOptionsMenu CreateOptionsMenu()
        {
            return new IxridexTreeListOptionsMenu();
        }

        protected override TreeListOptionsClipboard CreateOptionsClipboard()
        {
            return new IxridexTreeListOptionsClipboard();
        }

        protected override TreeListOptionsSelection CreateOptionsSelection()
        {
            return new IxridexTreeListOptionsSelection();
        }

        protected override TreeListOptionsView CreateOptionsView()
        {
            return new IxridexTreeListOptionsView(this);
        }

        protected override TreeListOptionsFilter CreateOptionsFilter()
        {
            return new IxridexTreeListOptionsFilter();
        }

        /// <summary>
        /// Exposes the owning tree with its derived type.
        /// </summary>
        internal class IxridexTreeListViewInfo : TreeListViewInfo
        {
            public IxridexTreeListViewInfo(IxridexTreeList treeList)
                : base(treeList)
            {
            }

            public new IxridexTreeList TreeList
            {
                get { return base.TreeList as IxridexTreeList; }
            }
        }

        /// <summary>
        /// The constructor applies pixel scrolling, read-only cells and filtering, matching the
        /// DefaultValue attributes so the designer writes only values that differ.
        /// </summary>
        internal class IxridexTreeListOptionsBehavior : TreeListOptionsBehavior
        {
            private const DefaultBoolean DefaultAllowPixelScrolling = DefaultBoolean.True;
            private const bool DefaultEditable = false;
            private const bool DefaultEnableFiltering = true;

            public IxridexTreeListOptionsBehavior(TreeList treeList)
                : base(treeList)
            {
                this.AllowPixelScrolling = DefaultAllowPixelScrolling;
                this.Editable = DefaultEditable;
                this.EnableFiltering = DefaultEnableFiltering;
            }

            [DefaultValue(DefaultAllowPixelScrolling)]
            public new DefaultBoolean AllowPixelScrolling
            {
                get
                {
                    return base.AllowPixelScrolling;
                }

                set
                {
                    base.AllowPixelScrolling = value;
                }
            }

            [DefaultValue(DefaultEditable)]
            public new bool Editable
            {
                get
                {
                    return base.Editable;
                }

                set
                {
                    base.Editable = value;
                }
            }

            [DefaultValue(DefaultEnableFiltering)]
            public new bool EnableFiltering
            {
                get
                {
                    return base.EnableFiltering;
                }

                set
                {
                    base.EnableFiltering = value;
                }
            }
        }

        /// <summary>
        /// Turns off the column header menu by default.
        /// </summary>
        internal class IxridexTreeListOptionsMenu : TreeListOptionsMenu
        {
            private const bool DefaultEnableColumnMenu = false;

            public IxridexTreeListOptionsMenu()
            {
                this.EnableColumnMenu = DefaultEnableColumnMenu;
            }

            [DefaultValue(DefaultEnableColumnMenu)]
            public new bool EnableColumnMenu
            {
                get
                {
                    return base.EnableColumnMenu;
                }

                set
                {
                    base.EnableColumnMenu = value;
                }
            }
        }

        /// <summary>
        /// Copying to the clipboard leaves out column headers by default.
        /// </summary>
        private class IxridexTreeListOptionsClipboard : TreeListOptionsClipboard
        {
            private const DefaultBoolean DefaultCopyColumnHeaders = DefaultBoolean.False;

            public IxridexTreeListOptionsClipboard()
                : base(true)
            {
                this.CopyColumnHeaders = DefaultCopyColumnHeaders;
            }

            [DefaultValue(DefaultCopyColumnHeaders)]
            public new DefaultBoolean CopyColumnHeaders
            {
                get
                {
                    return base.CopyColumnHeaders;
                }

                set
                {
                    base.CopyColumnHeaders = value;
                }
            }
        }

        /// <summary>
        /// Multi-select is on by default, although RaiseSelectionChanged reduces any selection of
        /// several nodes to the focused node.
        /// </summary>
        internal class IxridexTreeListOptionsSelection : TreeListOptionsSelection
        {
            private const bool DefaultEnableAppearanceFocusedCell = false;
            private const bool DefaultMultiSelect = true;

            public IxridexTreeListOptionsSelection()
            {
                this.EnableAppearanceFocusedCell = DefaultEnableAppearanceFocusedCell;
                this.MultiSelect = DefaultMultiSelect;
            }

            [DefaultValue(DefaultEnableAppearanceFocusedCell)]
            public new bool EnableAppearanceFocusedCell
            {
                get
                {
                    return base.EnableAppearanceFocusedCell;
                }

                set
                {
                    base.EnableAppearanceFocusedCell = value;
                }
            }

            [DefaultValue(DefaultMultiSelect)]
            public new bool MultiSelect
            {
                get
                {
                    return base.MultiSelect;
                }

                set
                {
                    base.MultiSelect = value;
                }
            }
        }

        /// <summary>
        /// Hides the focus rectangle and the row indicator by default, and draws row images inside
        /// the cell.
        /// </summary>
        internal class IxridexTreeListOptionsView : TreeListOptionsView
        {
            private const DrawFocusRectStyle DefaultFocusRectStyle = DrawFocusRectStyle.None;
            private const bool DefaultShowIndicator = false;
            private const RowImagesShowMode DefaultRowImagesShowMode = RowImagesShowMode.InCell;

            public IxridexTreeListOptionsView(TreeList treeList)
                : base(treeList)
            {
                this.FocusRectStyle = DefaultFocusRectStyle;
                this.ShowIndicator = DefaultShowIndicator;
                this.RowImagesShowMode = DefaultRowImagesShowMode;
            }

            [DefaultValue(DefaultFocusRectStyle)]
            public new DrawFocusRectStyle FocusRectStyle
            {
                get
                {
                    return base.FocusRectStyle;
                }

                set
                {
                    base.FocusRectStyle = value;
                }
            }

            [DefaultValue(DefaultShowIndicator)]
            public new bool ShowIndicator
            {
                get
                {
                    return base.ShowIndicator;
                }

                set
                {
                    base.ShowIndicator = value;
                }
            }

            [DefaultValue(DefaultRowImagesShowMode)]
            public new RowImagesShowMode RowImagesShowMode
            {
                get
                {
                    return base.RowImagesShowMode;
                }

                set
                {
                    base.RowImagesShowMode = value;
                }
            }
        }

        /// <summary>
        /// Extended filter mode, and nodes are expanded while filtering, which is why FilterNodes
        /// saves and restores the expand state.
        /// </summary>
        internal class IxridexTreeListOptionsFilter : TreeListOptionsFilter
        {
            private const FilterMode DefaultFilterMode = FilterMode.Extended;
            private const bool DefaultExpandNodesOnFiltering = true;

            public IxridexTreeListOptionsFilter()
            {
                this.FilterMode = DefaultFilterMode;
                this.ExpandNodesOnFiltering = DefaultExpandNodesOnFiltering;
            }

            [DefaultValue(DefaultFilterMode)]
            public new FilterMode FilterMode
            {
                get
                {
                    return base.FilterMode;
                }

                set
                {
                    base.FilterMode = value;
                }
            }

            [DefaultValue(DefaultExpandNodesOnFiltering)]
            public new bool ExpandNodesOnFiltering
            {
                get
                {
                    return base.ExpandNodesOnFiltering;
                }

                set
                {
                    base.ExpandNodesOnFiltering = value;
                }
            }
        }

        /// <summary>
        /// Holds the icon configuration together with the state that drawing and mouse handling
        /// share: per-node icon rectangles and the node under the pointer.
        /// </summary>
        private class ColumnIconInfo
        {
            /// <summary>
            /// Pixels between the end of the cell text and a left-aligned icon. This spacing is
            /// also counted in the column's minimum width.
            /// </summary>
            public const int TextToIconSpacing = 4;

            private readonly int columnOriginalMinWidth;
            private readonly Dictionary<TreeListNode, Rectangle> iconLocationLookup = new Dictionary<TreeListNode, Rectangle>();

            public ColumnIconInfo(
                IxridexTreeListColumn column,
                bool alignRight,
                Func<TreeListNode, bool> shouldShowIcon,
                Image iconNormal,
                Image iconHover,
                Action<TreeListNode> clickHandler)
            {
                this.Column = column;
                // Records the starting MinWidth so DataChangedReset can undo the growth that
                // drawing applies.
                this.columnOriginalMinWidth = this.Column.MinWidth;
                this.IconAlignRight = alignRight;
                this.ShouldShowIcon = shouldShowIcon;
                this.IconNormal = iconNormal;
                this.IconHover = iconHover;
                this.ClickHandler = clickHandler;
            }

            public IxridexTreeListColumn Column { get; private set; }

            public bool IconAlignRight { get; private set; }

            public Func<TreeListNode, bool> ShouldShowIcon { get; private set; }

            public Image IconNormal { get; private set; }

            public Image IconHover { get; private set; }

            public Action<TreeListNode> ClickHandler { get; private set; }

            public IDictionary<TreeListNode, Rectangle> IconCoordinatesLookup
            {
                get { return this.iconLocationLookup; }
            }

            public TreeListNode CurrentIconHoverNode { get; set; }

            /// <summary>
            /// Called when the data source changes, because nodes used as dictionary keys and as
            /// the hover node belong to the old data.
            /// </summary>
            public void DataChangedReset()
            {
                this.Column.MinWidth = this.columnOriginalMinWidth;
                this.IconCoordinatesLookup.Clear();
                this.CurrentIconHoverNode = null;
            }
        }

        private class GetExpandedNodesOperation : TreeListOperation
        {
            private readonly ISet<TreeListNode> expandedNodes;

            public GetExpandedNodesOperation(ISet<TreeListNode> nodes)
            {
                this.expandedNodes = nodes;
                // Clears the shared set here, so each snapshot holds only the nodes expanded at
                // the moment the filter turns on.
                this.expandedNodes.Clear();
            }

            public override void Execute(TreeListNode node)
            {
                if (node.Expanded)
                {
                    this.expandedNodes.Add(node);
                }
            }
        }

        private class SetExpandedNodesOperation : TreeListOperation
        {
            private readonly ISet<TreeListNode> expandedNodes;

            public SetExpandedNodesOperation(ISet<TreeListNode> nodes)
            {
                this.expandedNodes = nodes;
            }

            public override void Execute(TreeListNode node)
            {
                // Every visited node is set, so a node missing from the snapshot is collapsed even
                // if it was expanded before.
                node.Expanded = this.expandedNodes.Contains(node);
            }
        }
    }
}
