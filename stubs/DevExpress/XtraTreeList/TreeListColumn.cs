// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowMove = true;
            AllowSort = true;
        }

        public bool AllowMove { get; set; }

        public bool AllowSort { get; set; }

        /// <summary>A fixed column keeps its width when the tree fits its columns.</summary>
        public bool FixedWidth { get; set; }
    }

    /// <summary>A column of the tree showing one field of the bound rows.</summary>
    public class TreeListColumn
    {
        private int width = 75;
        private int minWidth = 20;
        private bool visible;
        private int visibleIndex = -1;
        private string caption;
        private RepositoryItem columnEdit;

        public TreeListColumn()
        {
            OptionsColumn = CreateOptionsColumn();
        }

        /// <summary>The tree that holds this column.</summary>
        public TreeList TreeList { get; internal set; }

        public string Name { get; set; }

        public string FieldName { get; set; }

        public string Caption
        {
            get { return caption ?? FieldName; }
            set { caption = value; Changed(); }
        }

        /// <summary>The type of the bound field, known once data is bound.</summary>
        public Type ColumnType { get; internal set; }

        /// <summary>The repository item that shows the cells; null for plain text.</summary>
        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; Changed(); }
        }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value && visibleIndex < 0 && TreeList != null)
                {
                    visibleIndex = TreeList.Columns.Count;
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
            get { return minWidth; }
            set
            {
                if (minWidth != value)
                {
                    minWidth = value;
                    Changed();
                }
            }
        }

        protected virtual TreeListOptionsColumn CreateOptionsColumn()
        {
            return new TreeListOptionsColumn();
        }

        private void Changed()
        {
            if (TreeList != null)
            {
                TreeList.LayoutChanged();
            }
        }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        public TreeListColumnCollection(TreeList treeList)
        {
            TreeList = treeList;
        }

        protected TreeList TreeList { get; private set; }

        /// <summary>The first column bound to the field, or null.</summary>
        public TreeListColumn this[string fieldName]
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

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        /// <summary>Adds a visible column, of this collection's column type, bound to the field.</summary>
        public TreeListColumn AddField(string fieldName)
        {
            var column = CreateColumn();
            column.FieldName = fieldName;
            column.Name = "col" + fieldName;
            Add(column);
            column.Visible = true;
            return column;
        }

        protected virtual TreeListColumn CreateColumn()
        {
            return new TreeListColumn();
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            item.TreeList = TreeList;
            TreeList.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].TreeList = null;
            base.RemoveItem(index);
            TreeList.LayoutChanged();
        }
    }
}
