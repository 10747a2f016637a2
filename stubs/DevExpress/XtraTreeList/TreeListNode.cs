// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A row of the tree, made for one record of the bound list.</summary>
    public class TreeListNode
    {
        private bool expanded;

        internal TreeListNode(TreeList treeList, object record, TreeListNode parent)
        {
            TreeList = treeList;
            Record = record;
            ParentNode = parent;
            Nodes = new TreeListNodes();
            Visible = true;
        }

        public TreeList TreeList { get; private set; }

        public TreeListNode ParentNode { get; internal set; }

        public TreeListNodes Nodes { get; private set; }

        public bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }

        /// <summary>Depth below the roots: 0 for a root node.</summary>
        public int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded != value)
                {
                    expanded = value;
                    TreeList.LayoutChanged();
                }
            }
        }

        public bool Selected
        {
            get { return TreeList.Selection.Contains(this); }
        }

        /// <summary>False while the find filter hides the node.</summary>
        public bool Visible { get; set; }

        /// <summary>The value of a column's field.</summary>
        public object this[TreeListColumn column]
        {
            get { return column == null ? null : this[column.FieldName]; }
        }

        /// <summary>The value of a field of the node's record.</summary>
        public object this[string fieldName]
        {
            get { return ListSourceHelper.GetValue(Record, fieldName); }
        }

        internal object Record { get; private set; }

        /// <summary>The text the column at this index shows for the node.</summary>
        public string GetDisplayText(int columnIndex)
        {
            return TreeList.GetDisplayText(this, TreeList.Columns[columnIndex]);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();

        public int Count
        {
            get { return nodes.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return nodes[index]; }
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(TreeListNode node)
        {
            nodes.Add(node);
        }

        internal void Clear()
        {
            nodes.Clear();
        }
    }

    /// <summary>Runs an operation on every node, parents before their children.</summary>
    public class TreeListNodesIterator
    {
        private readonly TreeList treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public void DoOperation(TreeListOperation operation)
        {
            DoOperation(treeList.Nodes, operation);
        }

        private static void DoOperation(TreeListNodes nodes, TreeListOperation operation)
        {
            foreach (var node in nodes)
            {
                operation.Execute(node);
                DoOperation(node.Nodes, operation);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    using DevExpress.XtraTreeList.Nodes;

    /// <summary>Work done on each node by a nodes iterator.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }
}
