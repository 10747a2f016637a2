/*
 * Extends the DevExpress GridView with fixed display defaults and an optional clickable icon drawn
 * inside the cells of one column. ConfigureColumnIcon stores a ColumnIconInfo. The cell-draw
 * override paints the icon and records its rectangle per row handle. The nested handler reads
 * those rectangles on mouse move and mouse down to set the hover row, the cursor and click
 * dispatch. Data source and list changes clear the rectangles, the hover row and the widened
 * column minimum width. The registrator ties this view to its view info and handler under one view
 * name, and the nested option classes supply the default behavior, customization, find, menu,
 * clipboard, selection and view settings.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.UI.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace NationalInstruments.LicenseManagement.UI.Controls
{
    /// <summary>
    /// End-user facing grid view
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class IxridexGridView : GridView
    {
        /// <summary>
        /// Focus rectangles are off by default; the constructor applies this and the DefaultValue
        /// attribute below, so the designer treats it as the unchanged value.
        /// </summary>
        private const DrawFocusRectStyle DefaultFocusRectStyle = DrawFocusRectStyle.None;
        /// <summary>
        /// Group row height in pixels, applied in the constructor and used as the designer default.
        /// </summary>
        private const int DefaultGroupRowHeight = 20;
        /// <summary>
        /// Data row height in pixels, applied in the constructor and used as the designer default.
        /// </summary>
        private const int DefaultRowHeight = 20;

        /// <summary>
        /// Sets up the IxridexGridView with default settings
        /// </summary>
        public IxridexGridView() : this(null)
        {
        }

        /// <summary>
        /// Null until ConfigureColumnIcon is called, and every icon-related step in drawing, mouse
        /// handling and data resets is skipped while it is null.
        /// </summary>
        private ColumnIconInfo customIconInfo;

        /// <summary>
        /// Sets up the IxridexGridView with default settings
        /// </summary>
        public IxridexGridView(IxridexGridControl grid) : base(grid)
        {
            // These assignments go through the hiding properties below, so runtime values match
            // the DefaultValue attributes the designer compares against.
            FocusRectStyle = DefaultFocusRectStyle;
            GroupRowHeight = DefaultGroupRowHeight;
            RowHeight = DefaultRowHeight;
        }


        /// <summary>
        /// Whether to display visible focus indicators.
        /// </summary>
        [DefaultValue(DefaultFocusRectStyle)]
        public new DrawFocusRectStyle FocusRectStyle
        {
            // The property is redeclared with new only so it can carry its own DefaultValue
            // attribute; storage stays in the base view.
            get { return base.FocusRectStyle; }
            set { base.FocusRectStyle = value; }
        }

        /// <summary>
        /// Height for group rows in pixels.
        /// </summary>
        [DefaultValue(DefaultGroupRowHeight)]
        public new int GroupRowHeight
        {
            // Redeclared only to attach the DefaultValue matching the constructor setting.
            get { return base.GroupRowHeight; }
            set { base.GroupRowHeight = value; }
        }

        /// <summary>
        /// Height for data rows in pixels.
        /// </summary>
        [DefaultValue(DefaultRowHeight)]
        public new int RowHeight
        {
            // Redeclared only to attach the DefaultValue matching the constructor setting.
            get { return base.RowHeight; }
            set { base.RowHeight = value; }
        }

        /// <summary>
        /// Override the ViewName with the local name of the type (instead of the fully qualified name).
        /// This fixes skinning at design-time.
        /// </summary>
        protected override string ViewName
        {
            // Returns the short type name, which is the same string
            // IxridexGridInfoRegistrator.ViewName returns.
            get { return typeof(IxridexGridView).Name; }
        }

        /// <summary>
        /// Configures the column icon. This should only be done once per grid.
        /// </summary>
        /// <param name="column">The column to configure.</param>
        /// <param name="alignRight">Whether to align the icon to the right of the column.</param>
        /// <param name="shouldShowIcon">Whether to show an icon in the specific cell.</param>
        /// <param name="iconNormal">The icon in its normal state.</param>
        /// <param name="iconHover">The icon in its hover state.</param>
        /// <param name="clickHandler">Action to perform when the icon is clicked.</param>
        public void ConfigureColumnIcon(IxridexGridColumn column, bool alignRight, Func<int, bool> shouldShowIcon, Image iconNormal, Image iconHover, Action<int> clickHandler)
        {
            // A second configuration is flagged here because the grid holds only one
            // ColumnIconInfo.
            Engine.Logger.AssertNull(customIconInfo, "Should only configure the custom column icon once per grid");

            // Construction captures the column's current MinWidth, so any MinWidth the caller
            // wants restored on data resets must be set before this call.
            customIconInfo = new ColumnIconInfo(column, alignRight, shouldShowIcon, iconNormal, iconHover, clickHandler);
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e)
        {
            // The base event is raised first, so external CustomDrawCell handlers run before the
            // icon logic decides whether to take over drawing.
            base.RaiseCustomDrawCell(e);
            // Only data rows of the configured column get an icon, and the caller's predicate can
            // suppress it per row handle.
            if (customIconInfo != null && IsDataRow(e.RowHandle) && e.Column == customIconInfo.Column && customIconInfo.ShouldShowIcon(e.RowHandle))
            {
                // The hover image is used only for the row the handler last recorded as hovered;
                // the int.MinValue sentinel never matches a real row.
                var icon = e.RowHandle == customIconInfo.CurrentIconHoverRowHandle ? customIconInfo.IconHover : customIconInfo.IconNormal;

                var gridCellInfo = e.Cell as GridCellInfo;
                var cellBounds = gridCellInfo.Bounds;
                // The text bounds come back relative to the cell value area; offsetting them by
                // its location gives the same coordinate space as the cell bounds.
                var textBounds = gridCellInfo.ViewInfo.GetTextBounds();
                textBounds.Offset(gridCellInfo.CellValueRect.Location);

                // Measures the rendered width of the display text with the cell's appearance, so a
                // left-aligned icon can sit just after the text.
                var textWidth = StringPainter.Default.Calculate(e.Graphics, e.Appearance, e.DisplayText, 0).Bounds.Width;
                
                // Example: text bounds from 10 to 110, text width 40, icon width 16. Right-aligned
                // gives x = 110 - 16 = 94; otherwise x = 10 + 40 + 4 = 54.
                var positionX = customIconInfo.IconAlignRight
                    ? textBounds.Right - icon.Width
                    : textBounds.Left + textWidth + ColumnIconInfo.TextToIconSpacing;
                // Centers the icon vertically: top 2, height 20, icon height 16 gives y = 2 + (20
                // - 16) / 2 = 4.
                var positionY = textBounds.Top + (textBounds.Height - icon.Height) / 2;

                var bounds = new Rectangle(new Point(positionX, positionY), icon.Size);
                // The rectangle is stored per row handle so the mouse handler can hit-test later;
                // it is overwritten on every repaint of that cell.
                customIconInfo.IconCoordinatesLookup[e.RowHandle] = bounds;

                // If the column width is not fixed, then don't allow the icon to overlap the text.
                if (!customIconInfo.Column.OptionsColumn.FixedWidth)
                {
                    // Left padding plus text, spacing, icon and right padding. Example: cell from
                    // 0 to 120, text bounds from 5 to 115, text 40, icon 16 gives 5 + 40 + 4 + 16
                    // + 5 = 70.
                    var minimumWidth = textBounds.Left - cellBounds.Left + textWidth + ColumnIconInfo.TextToIconSpacing + icon.Width + cellBounds.Right - textBounds.Right;
                    // MinWidth only grows here, taking the widest need seen across drawn rows,
                    // until DataChangedReset restores the captured original.
                    customIconInfo.Column.MinWidth = Math.Max(customIconInfo.Column.MinWidth, minimumWidth);
                }

                // The default cell content is painted first and the icon drawn over it; setting
                // Handled stops the grid from painting the cell again over the icon.
                e.DefaultDraw();
                e.Graphics.DrawImage(icon, bounds);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void RaiseCustomDrawColumnHeader(EventArgs e)
        {
            var headerEventArgs = e as ColumnHeaderCustomDrawEventArgs;
            // Forces the header state to Normal before the event is raised, so headers draw
            // without hot-tracked or pressed visuals and custom-draw handlers see Normal.
            headerEventArgs.Info.State = ObjectState.Normal;
            base.RaiseCustomDrawColumnHeader(e);
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        /// <param name="rowHandle">The system row handle.</param>
        /// <param name="column">The column.</param>
        protected override RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            // Starts from the editor the base view would pick; it is replaced only in the narrow
            // case below.
            var repositoryItem = base.GetRowCellRepositoryItem(rowHandle, column);
            // Only string columns without an explicitly assigned ColumnEdit are considered, so
            // columns with their own editor keep it.
            if (column.ColumnType == typeof(string) && column.ColumnEdit == null)
            {
                var cellValue = GetRowCellValue(rowHandle, column) as string;
                // Text that StringPainter does not treat as a simple string gets the shared HTML
                // repository item, so its formatting is rendered instead of shown as raw text.
                if (!DevExpress.Utils.Text.StringPainter.Default.IsSimpleString(cellValue))
                {
                    repositoryItem = ControlUtils.HtmlRepositoryItem;
                }
            }

            return repositoryItem;
        }

        #region Methods to listen to data source/list changes so we can recalculate widths

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override void RaiseDataSourceChanged()
        {
            // The icon state is reset before the base raises the event, so redraws triggered by it
            // measure and record icons against the new data.
            DoDataSourceUpdatedTasks();
            base.RaiseDataSourceChanged();
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        /// <param name="sender">The sender (should be the attached collection).</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnDataController_ListChanged(object sender, ListChangedEventArgs e)
        {
            // List changes can move rows under existing row handles, so stored icon rectangles,
            // hover row and widened MinWidth are discarded before the base processes the change.
            DoDataSourceUpdatedTasks();
            base.OnDataController_ListChanged(sender, e);
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override GridColumnCollection CreateColumnCollection()
        {
            // Supplies a column collection of IxridexGridColumn, the column type
            // ConfigureColumnIcon expects.
            return new IxridexGridColumn.IxridexGridColumnCollection(this);
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior()
        {
            // Each Create override below swaps in a nested options class whose constructor applies
            // this grid's defaults.
            return new IxridexGridOptionsBehavior(this);
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override GridOptionsCustomization CreateOptionsCustomization()
        {
            return new IxridexGridOptionsCustomization();
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override GridOptionsDetail CreateOptionsDetail()
        {
            return new IxridexGridOptionsDetail();
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override ColumnViewOptionsFind CreateOptionsFind()
        {
            return new IxridexGridViewOptionsFind();
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override GridOptionsMenu CreateOptionsMenu()
        {
            return new IxridexGridOptionsMenu();
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override GridOptionsClipboard CreateOptionsClipboard()
        {
            return new IxridexGridOptionsClipboard();
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override ColumnViewOptionsSelection CreateOptionsSelection()
        {
            return new IxridexGridOptionsSelection();
        }

        /// <summary>
        /// Overrides GridViewBase method
        /// </summary>
        protected override ColumnViewOptionsView CreateOptionsView()
        {
            return new IxridexGridOptionsView();
        }
        #endregion

        /// <summary>
        /// Called from both data-change paths; does nothing when no icon was configured.
        /// </summary>
        private void DoDataSourceUpdatedTasks()
        {
            if (customIconInfo != null)
            {
                customIconInfo.DataChangedReset();
            }
        }

        /// <summary>
        /// Created through the registrator; exposes the owning view with its concrete type.
        /// </summary>
        internal class IxridexGridViewInfo : GridViewInfo
        {
            public IxridexGridViewInfo(IxridexGridView gridView) : base(gridView)
            {
            }

            /// <summary>
            /// Evaluates to null if the base view is not an IxridexGridView.
            /// </summary>
            public new IxridexGridView View => base.View as IxridexGridView;
        }

        /// <summary>
        /// Mouse handler that turns the rectangles recorded during cell drawing into hover feedback
        /// and clicks; being nested, it can read the view's private icon state.
        /// </summary>
        internal class IxridexGridHandler : GridHandler
        {
            public IxridexGridHandler(IxridexGridView view) : base(view)
            {
            }

            public new IxridexGridView View => base.View as IxridexGridView;

            protected override bool OnMouseMove(MouseEventArgs e)
            {
                if (View.customIconInfo != null)
                {
                    // The previous hover row is kept so it can be repainted with the normal image
                    // after the hover moves.
                    var currentIconHoverRowHandle = View.customIconInfo.CurrentIconHoverRowHandle;
                    var mouseRowHandle = View.CalcHitInfo(e.Location).RowHandle;
                    // Rows without a stored rectangle yield a default empty Rectangle, whose
                    // Contains is false for every point, so they never count as a hit.
                    if (View.customIconInfo.IconCoordinatesLookup.GetValueOrDefault(mouseRowHandle).Contains(e.Location))
                    {
                        // Records the hovered row so the next cell draw picks the hover image, and
                        // shows the hand cursor over the icon.
                        View.customIconInfo.CurrentIconHoverRowHandle = mouseRowHandle;
                        Grid.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        // int.MinValue is the sentinel for no hovered icon, the same value used at
                        // construction and reset.
                        View.customIconInfo.CurrentIconHoverRowHandle = int.MinValue;
                        // The cursor is reset only when leaving an icon that had been hovered and
                        // the cursor is still the hand, so a cursor set elsewhere is left alone.
                        if (currentIconHoverRowHandle != int.MinValue && Grid.Cursor == Cursors.Hand)
                        {
                            Grid.Cursor = Cursors.Default;
                        }
                    }

                    // Both the old and the new row are repainted so each picks up the correct
                    // normal or hover image.
                    View.RefreshRow(currentIconHoverRowHandle);
                    View.RefreshRow(mouseRowHandle);
                }

                // The base handler still runs for every move, keeping the grid's own hover and
                // selection behavior.
                return base.OnMouseMove(e);
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                if (View.customIconInfo != null)
                {
                    // The pointer left the grid, so the hover is cleared; the whole grid is
                    // refreshed because the hovered row is not looked up here.
                    View.customIconInfo.CurrentIconHoverRowHandle = int.MinValue;
                    Grid.Cursor = Cursors.Default;
                    Grid.Refresh();
                }

                base.OnMouseLeave(e);
            }

            protected override bool OnMouseDown(MouseEventArgs e)
            {
                if (View.customIconInfo != null)
                {
                    // Uses the same hit test as OnMouseMove, so only presses inside a recorded
                    // icon rectangle count.
                    var mouseRowHandle = View.CalcHitInfo(e.Location).RowHandle;
                    if (View.customIconInfo.IconCoordinatesLookup.GetValueOrDefault(mouseRowHandle).Contains(e.Location))
                    {
                        // Passes the row handle to the caller's action and marks the DevExpress
                        // mouse event handled; base.OnMouseDown is still called afterwards.
                        View.customIconInfo.ClickHandler(mouseRowHandle);
                        (e as DXMouseEventArgs).Handled = true;
                    }
                }
                                
                return base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Creates this view, its view info and its handler under the short view name, keeping the
        /// three types together.
        /// </summary>
        internal class IxridexGridInfoRegistrator : GridInfoRegistrator
        {
            /// <summary>
            /// Matches the overridden ViewName on the view itself.
            /// </summary>
            public override string ViewName { get { return typeof(IxridexGridView).Name; } }

            public override BaseView CreateView(GridControl grid)
            {
                // Receives the owning grid as an IxridexGridControl; a different control type
                // gives null to the constructor.
                return new IxridexGridView(grid as IxridexGridControl);
            }

            public override BaseViewInfo CreateViewInfo(BaseView view)
            {
                return new IxridexGridViewInfo(view as IxridexGridView);
            }

            public override BaseViewHandler CreateHandler(BaseView view)
            {
                return new IxridexGridHandler(view as IxridexGridView);
            }
        }

        /// <summary>
        /// Behavior defaults: pixel scrolling on, groups expanded automatically, and cells not
        /// editable.
        /// </summary>
        private class IxridexGridOptionsBehavior : GridOptionsBehavior
        {
            private const DefaultBoolean DefaultAllowPixelScrolling = DefaultBoolean.True;
            private const bool DefaultAutoExpandAllGroups = true;
            private const bool DefaultEditable = false;
            public IxridexGridOptionsBehavior(ColumnView view) : base(view)
            {
                AllowPixelScrolling = DefaultAllowPixelScrolling;
                AutoExpandAllGroups = DefaultAutoExpandAllGroups;
                Editable = DefaultEditable;
            }

            [DefaultValue(DefaultAllowPixelScrolling)]
            public new DefaultBoolean AllowPixelScrolling
            {
                get { return base.AllowPixelScrolling; }
                set { base.AllowPixelScrolling = value; }
            }

            [DefaultValue(DefaultAutoExpandAllGroups)]
            public new bool AutoExpandAllGroups
            {
                get { return base.AutoExpandAllGroups; }
                set { base.AutoExpandAllGroups = value; }
            }

            [DefaultValue(DefaultEditable)]
            public new bool Editable
            {
                get { return base.Editable; }
                set { base.Editable = value; }
            }
        }

        /// <summary>
        /// Customization defaults: end users cannot reorder columns, filter or sort.
        /// </summary>
        private class IxridexGridOptionsCustomization : GridOptionsCustomization
        {
            private const bool DefaultAllowColumnMoving = false;
            private const bool DefaultAllowFilter = false;
            private const bool DefaultAllowSort = false;
            public IxridexGridOptionsCustomization()
            {
                AllowColumnMoving = DefaultAllowColumnMoving;
                AllowFilter = DefaultAllowFilter;
                AllowSort = DefaultAllowSort;
            }

            [DefaultValue(DefaultAllowColumnMoving)]
            public new bool AllowColumnMoving
            {
                get { return base.AllowColumnMoving; }
                set { base.AllowColumnMoving = value; }
            }

            [DefaultValue(DefaultAllowFilter)]
            public new bool AllowFilter
            {
                get { return base.AllowFilter; }
                set { base.AllowFilter = value; }
            }

            [DefaultValue(DefaultAllowSort)]
            public new bool AllowSort
            {
                get { return base.AllowSort; }
                set { base.AllowSort = value; }
            }
        }

        /// <summary>
        /// Detail default: master-detail mode is disabled.
        /// </summary>
        private class IxridexGridOptionsDetail : GridOptionsDetail
        {
            private const bool DefaultEnableMasterViewMode = false;
            public IxridexGridOptionsDetail()
            {
                EnableMasterViewMode = DefaultEnableMasterViewMode;
            }

            [DefaultValue(DefaultEnableMasterViewMode)]
            public new bool EnableMasterViewMode
            {
                get { return base.EnableMasterViewMode; }
                set { base.EnableMasterViewMode = value; }
            }
        }

        /// <summary>
        /// Find default: the find panel is not available.
        /// </summary>
        private class IxridexGridViewOptionsFind : GridViewOptionsFind
        {
            private const bool DefaultAllowFindPanel = false;
            public IxridexGridViewOptionsFind()
            {
                AllowFindPanel = DefaultAllowFindPanel;
            }

            [DefaultValue(DefaultAllowFindPanel)]
            public new bool AllowFindPanel
            {
                get { return base.AllowFindPanel; }
                set { base.AllowFindPanel = value; }
            }
        }

        /// <summary>
        /// Menu default: the column header context menu is disabled.
        /// </summary>
        private class IxridexGridOptionsMenu : GridOptionsMenu
        {
            private const bool DefaultEnableColumnMenu = false;
            public IxridexGridOptionsMenu()
            {
                EnableColumnMenu = DefaultEnableColumnMenu;
            }

            [DefaultValue(DefaultEnableColumnMenu)]
            public new bool EnableColumnMenu
            {
                get { return base.EnableColumnMenu; }
                set { base.EnableColumnMenu = value; }
            }
        }

        /// <summary>
        /// Clipboard default: column headers are not included in copied text.
        /// </summary>
        private class IxridexGridOptionsClipboard : GridOptionsClipboard
        {
            private const DefaultBoolean DefaultCopyColumnHeaders = DefaultBoolean.False;
            /// <summary>
            /// The base constructor's argument allows copying; column headers are left out of the copied text.
            /// </summary>
            public IxridexGridOptionsClipboard() : base(true)
            {
                CopyColumnHeaders = DefaultCopyColumnHeaders;
            }

            [DefaultValue(DefaultCopyColumnHeaders)]
            public new DefaultBoolean CopyColumnHeaders
            {
                get { return base.CopyColumnHeaders; }
                set { base.CopyColumnHeaders = value; }
            }
        }

        /// <summary>
        /// Selection defaults: focused cells and rows do not get their special appearance, which
        /// fits focus rectangles being off.
        /// </summary>
        private class IxridexGridOptionsSelection : GridOptionsSelection
        {
            private const bool DefaultEnableAppearanceFocusedCell = false;
            private const bool DefaultEnableAppearanceFocusedRow = false;
            public IxridexGridOptionsSelection()
            {
                EnableAppearanceFocusedCell = DefaultEnableAppearanceFocusedCell;
                EnableAppearanceFocusedRow = DefaultEnableAppearanceFocusedRow;
            }

            [DefaultValue(DefaultEnableAppearanceFocusedCell)]
            public new bool EnableAppearanceFocusedCell
            {
                get { return base.EnableAppearanceFocusedCell; }
                set { base.EnableAppearanceFocusedCell = value; }
            }

            [DefaultValue(DefaultEnableAppearanceFocusedRow)]
            public new bool EnableAppearanceFocusedRow
            {
                get { return base.EnableAppearanceFocusedRow; }
                set { base.EnableAppearanceFocusedRow = value; }
            }
        }

        /// <summary>
        /// View defaults: all content animated, Office-style group rows, no row indicator and no
        /// group panel.
        /// </summary>
        private class IxridexGridOptionsView : GridOptionsView
        {
            private const GridAnimationType DefaultAnimationType = GridAnimationType.AnimateAllContent;
            private const GroupDrawMode DefaultGroupDrawMode = GroupDrawMode.Office;
            private const bool DefaultShowIndicator = false;
            private const bool DefaultShowGroupPanel = false;
            public IxridexGridOptionsView()
            {
                AnimationType = DefaultAnimationType;
                GroupDrawMode = DefaultGroupDrawMode;
                ShowIndicator = DefaultShowIndicator;
                ShowGroupPanel = DefaultShowGroupPanel;
            }

            [DefaultValue(DefaultAnimationType)]
            public new GridAnimationType AnimationType
            {
                get { return base.AnimationType; }
                set { base.AnimationType = value; }
            }

            [DefaultValue(DefaultGroupDrawMode)]
            public new GroupDrawMode GroupDrawMode
            {
                get { return base.GroupDrawMode; }
                set { base.GroupDrawMode = value; }
            }

            [DefaultValue(DefaultShowIndicator)]
            public new bool ShowIndicator
            {
                get { return base.ShowIndicator; }
                set { base.ShowIndicator = value; }
            }

            [DefaultValue(DefaultShowGroupPanel)]
            public new bool ShowGroupPanel
            {
                get { return base.ShowGroupPanel; }
                set { base.ShowGroupPanel = value; }
            }
        }

        /// <summary>
        /// Holds the single icon configuration and the drawing-time state shared between cell
        /// drawing, the mouse handler and data resets.
        /// </summary>
        private class ColumnIconInfo
        {
            /// <summary>
            /// Pixel gap between the end of the text and a left-aligned icon, also included in the
            /// MinWidth calculation.
            /// </summary>
            public const int TextToIconSpacing = 4;
            /// <summary>
            /// MinWidth captured at construction; drawing may raise the column's MinWidth and
            /// DataChangedReset restores this value.
            /// </summary>
            private readonly int columnOriginalMinWidth;

            /// <summary>
            /// Row handle to icon rectangle, filled during cell drawing; only rows that have been
            /// drawn with an icon have entries.
            /// </summary>
            private readonly Dictionary<int, Rectangle> iconLocationLookup = new Dictionary<int, Rectangle>();

            public ColumnIconInfo(IxridexGridColumn column, bool alignRight, Func<int, bool> shouldShowIcon, Image iconNormal, Image iconHover, Action<int> clickHandler)
            {
                Column = column;
                columnOriginalMinWidth = Column.MinWidth;
                IconAlignRight = alignRight;
                ShouldShowIcon = shouldShowIcon;
                IconNormal = iconNormal;
                IconHover = iconHover;
                ClickHandler = clickHandler;
                CurrentIconHoverRowHandle = int.MinValue;
            }

            public IxridexGridColumn Column { get; private set; }

            public bool IconAlignRight { get; private set; }

            public Func<int, bool> ShouldShowIcon { get; private set; }

            public Image IconNormal { get; private set; }

            public Image IconHover { get; private set; }

            public Action<int> ClickHandler { get; private set; }

            public IDictionary<int, Rectangle> IconCoordinatesLookup { get { return iconLocationLookup; }  }

            /// <summary>
            /// Row handle whose icon is under the mouse, or int.MinValue when none; written by the
            /// handler and read when drawing.
            /// </summary>
            public int CurrentIconHoverRowHandle { get; set; }

            /// <summary>
            /// Undoes everything drawing and hovering accumulated, so icon positions and widths are
            /// recalculated from scratch on the next paint.
            /// </summary>
            public void DataChangedReset()
            {
                Column.MinWidth = columnOriginalMinWidth;
                IconCoordinatesLookup.Clear();
                CurrentIconHoverRowHandle = int.MinValue;
            }
        }
    }
}
