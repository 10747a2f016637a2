// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Paints a column header: set Handled to skip the default drawing.</summary>
    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        internal ColumnHeaderCustomDrawEventArgs(GridColumn column, ObjectInfoArgs info)
        {
            Column = column;
            Info = info;
        }

        public GridColumn Column { get; private set; }

        /// <summary>The header's bounds and state (normal, hot, pressed).</summary>
        public ObjectInfoArgs Info { get; private set; }

        public bool Handled { get; set; }
    }

    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            HeaderPanel = new AppearanceObject();
        }

        /// <summary>The look of the column headers.</summary>
        public AppearanceObject HeaderPanel { get; private set; }
    }

    /// <summary>Rows under column headers, optionally grouped by the first sorted column.</summary>
    public class GridView : ColumnView
    {
        private static readonly Color FocusedRowBackColor = Color.FromArgb(205, 230, 247);
        private static readonly Color LineColor = Color.FromArgb(226, 226, 226);

        private readonly List<GroupInfo> groups = new List<GroupInfo>();
        private readonly HashSet<object> toggledGroups = new HashSet<object>();
        private int groupCount;
        private int topRowPixel;

        public GridView()
            : this(null)
        {
        }

        public GridView(GridControl grid)
        {
            RowHeight = -1;
            GroupRowHeight = -1;
            GroupFormat = "{0}: {1}";
            Appearance = new GridViewAppearances();
            OptionsCustomization = CreateOptionsCustomization();
            OptionsDetail = CreateOptionsDetail();
            OptionsMenu = CreateOptionsMenu();
            OptionsClipboard = CreateOptionsClipboard();
            GridControl = grid;
        }

        public int RowHeight { get; set; }

        public int GroupRowHeight { get; set; }

        /// <summary>Space between two rows.</summary>
        public int RowSeparatorHeight { get; set; }

        /// <summary>
        /// The style is only stored; painting here never draws a focus rectangle, while DevExpress
        /// draws one as this style says.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        /// <summary>How many of the first SortInfo columns group the rows (one level is shown).</summary>
        public int GroupCount
        {
            get { return groupCount; }
            set { groupCount = value; RefreshData(); }
        }

        /// <summary>Text of a group row: {0} the column caption, {1} the value's text.</summary>
        public string GroupFormat { get; set; }

        public GridViewAppearances Appearance { get; private set; }

        public new GridOptionsBehavior OptionsBehavior
        {
            get { return (GridOptionsBehavior)base.OptionsBehavior; }
        }

        public new GridOptionsView OptionsView
        {
            get { return (GridOptionsView)base.OptionsView; }
        }

        public new GridOptionsSelection OptionsSelection
        {
            get { return (GridOptionsSelection)base.OptionsSelection; }
        }

        public GridOptionsCustomization OptionsCustomization { get; private set; }

        public GridOptionsDetail OptionsDetail { get; private set; }

        public GridOptionsMenu OptionsMenu { get; private set; }

        public GridOptionsClipboard OptionsClipboard { get; private set; }

        /// <summary>The column rows are grouped by, or null.</summary>
        internal GridColumn GroupColumn
        {
            get { return groupCount > 0 && SortInfo.Count > 0 ? SortInfo[0].Column : null; }
        }

        internal new GridViewInfo ViewInfo
        {
            get { return (GridViewInfo)base.ViewInfo; }
        }

        protected internal override string ViewName
        {
            get { return "GridView"; }
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            return EnsureLayout() ? ViewInfo.CalcHitInfo(point) : new GridHitInfo(InvalidRowHandle, null);
        }

        /// <summary>Repaints the row.</summary>
        public void RefreshRow(int rowHandle)
        {
            var row = ViewInfo != null ? ViewInfo.Rows.FirstOrDefault(item => item.RowHandle == rowHandle) : null;
            if (row != null && GridControl != null)
            {
                GridControl.Invalidate(row.Bounds);
            }
        }

        /// <summary>Sizes each shown column to its widest header or cell text.</summary>
        public void BestFitColumns()
        {
            foreach (var column in Columns.Where(item => item.Visible))
            {
                column.BestFit();
            }
        }

        public bool IsGroupRow(int rowHandle)
        {
            return rowHandle < 0 && -rowHandle - 1 < groups.Count;
        }

        /// <summary>The row handles in shown order: each group row followed by its data rows when expanded.</summary>
        internal IEnumerable<int> GetShownRows()
        {
            if (GroupColumn == null)
            {
                return Enumerable.Range(0, DataRowCount);
            }
            return groups.SelectMany(group => new[] { group.Handle }.Concat(IsGroupExpanded(group) ? Enumerable.Range(group.FirstRow, group.Count) : Enumerable.Empty<int>()));
        }

        internal string GetGroupRowText(int rowHandle)
        {
            var column = GroupColumn;
            var text = column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(GetGroupRowValue(rowHandle, column)) : Convert.ToString(GetGroupRowValue(rowHandle, column));
            // Argument {2}, the group summary text in DevExpress, is always empty here.
            return string.Format(GroupFormat ?? "{1}", column.Caption, text, string.Empty);
        }

        internal bool IsGroupRowExpanded(int rowHandle)
        {
            return IsGroupRow(rowHandle) && IsGroupExpanded(groups[-rowHandle - 1]);
        }

        internal void ToggleGroupRow(int rowHandle)
        {
            if (IsGroupRow(rowHandle))
            {
                var value = groups[-rowHandle - 1].Value ?? DBNull.Value;
                if (!toggledGroups.Remove(value))
                {
                    toggledGroups.Add(value);
                }
                LayoutChanged();
            }
        }

        internal override object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            return IsGroupRow(rowHandle) && column == GroupColumn ? groups[-rowHandle - 1].Value : null;
        }

        /// <summary>Groups consecutive sorted rows with equal values of the group column.</summary>
        internal override void OnDataRefreshed()
        {
            groups.Clear();
            var column = GroupColumn;
            if (column == null)
            {
                return;
            }
            for (int handle = 0; handle < DataRowCount; handle++)
            {
                var value = GetRowCellValue(handle, column);
                if (groups.Count == 0 || !Equals(groups[groups.Count - 1].Value, value))
                {
                    groups.Add(new GroupInfo { Handle = -(groups.Count + 1), Value = value, FirstRow = handle });
                }
                groups[groups.Count - 1].Count++;
            }
        }

        internal override int CalcBestWidth(GridColumn column)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var appearance = GetCellAppearance(column, false);
                int width = MeasureText(graphics, Appearance.HeaderPanel, column.Caption) + 12;
                for (int handle = 0; handle < DataRowCount; handle++)
                {
                    var image = GetRowCellValue(handle, column) as Image;
                    width = Math.Max(width, image != null ? image.Width + 4 : MeasureText(graphics, appearance, GetRowCellDisplayText(handle, column)) + 10);
                }
                return width;
            }
        }

        internal override void ScrollBy(int pixels)
        {
            TopRowPixel += pixels;
        }

        /// <summary>How many pixels the rows are scrolled up.</summary>
        internal int TopRowPixel
        {
            get
            {
                return topRowPixel;
            }

            set
            {
                int max = ViewInfo != null ? ViewInfo.ContentHeight - ViewInfo.RowsBounds.Height : 0;
                value = Math.Max(0, Math.Min(value, max));
                if (value != topRowPixel)
                {
                    topRowPixel = value;
                    LayoutChanged();
                }
            }
        }

        /// <summary>Paints the caption, headers, rows and the empty area.</summary>
        internal override void Draw(GraphicsCache cache, Rectangle clip)
        {
            if (!EnsureLayout())
            {
                return;
            }
            var info = ViewInfo;
            cache.FillRectangle(GridControl.BackColor, info.Bounds);
            if (!info.CaptionBounds.IsEmpty)
            {
                cache.FillRectangle(SystemColors.Control, info.CaptionBounds);
                var captionAppearance = new AppearanceObject { Font = GridControl.Font, ForeColor = GridControl.ForeColor };
                var text = info.CaptionBounds;
                text.Inflate(-6, 0);
                StringPainter.Default.DrawString(cache, captionAppearance, ViewCaption ?? string.Empty, text, new TextOptions { VAlignment = VertAlignment.Center, Trimming = Trimming.EllipsisCharacter });
            }
            foreach (var header in info.Headers)
            {
                DrawHeader(cache, header);
            }

            cache.Graphics.SetClip(Rectangle.Intersect(info.RowsBounds, clip));
            foreach (var row in info.Rows.Where(item => item.Bounds.IntersectsWith(clip)))
            {
                if (IsGroupRow(row.RowHandle))
                {
                    DrawGroupRow(cache, row);
                }
                else
                {
                    DrawDataRow(cache, row);
                }
            }
            cache.Graphics.ResetClip();
        }

        protected virtual GridOptionsCustomization CreateOptionsCustomization()
        {
            return new GridOptionsCustomization();
        }

        protected virtual GridOptionsDetail CreateOptionsDetail()
        {
            return new GridOptionsDetail();
        }

        protected override ColumnViewOptionsFind CreateOptionsFind()
        {
            return new GridViewOptionsFind();
        }

        protected virtual GridOptionsMenu CreateOptionsMenu()
        {
            return new GridOptionsMenu();
        }

        protected virtual GridOptionsClipboard CreateOptionsClipboard()
        {
            return new GridOptionsClipboard(true);
        }

        protected override ColumnViewOptionsBehavior CreateOptionsBehavior()
        {
            return new GridOptionsBehavior(this);
        }

        protected override ColumnViewOptionsSelection CreateOptionsSelection()
        {
            return new GridOptionsSelection();
        }

        protected override ColumnViewOptionsView CreateOptionsView()
        {
            return new GridOptionsView();
        }

        /// <summary>Hook run before a cell is painted; set e.Handled to replace the default drawing.</summary>
        protected virtual void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e)
        {
        }

        /// <summary>Hook run before a column header is painted (e is a ColumnHeaderCustomDrawEventArgs).</summary>
        protected virtual void RaiseCustomDrawColumnHeader(EventArgs e)
        {
        }

        /// <summary>Lays out the view for the grid's client area; false while the view is not in a grid.</summary>
        internal bool EnsureLayout()
        {
            if (GridControl == null || ViewInfo == null)
            {
                return false;
            }
            if (!ViewInfo.IsReady)
            {
                GridControl.UpdateLayout(this);
            }
            return true;
        }

        internal AppearanceObject GetCellAppearance(GridColumn column, bool focused)
        {
            var appearance = new AppearanceObject { Font = GridControl != null ? GridControl.Font : null, ForeColor = GridControl != null ? GridControl.ForeColor : SystemColors.ControlText };
            if (column.AppearanceCell.Options.UseFont)
            {
                appearance.Font = column.AppearanceCell.Font;
            }
            if (column.AppearanceCell.Options.UseForeColor)
            {
                appearance.ForeColor = column.AppearanceCell.ForeColor;
            }
            if (column.AppearanceCell.Options.UseBackColor)
            {
                appearance.BackColor = column.AppearanceCell.BackColor;
            }
            appearance.TextOptions.Assign(column.AppearanceCell.TextOptions);
            if (focused)
            {
                appearance.BackColor = FocusedRowBackColor;
            }
            return appearance;
        }

        private static int MeasureText(Graphics graphics, AppearanceObject appearance, string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : StringPainter.Default.Calculate(graphics, appearance, text, 0).Bounds.Width;
        }

        private bool IsGroupExpanded(GroupInfo group)
        {
            return OptionsBehavior.AutoExpandAllGroups != toggledGroups.Contains(group.Value ?? DBNull.Value);
        }

        private void DrawHeader(GraphicsCache cache, HeaderInfo header)
        {
            var appearance = new AppearanceObject { Font = GridControl.Font, ForeColor = GridControl.ForeColor };
            appearance.Assign(Appearance.HeaderPanel);
            var args = new ObjectInfoArgs { Bounds = header.Bounds, Cache = cache, State = header.Column != null && header.Column == ViewInfo.HotColumn ? ObjectState.Hot : ObjectState.Normal };
            if (header.Column != null)
            {
                var e = new ColumnHeaderCustomDrawEventArgs(header.Column, args);
                // The hook's body is empty, so no CustomDrawColumnHeader event fires as in
                // DevExpress; only a derived view can set Handled.
                RaiseCustomDrawColumnHeader(e);
                if (e.Handled)
                {
                    return;
                }
            }
            var bounds = header.Bounds;
            cache.FillRectangle(appearance.GetBackColor(args.State == ObjectState.Normal ? SystemColors.Control : SystemColors.ControlLightLight), bounds);
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                cache.Graphics.DrawLine(pen, bounds.Right - 1, bounds.Top + 3, bounds.Right - 1, bounds.Bottom - 4);
                cache.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            }
            bounds.Inflate(-4, 0);
            StringPainter.Default.DrawString(cache, appearance, header.Caption ?? string.Empty, bounds, new TextOptions { VAlignment = VertAlignment.Center, Trimming = Trimming.EllipsisCharacter });
        }

        private void DrawGroupRow(GraphicsCache cache, RowInfo row)
        {
            var bounds = row.Bounds;
            var graphics = cache.Graphics;
            var button = new Rectangle(bounds.X + 6, bounds.Y + (bounds.Height - 9) / 2, 9, 9);
            bool expanded = IsGroupRowExpanded(row.RowHandle);
            var points = expanded
                ? new[] { new Point(button.Left, button.Top + 2), new Point(button.Right, button.Top + 2), new Point(button.Left + 4, button.Bottom - 1) }
                : new[] { new Point(button.Left + 2, button.Top), new Point(button.Right - 2, button.Top + 4), new Point(button.Left + 2, button.Bottom) };
            graphics.FillPolygon(SystemBrushes.ControlDarkDark, points);
            var appearance = new AppearanceObject { Font = ResourceCache.DefaultCache.GetFont(GridControl.Font, FontStyle.Bold), ForeColor = GridControl.ForeColor };
            var text = Rectangle.FromLTRB(button.Right + 6, bounds.Top, bounds.Right - 4, bounds.Bottom);
            StringPainter.Default.DrawString(cache, appearance, GetGroupRowText(row.RowHandle), text, new TextOptions { VAlignment = VertAlignment.Center, Trimming = Trimming.EllipsisCharacter });
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            }
        }

        private void DrawDataRow(GraphicsCache cache, RowInfo row)
        {
            bool focused = row.RowHandle == FocusedRowHandle;
            // Only the whole row is highlighted; EnableAppearanceFocusedCell is never read, so the
            // focused cell gets no look of its own as it does in DevExpress.
            bool highlight = focused && OptionsSelection.EnableAppearanceFocusedRow;
            if (highlight)
            {
                cache.FillRectangle(FocusedRowBackColor, row.Bounds);
            }
            foreach (var column in ViewInfo.ShownColumns)
            {
                DrawCell(cache, row, column, highlight);
            }

            var graphics = cache.Graphics;
            using (var pen = new Pen(LineColor))
            {
                if (OptionsView.ShowHorizontalLines != DefaultBoolean.False)
                {
                    graphics.DrawLine(pen, row.Bounds.Left, row.Bounds.Bottom - 1, row.Bounds.Right, row.Bounds.Bottom - 1);
                }
                if (OptionsView.ShowVerticalLines != DefaultBoolean.False)
                {
                    foreach (var column in ViewInfo.ShownColumns)
                    {
                        var cell = ViewInfo.GetCellBounds(row, column);
                        graphics.DrawLine(pen, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Paints a cell through the repository item the view picks for it (image values are
        /// drawn as images); the custom-draw hook may replace or extend the default drawing.
        /// </summary>
        private void DrawCell(GraphicsCache cache, RowInfo row, GridColumn column, bool focused)
        {
            var bounds = ViewInfo.GetCellBounds(row, column);
            if (bounds.Width <= 0)
            {
                return;
            }
            var value = GetRowCellValue(row.RowHandle, column);
            var item = GetRowCellRepositoryItem(row.RowHandle, column);
            var appearance = GetCellAppearance(column, focused);
            var editInfo = item.CalcCellViewInfo(cache.Graphics, value is Image ? null : value, bounds, appearance);
            var cell = new GridCellInfo(bounds, editInfo);
            var image = value as Image;
            var e = new RowCellCustomDrawEventArgs(cache, row.RowHandle, column, cell, appearance, editInfo.DisplayText, () =>
            {
                item.Painter.Draw(cache, editInfo);
                if (image != null)
                {
                    cache.Graphics.DrawImage(image, new Rectangle(bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height));
                }
            });
            var clip = cache.Graphics.Clip;
            cache.Graphics.IntersectClip(bounds);
            // The hook's body is empty, so no CustomDrawCell event fires as in DevExpress; only a
            // derived view can take over the drawing.
            RaiseCustomDrawCell(e);
            e.DrawIfNotHandled();
            cache.Graphics.Clip = clip;
        }

        private sealed class GroupInfo
        {
            public int Handle;
            public object Value;
            public int FirstRow;
            public int Count;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    using DevExpress.XtraGrid.Views.Base.ViewInfo;

    /// <summary>What lies under a point of a view.</summary>
    public class GridHitInfo
    {
        /// <summary>
        /// Only a row handle and a column are kept; the public class also reports the hit area,
        /// through HitTest, InRow and the like.
        /// </summary>
        internal GridHitInfo(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        /// <summary>The row under the point, or ColumnView.InvalidRowHandle.</summary>
        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }
    }

    /// <summary>The layout of one cell.</summary>
    public class GridCellInfo
    {
        internal GridCellInfo(Rectangle bounds, BaseEditViewInfo viewInfo)
        {
            Bounds = bounds;
            CellValueRect = bounds;
            ViewInfo = viewInfo;
        }

        public Rectangle Bounds { get; private set; }

        /// <summary>The area the value is drawn in.</summary>
        public Rectangle CellValueRect { get; private set; }

        /// <summary>The editor layout of the value; its text bounds are relative to CellValueRect.</summary>
        public BaseEditViewInfo ViewInfo { get; private set; }
    }

    public class RowInfo
    {
        internal RowInfo(int rowHandle, Rectangle bounds)
        {
            RowHandle = rowHandle;
            Bounds = bounds;
        }

        public int RowHandle { get; private set; }

        public Rectangle Bounds { get; private set; }
    }

    public class HeaderInfo
    {
        internal HeaderInfo(Rectangle bounds, string caption, GridColumn column)
        {
            Bounds = bounds;
            Caption = caption;
            Column = column;
        }

        public Rectangle Bounds { get; private set; }

        public string Caption { get; private set; }

        /// <summary>The column of a column header; null for a band header.</summary>
        public GridColumn Column { get; private set; }
    }

    /// <summary>
    /// Lays out a grid view: caption, headers, then the shown rows. Each column takes a slot of
    /// a data row: a line (RowIndex) and a number of lines; the plain grid puts all on line 0.
    /// </summary>
    public class GridViewInfo : BaseViewInfo
    {
        private readonly Dictionary<GridColumn, Rectangle> slots = new Dictionary<GridColumn, Rectangle>();

        public GridViewInfo(GridView view)
            : base(view)
        {
            Rows = new List<RowInfo>();
            Headers = new List<HeaderInfo>();
            ShownColumns = new List<GridColumn>();
        }

        public new GridView View
        {
            get { return (GridView)base.View; }
        }

        public Rectangle Bounds { get; private set; }

        public Rectangle CaptionBounds { get; private set; }

        public Rectangle RowsBounds { get; private set; }

        public List<RowInfo> Rows { get; private set; }

        public List<HeaderInfo> Headers { get; private set; }

        /// <summary>Columns that have a slot, left to right.</summary>
        public List<GridColumn> ShownColumns { get; private set; }

        public int LineHeight { get; private set; }

        public int ContentHeight { get; private set; }

        internal GridColumn HotColumn { get; set; }

        public Rectangle GetCellBounds(RowInfo row, GridColumn column)
        {
            Rectangle slot;
            if (!slots.TryGetValue(column, out slot))
            {
                return Rectangle.Empty;
            }
            return new Rectangle(slot.X, row.Bounds.Y + slot.Y * LineHeight, slot.Width, slot.Height * LineHeight);
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var row = RowsBounds.Contains(point) ? Rows.FirstOrDefault(item => item.Bounds.Contains(point)) : null;
            if (row == null)
            {
                var header = Headers.FirstOrDefault(item => item.Bounds.Contains(point));
                return new GridHitInfo(ColumnView.InvalidRowHandle, header != null ? header.Column : null);
            }
            var column = ShownColumns.FirstOrDefault(item => GetCellBounds(row, item).Contains(point));
            return new GridHitInfo(row.RowHandle, column);
        }

        /// <summary>Lays out everything for the client area (less the scroll bar width).</summary>
        internal void Calc(Rectangle client, int scrollBarWidth)
        {
            var view = View;
            var font = view.GridControl.Font;
            LineHeight = Math.Max(view.RowHeight, font.Height + 6);
            int groupHeight = Math.Max(view.GroupRowHeight, font.Height + 6);
            Bounds = client;
            int left = client.X;
            int width = Math.Max(0, client.Width - scrollBarWidth - (left - client.X));
            int y = client.Y;
            CaptionBounds = Rectangle.Empty;
            if (view.OptionsView.ShowViewCaption)
            {
                CaptionBounds = new Rectangle(client.X, y, width + left - client.X, LineHeight + 4);
                y = CaptionBounds.Bottom;
            }

            Headers.Clear();
            slots.Clear();
            ShownColumns.Clear();
            int lines = CalcSlots(left, width, slots);
            ShownColumns.AddRange(slots.Keys.OrderBy(column => slots[column].X).ThenBy(column => slots[column].Y));
            y = CalcHeaders(left, width, y, lines);

            RowsBounds = Rectangle.FromLTRB(client.X, y, client.X + width + left - client.X, Math.Max(y, client.Bottom));
            Rows.Clear();
            int rowY = y - view.TopRowPixel;
            foreach (var handle in view.GetShownRows())
            {
                int height = view.IsGroupRow(handle) ? groupHeight : LineHeight * lines;
                Rows.Add(new RowInfo(handle, new Rectangle(left, rowY, width, height)));
                rowY += height + view.RowSeparatorHeight;
            }
            ContentHeight = rowY + view.TopRowPixel - y;
            IsReady = true;
        }

        /// <summary>Header bounds above the rows; returns the y below them.</summary>
        protected virtual int CalcHeaders(int left, int width, int y, int lines)
        {
            if (!View.OptionsView.ShowColumnHeaders)
            {
                return y;
            }
            int height = LineHeight + 2;
            foreach (var column in ShownColumns)
            {
                var slot = slots[column];
                Headers.Add(new HeaderInfo(new Rectangle(slot.X, y + slot.Y * height, slot.Width, slot.Height * height), column.Caption, column));
            }
            return y + lines * height;
        }

        /// <summary>
        /// Gives each shown column its slot (x, first line, width, line count) and returns the
        /// number of lines of a data row. The plain grid shows its visible, ungrouped columns in
        /// VisibleIndex order on one line.
        /// </summary>
        protected virtual int CalcSlots(int left, int width, Dictionary<GridColumn, Rectangle> columnSlots)
        {
            var columns = View.Columns.Where(column => column.Visible && column != View.GroupColumn)
                .Select((column, index) => new { column, index })
                .OrderBy(item => item.column.VisibleIndex).ThenBy(item => item.index)
                .Select(item => item.column).ToList();
            int x = left;
            // Columns are always stretched or shrunk to fill the room here; DevExpress does this
            // only while OptionsView.ColumnAutoWidth is on.
            var widths = FitWidths(columns.Select(column => Tuple.Create(column.Width, column.MinWidth, column.OptionsColumn.FixedWidth)).ToList(), width);
            for (int i = 0; i < columns.Count; i++)
            {
                columnSlots[columns[i]] = new Rectangle(x, 0, widths[i], 1);
                x += widths[i];
            }
            return 1;
        }

        /// <summary>
        /// Fits widths (width, minimum, fixed) into the room: fixed ones keep theirs, the others
        /// are scaled so all fill the room, never below their minimum.
        /// </summary>
        protected static List<int> FitWidths(List<Tuple<int, int, bool>> items, int room)
        {
            var widths = items.Select(item => Math.Max(item.Item1, item.Item2)).ToList();
            int fixedSum = items.Where(item => item.Item3).Sum(item => Math.Max(item.Item1, item.Item2));
            int flexibleSum = widths.Sum() - fixedSum;
            if (flexibleSum <= 0)
            {
                return widths;
            }
            int flexibleRoom = Math.Max(0, room - fixedSum);
            int lastFlexible = items.FindLastIndex(item => !item.Item3);
            int used = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Item3)
                {
                    continue;
                }
                widths[i] = i == lastFlexible
                    ? Math.Max(items[i].Item2, flexibleRoom - used)
                    : Math.Max(items[i].Item2, (int)((long)widths[i] * flexibleRoom / flexibleSum));
                used += widths[i];
            }
            return widths;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Views.Base.Handler;

    /// <summary>Clicks focus rows and expand or collapse group rows; hovering marks the header.</summary>
    public class GridHandler : BaseViewHandler
    {
        public GridHandler(GridView view)
            : base(view)
        {
        }

        public new GridView View
        {
            get { return (GridView)base.View; }
        }

        protected internal override bool OnMouseDown(MouseEventArgs e)
        {
            var dxArgs = e as DXMouseEventArgs;
            if (dxArgs != null && dxArgs.Handled)
            {
                return true;
            }
            var hit = View.CalcHitInfo(e.Location);
            if (View.IsGroupRow(hit.RowHandle))
            {
                View.ToggleGroupRow(hit.RowHandle);
            }
            else if (View.IsDataRow(hit.RowHandle))
            {
                // A click here only moves the focus; DevExpress can also open the cell's in-place
                // editor when the view is editable.
                View.FocusedRowHandle = hit.RowHandle;
            }
            return true;
        }

        protected internal override bool OnMouseMove(MouseEventArgs e)
        {
            var hit = View.CalcHitInfo(e.Location);
            SetHotColumn(hit.RowHandle == ColumnView.InvalidRowHandle ? hit.Column : null);
            return false;
        }

        protected internal override void OnMouseLeave(EventArgs e)
        {
            SetHotColumn(null);
        }

        private void SetHotColumn(Columns.GridColumn column)
        {
            if (View.ViewInfo != null && View.ViewInfo.HotColumn != column)
            {
                View.ViewInfo.HotColumn = column;
                Grid.Invalidate();
            }
        }
    }
}
