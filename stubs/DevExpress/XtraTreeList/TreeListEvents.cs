// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public delegate void CustomDrawEmptyAreaEventHandler(object sender, CustomDrawEmptyAreaEventArgs e);

    /// <summary>What lies under a point of the tree.</summary>
    public class TreeListHitInfo
    {
        internal TreeListHitInfo(HitInfoType hitInfoType, TreeListNode node, TreeListColumn column)
        {
            HitInfoType = hitInfoType;
            Node = node;
            Column = column;
        }

        public HitInfoType HitInfoType { get; private set; }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }
    }

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, string cellText, TreeListEditViewInfo editViewInfo, Action defaultDraw)
            : base(cache, bounds, appearance, defaultDraw)
        {
            Node = node;
            Column = column;
            CellText = cellText;
            EditViewInfo = editViewInfo;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public string CellText { get; private set; }

        /// <summary>The cell's editor layout, in the tree's coordinates.</summary>
        public TreeListEditViewInfo EditViewInfo { get; private set; }
    }

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawColumnHeaderEventArgs(GraphicsCache cache, AppearanceObject appearance, TreeListColumn column, ObjectInfoArgs objectArgs, Action defaultDraw)
            : base(cache, objectArgs.Bounds, appearance, defaultDraw)
        {
            Column = column;
            ObjectArgs = objectArgs;
        }

        public TreeListColumn Column { get; private set; }

        /// <summary>The header's bounds and state (normal, hot, pressed).</summary>
        public ObjectInfoArgs ObjectArgs { get; private set; }
    }

    public class CustomDrawEmptyAreaEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawEmptyAreaEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, Action defaultDraw)
            : base(cache, bounds, appearance, defaultDraw)
        {
        }
    }

    public class GetNodeDisplayValueEventArgs : EventArgs
    {
        internal GetNodeDisplayValueEventArgs(TreeListNode node, TreeListColumn column, object value)
        {
            Node = node;
            Column = column;
            Value = value;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        /// <summary>The value shown in the cell; handlers may replace it.</summary>
        public object Value { get; set; }
    }

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        internal GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance)
        {
            Node = node;
            Column = column;
            Appearance = appearance;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }

    public class GetCustomNodeCellEditEventArgs : EventArgs
    {
        internal GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(TreeListMenu menu, TreeListHitInfo hitInfo)
        {
            Menu = menu;
            HitInfo = hitInfo;
            Allow = true;
        }

        public TreeListMenu Menu { get; private set; }

        public TreeListHitInfo HitInfo { get; private set; }

        /// <summary>False keeps the menu from showing.</summary>
        public bool Allow { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>The tree's right-click menu; handlers fill its items.</summary>
    public class TreeListMenu : DXPopupMenu
    {
        public TreeListMenu(TreeList treeList)
        {
            TreeList = treeList;
        }

        public TreeList TreeList { get; private set; }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>The editor layout of one cell, in the tree's coordinates.</summary>
    public class TreeListEditViewInfo
    {
        internal TreeListEditViewInfo(BaseEditViewInfo info)
        {
            Info = info;
        }

        internal BaseEditViewInfo Info { get; private set; }

        /// <summary>Where the cell's text goes.</summary>
        public Rectangle GetTextBounds()
        {
            var bounds = Info.GetTextBounds();
            bounds.Offset(Info.ContentRect.Location);
            return bounds;
        }
    }
}
