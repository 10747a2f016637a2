// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle)
        {
            FocusedRowHandle = focusedRowHandle;
        }

        public int FocusedRowHandle { get; private set; }
    }

    /// <summary>Asks for the value of an unbound column in a row of the list.</summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
        }

        public GridColumn Column { get; private set; }

        /// <summary>The row's index in the bound list.</summary>
        public int ListSourceRowIndex { get; private set; }

        /// <summary>The handler sets the cell's value.</summary>
        public object Value { get; set; }
    }

    /// <summary>Paints a cell: set Handled to skip the default drawing, or call DefaultDraw first.</summary>
    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        internal RowCellCustomDrawEventArgs(GraphicsCache cache, int rowHandle, GridColumn column, GridCellInfo cell, AppearanceObject appearance, string displayText, Action defaultDraw)
            : base(cache, cell.Bounds, appearance, defaultDraw)
        {
            RowHandle = rowHandle;
            Column = column;
            Cell = cell;
            DisplayText = displayText;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        /// <summary>The cell's layout (a GridCellInfo).</summary>
        public object Cell { get; private set; }

        public string DisplayText { get; private set; }
    }

    /// <summary>A view of a grid control: it shows the grid's data and paints into the grid.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private string viewCaption;
        private int initCount;

        /// <summary>The grid this view shows in; its registered view info and handler are made for this view.</summary>
        public GridControl GridControl
        {
            get
            {
                return gridControl;
            }

            set
            {
                if (gridControl != value)
                {
                    gridControl = value;
                    if (value != null)
                    {
                        var registrator = value.GetInfoRegistrator(this);
                        ViewInfo = registrator.CreateViewInfo(this);
                        Handler = registrator.CreateHandler(this);
                    }
                    LayoutChanged();
                }
            }
        }

        public string Name { get; set; }

        public string ViewCaption
        {
            get { return viewCaption; }
            set { viewCaption = value; LayoutChanged(); }
        }

        /// <summary>The name the view's registrator is found by.</summary>
        protected internal virtual string ViewName
        {
            get { return "BaseView"; }
        }

        internal BaseViewInfo ViewInfo { get; private set; }

        internal BaseViewHandler Handler { get; private set; }

        protected bool IsInitializing
        {
            get { return initCount > 0; }
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0 && --initCount == 0)
            {
                RefreshData();
            }
        }

        /// <summary>Marks the layout out of date and repaints the grid.</summary>
        internal void LayoutChanged()
        {
            if (ViewInfo != null)
            {
                ViewInfo.IsReady = false;
            }
            if (GridControl != null)
            {
                GridControl.Invalidate();
            }
        }

        internal abstract void SetDataSource(object dataSource);

        internal abstract void RefreshData();

        internal abstract void Draw(GraphicsCache cache, Rectangle clip);

        internal abstract void ScrollBy(int pixels);
    }

    /// <summary>A view of rows and columns: it reads the bound list, sorts it and keeps the focused row.</summary>
    public abstract class ColumnView : BaseView
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        private readonly RepositoryItemTextEdit defaultEdit = new RepositoryItemTextEdit();
        private object dataSource;
        private IBindingList boundList;
        private List<object> listRows = new List<object>();
        private List<int> rowOrder = new List<int>();
        private int focusedRowHandle = InvalidRowHandle;
        private bool refreshing;

        protected ColumnView()
        {
            Columns = CreateColumnCollection();
            SortInfo = new GridColumnSortInfoCollection(this);
            OptionsBehavior = CreateOptionsBehavior();
            OptionsFind = CreateOptionsFind();
            OptionsSelection = CreateOptionsSelection();
            OptionsView = CreateOptionsView();
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        /// <summary>Raised for each row of an unbound column to get its value.</summary>
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        public GridColumnCollection Columns { get; private set; }

        /// <summary>The columns the rows are sorted by; the first GroupCount of them also group the rows.</summary>
        public GridColumnSortInfoCollection SortInfo { get; private set; }

        public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }

        public ColumnViewOptionsFind OptionsFind { get; private set; }

        public ColumnViewOptionsSelection OptionsSelection { get; private set; }

        public ColumnViewOptionsView OptionsView { get; private set; }

        /// <summary>Data rows are handles 0 to DataRowCount - 1 in shown order; group rows have negative handles.</summary>
        public int FocusedRowHandle
        {
            get
            {
                return focusedRowHandle;
            }

            set
            {
                if (value != focusedRowHandle)
                {
                    focusedRowHandle = value;
                    LayoutChanged();
                    FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(value));
                }
            }
        }

        public int DataRowCount
        {
            get { return rowOrder.Count; }
        }

        public bool IsDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < rowOrder.Count;
        }

        /// <summary>The bound row shown at the handle, or null.</summary>
        public object GetRow(int rowHandle)
        {
            return IsDataRow(rowHandle) ? listRows[rowOrder[rowHandle]] : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return IsDataRow(rowHandle) ? GetListValue(rowOrder[rowHandle], column) : GetGroupRowValue(rowHandle, column);
        }

        /// <summary>The text a cell shows: the value as the column's repository item shows it.</summary>
        internal string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var value = GetRowCellValue(rowHandle, column);
            return value is Image ? string.Empty : GetRowCellRepositoryItem(rowHandle, column).GetDisplayText(value);
        }

        internal override void SetDataSource(object source)
        {
            if (boundList != null)
            {
                boundList.ListChanged -= BoundList_ListChanged;
            }
            dataSource = source;
            boundList = source as IBindingList;
            if (boundList != null)
            {
                boundList.ListChanged += BoundList_ListChanged;
            }
            focusedRowHandle = InvalidRowHandle;
            RefreshData();
            RaiseDataSourceChanged();
        }

        /// <summary>Reads the rows again, sorts them and keeps the focused row when it still exists.</summary>
        internal override void RefreshData()
        {
            if (IsInitializing || refreshing)
            {
                return;
            }
            refreshing = true;
            try
            {
                ReadRows();
            }
            finally
            {
                refreshing = false;
            }
            OnDataRefreshed();
            LayoutChanged();
        }

        private void ReadRows()
        {
            listRows = ListSourceHelper.GetRows(dataSource);
            var properties = ListSourceHelper.GetItemProperties(dataSource, listRows);
            if (Columns.Count == 0 && properties.Count > 0)
            {
                foreach (PropertyDescriptor property in properties)
                {
                    Columns.AddField(property.Name).Caption = property.DisplayName;
                }
            }
            foreach (var column in Columns)
            {
                column.ColumnType = column.UnboundType == UnboundColumnType.String ? typeof(string) : ListSourceHelper.GetFieldType(properties, column.FieldName);
            }

            IEnumerable<int> order = Enumerable.Range(0, listRows.Count);
            IOrderedEnumerable<int> sorted = null;
            foreach (var sortInfo in SortInfo.Where(item => item.SortOrder != ColumnSortOrder.None && item.Column != null))
            {
                Func<int, object> key = index => GetSortValue(index, sortInfo.Column);
                bool descending = sortInfo.SortOrder == ColumnSortOrder.Descending;
                sorted = sorted == null
                    ? (descending ? order.OrderByDescending(key, ValueComparer.Instance) : order.OrderBy(key, ValueComparer.Instance))
                    : (descending ? sorted.ThenByDescending(key, ValueComparer.Instance) : sorted.ThenBy(key, ValueComparer.Instance));
            }
            rowOrder = (sorted ?? order).ToList();
        }

        protected virtual GridColumnCollection CreateColumnCollection()
        {
            return new GridColumnCollection(this);
        }

        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior()
        {
            return new ColumnViewOptionsBehavior(this);
        }

        protected virtual ColumnViewOptionsFind CreateOptionsFind()
        {
            return new ColumnViewOptionsFind();
        }

        protected virtual ColumnViewOptionsSelection CreateOptionsSelection()
        {
            return new ColumnViewOptionsSelection();
        }

        protected virtual ColumnViewOptionsView CreateOptionsView()
        {
            return new ColumnViewOptionsView();
        }

        /// <summary>Which repository item shows a cell: the column's ColumnEdit, or plain text.</summary>
        protected virtual RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            return column.ColumnEdit ?? defaultEdit;
        }

        /// <summary>Run after a new data source is bound: focuses the first data row.</summary>
        protected virtual void RaiseDataSourceChanged()
        {
            if (!IsDataRow(FocusedRowHandle) && DataRowCount > 0)
            {
                FocusedRowHandle = 0;
            }
        }

        /// <summary>Run when the bound list changes: reads the rows again and repaints.</summary>
        protected virtual void OnDataController_ListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshData();
            if (!IsDataRow(FocusedRowHandle) && DataRowCount > 0)
            {
                FocusedRowHandle = 0;
            }
        }

        /// <summary>Run after the rows were read and sorted (grouping is built here).</summary>
        internal virtual void OnDataRefreshed()
        {
        }

        internal virtual object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            return null;
        }

        /// <summary>A field of a row of the bound list; unbound columns ask CustomUnboundColumnData.</summary>
        internal object GetListValue(int listIndex, GridColumn column)
        {
            var row = listRows[listIndex];
            if (column.UnboundType == UnboundColumnType.Bound)
            {
                return ListSourceHelper.GetValue(row, column.FieldName);
            }
            var args = new CustomColumnDataEventArgs(column, listIndex);
            CustomUnboundColumnData?.Invoke(this, args);
            return args.Value;
        }

        internal abstract int CalcBestWidth(GridColumn column);

        private object GetSortValue(int listIndex, GridColumn column)
        {
            var value = GetListValue(listIndex, column);
            return column.SortMode == ColumnSortMode.DisplayText ? (column.ColumnEdit ?? defaultEdit).GetDisplayText(value) : value;
        }

        private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnDataController_ListChanged(sender, e);
        }

        /// <summary>Orders nulls first, then comparable values of one type, then by text.</summary>
        private sealed class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                {
                    return x == null ? (y == null ? 0 : -1) : 1;
                }
                if (x.GetType() == y.GetType() && x is IComparable)
                {
                    return ((IComparable)x).CompareTo(y);
                }
                return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>The layout of a view.</summary>
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }

        /// <summary>False until the layout is calculated for the current data and size.</summary>
        public bool IsReady { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    using System.Windows.Forms;
    using DevExpress.Utils;

    /// <summary>Turns the grid's mouse input into actions on the view.</summary>
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; private set; }

        public GridControl Grid
        {
            get { return View.GridControl; }
        }

        /// <summary>Returns true when the event was used.</summary>
        protected internal virtual bool OnMouseDown(MouseEventArgs e)
        {
            return false;
        }

        protected internal virtual bool OnMouseMove(MouseEventArgs e)
        {
            return false;
        }

        protected internal virtual void OnMouseLeave(EventArgs e)
        {
        }
    }
}
