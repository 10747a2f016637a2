// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        /// <summary>A fixed column keeps its width when the view fits its columns.</summary>
        public bool FixedWidth { get; set; }
    }

    /// <summary>A column of a view showing one field of the bound rows, or an unbound value.</summary>
    public class GridColumn : FieldColumn
    {
        private UnboundColumnType unboundType;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            AppearanceCell = new AppearanceObject();
            AppearanceCell.Changed += (sender, e) => Changed();
        }

        /// <summary>The view that holds this column.</summary>
        public ColumnView View { get; internal set; }

        public OptionsColumn OptionsColumn { get; private set; }

        /// <summary>The look of this column's cells.</summary>
        public AppearanceObject AppearanceCell { get; private set; }

        public ColumnSortMode SortMode { get; set; }

        /// <summary>Not Bound: the values come from the view's CustomUnboundColumnData event.</summary>
        public UnboundColumnType UnboundType
        {
            get
            {
                return unboundType;
            }

            set
            {
                unboundType = value;
                if (View != null)
                {
                    View.RefreshData();
                }
            }
        }

        /// <summary>Sizes the column to its widest header or cell text.</summary>
        public void BestFit()
        {
            if (View != null)
            {
                Width = Math.Max(View.CalcBestWidth(this), MinWidth);
            }
        }

        protected override int FirstVisibleIndex
        {
            get { return View != null ? View.Columns.Count : 0; }
        }

        protected override void Changed()
        {
            if (View != null)
            {
                View.LayoutChanged();
            }
        }
    }

    public class GridColumnCollection : FieldColumnCollection<GridColumn>
    {
        public GridColumnCollection(ColumnView view)
        {
            View = view;
        }

        protected ColumnView View { get; private set; }

        protected override GridColumn CreateColumn()
        {
            return new GridColumn();
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = View;
            View.RefreshData();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            View.RefreshData();
        }
    }

    /// <summary>A column the rows are sorted by, in an order.</summary>
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }

        public ColumnSortOrder SortOrder { get; private set; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly ColumnView view;

        internal GridColumnSortInfoCollection(ColumnView view)
        {
            this.view = view;
        }

        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (var sortInfo in sortInfos)
            {
                Add(sortInfo);
            }
        }

        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            base.InsertItem(index, item);
            view.RefreshData();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            view.RefreshData();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            view.RefreshData();
        }
    }
}
