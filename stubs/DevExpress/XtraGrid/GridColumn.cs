// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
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
    public class GridColumn
    {
        private int width = 75;
        private int minWidth = 20;
        private bool visible;
        private int visibleIndex = -1;
        private string caption;
        private RepositoryItem columnEdit;
        private UnboundColumnType unboundType;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            AppearanceCell = new AppearanceObject();
            AppearanceCell.Changed += (sender, e) => Changed();
        }

        /// <summary>The view that holds this column.</summary>
        public ColumnView View { get; internal set; }

        public string Name { get; set; }

        public string FieldName { get; set; }

        public string Caption
        {
            get { return caption ?? FieldName; }
            set { caption = value; Changed(); }
        }

        /// <summary>The field's type once data is bound, or the unbound type's.</summary>
        public Type ColumnType { get; internal set; }

        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; Changed(); }
        }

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

        public bool Visible
        {
            get
            {
                return visible;
            }

            set
            {
                visible = value;
                if (value && visibleIndex < 0)
                {
                    visibleIndex = View != null ? View.Columns.Count : 0;
                }
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value; visible = value >= 0; Changed(); }
        }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(value, 0); Changed(); }
        }

        public int MinWidth
        {
            get
            {
                return minWidth;
            }

            set
            {
                if (minWidth != value)
                {
                    minWidth = value;
                    Changed();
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

        private void Changed()
        {
            if (View != null)
            {
                View.LayoutChanged();
            }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        public GridColumnCollection(ColumnView view)
        {
            View = view;
        }

        protected ColumnView View { get; private set; }

        /// <summary>The first column bound to the field (or named so), or null.</summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (var column in this)
                {
                    if (column.FieldName == fieldName)
                    {
                        return column;
                    }
                }
                return null;
            }
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        /// <summary>Adds a visible column, of this collection's column type, for the field.</summary>
        public GridColumn AddField(string fieldName)
        {
            var column = CreateColumn();
            column.FieldName = fieldName;
            column.Name = "col" + fieldName;
            Add(column);
            column.Visible = true;
            return column;
        }

        protected virtual GridColumn CreateColumn()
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
