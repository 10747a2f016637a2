// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using DevExpress.Data;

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
    public class TreeListColumn : FieldColumn
    {
        public TreeListColumn()
        {
            OptionsColumn = CreateOptionsColumn();
        }

        /// <summary>The tree that holds this column.</summary>
        public TreeList TreeList { get; internal set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        protected virtual TreeListOptionsColumn CreateOptionsColumn()
        {
            return new TreeListOptionsColumn();
        }

        /// <summary>A column outside a tree keeps no index.</summary>
        protected override int FirstVisibleIndex
        {
            get { return TreeList != null ? TreeList.Columns.Count : -1; }
        }

        protected override void Changed()
        {
            if (TreeList != null)
            {
                TreeList.LayoutChanged();
            }
        }
    }

    public class TreeListColumnCollection : FieldColumnCollection<TreeListColumn>
    {
        public TreeListColumnCollection(TreeList treeList)
        {
            TreeList = treeList;
        }

        protected TreeList TreeList { get; private set; }

        protected override TreeListColumn CreateColumn()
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
