// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public enum ShowButtonModeEnum
    {
        Default,
        ShowAlways,
        ShowForFocusedRow,
        ShowForFocusedCell,
        ShowOnlyInEditor
    }

    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus,
        RowFullFocus
    }

    public enum RowImagesShowMode
    {
        Default,
        InIndent,
        InCell
    }

    public enum FilterMode
    {
        Default,
        ParentBranch,
        Smart,
        EntireBranch,
        Standard,
        Extended,
        Matches
    }

    /// <summary>What lies under a point of the tree.</summary>
    public enum HitInfoType
    {
        None,
        Column,
        Cell,
        Button,
        Image,
        Empty
    }

    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior(TreeList treeList)
        {
            TreeList = treeList;
            AllowPixelScrolling = DefaultBoolean.Default;
            Editable = true;
            EnableFiltering = true;
        }

        protected TreeList TreeList { get; private set; }

        public DefaultBoolean AllowPixelScrolling { get; set; }

        public bool Editable { get; set; }

        /// <summary>When false, the find filter never hides nodes.</summary>
        public bool EnableFiltering { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public TreeListOptionsMenu()
        {
            EnableColumnMenu = true;
        }

        public bool EnableColumnMenu { get; set; }
    }

    public class TreeListOptionsClipboard
    {
        /// <summary>Copying is not offered by this stand-in, so the flag is not kept.</summary>
        public TreeListOptionsClipboard(bool allowCopy)
        {
            CopyColumnHeaders = DefaultBoolean.Default;
        }

        public DefaultBoolean CopyColumnHeaders { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public TreeListOptionsSelection()
        {
            EnableAppearanceFocusedCell = true;
        }

        public bool EnableAppearanceFocusedCell { get; set; }

        /// <summary>Lets Ctrl+click add nodes to the selection.</summary>
        public bool MultiSelect { get; set; }
    }

    public class TreeListOptionsView
    {
        public TreeListOptionsView(TreeList treeList)
        {
            TreeList = treeList;
            FocusRectStyle = DrawFocusRectStyle.CellFocus;
            ShowIndicator = true;
            ShowVertLines = true;
        }

        protected TreeList TreeList { get; private set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public bool ShowIndicator { get; set; }

        public RowImagesShowMode RowImagesShowMode { get; set; }

        public bool ShowVertLines { get; set; }
    }

    public class TreeListOptionsFilter
    {
        public TreeListOptionsFilter()
        {
            FilterMode = FilterMode.Default;
        }

        /// <summary>Extended also shows the children of matching nodes; otherwise matches and their parents show.</summary>
        public FilterMode FilterMode { get; set; }

        public bool ExpandNodesOnFiltering { get; set; }
    }

    public class TreeListOptionsFind
    {
        /// <summary>Field names, separated by ';', that the find filter searches; empty or "*" for every visible column.</summary>
        public string FindFilterColumns { get; set; }
    }
}
