// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsBehavior
    {
        public ColumnViewOptionsBehavior(ColumnView view)
        {
            View = view;
            AllowPixelScrolling = DefaultBoolean.Default;
            Editable = true;
        }

        protected ColumnView View { get; private set; }

        public DefaultBoolean AllowPixelScrolling { get; set; }

        public bool Editable { get; set; }
    }

    /// <summary>
    /// Empty in this stub; the public class holds the find panel settings, such as AlwaysVisible.
    /// </summary>
    public class ColumnViewOptionsFind
    {
    }

    public class ColumnViewOptionsSelection
    {
        public ColumnViewOptionsSelection()
        {
            EnableAppearanceFocusedCell = true;
        }

        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class ColumnViewOptionsView
    {
        /// <summary>Shows the view's caption above the columns.</summary>
        public bool ShowViewCaption { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus,
        RowFullFocus
    }

    public enum GridAnimationType
    {
        Default,
        NeverAnimate,
        AnimateFocusedItem,
        AnimateAllContent
    }

    public enum GroupDrawMode
    {
        Default,
        Standard,
        Office
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public GridOptionsBehavior(ColumnView view)
            : base(view)
        {
        }

        /// <summary>Whether group rows start expanded.</summary>
        public bool AutoExpandAllGroups { get; set; }
    }

    public class GridOptionsCustomization
    {
        public GridOptionsCustomization()
        {
            AllowColumnMoving = true;
            AllowFilter = true;
            AllowSort = true;
        }

        public bool AllowColumnMoving { get; set; }

        public bool AllowFilter { get; set; }

        public bool AllowSort { get; set; }
    }

    public class GridOptionsDetail
    {
        public GridOptionsDetail()
        {
            EnableMasterViewMode = true;
        }

        public bool EnableMasterViewMode { get; set; }
    }

    public class GridViewOptionsFind : ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; }
    }

    public class GridOptionsMenu
    {
        public GridOptionsMenu()
        {
            EnableColumnMenu = true;
        }

        public bool EnableColumnMenu { get; set; }
    }

    public class GridOptionsClipboard
    {
        /// <summary>Copying is not offered by this stand-in, so the flag is not kept.</summary>
        public GridOptionsClipboard(bool allowCopy)
        {
            CopyColumnHeaders = DefaultBoolean.Default;
        }

        public DefaultBoolean CopyColumnHeaders { get; set; }
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridOptionsSelection()
        {
            EnableAppearanceFocusedRow = true;
        }

        /// <summary>Whether the focused row is painted highlighted.</summary>
        public bool EnableAppearanceFocusedRow { get; set; }
    }

    public class GridOptionsView : ColumnViewOptionsView
    {
        public GridOptionsView()
        {
            ShowIndicator = true;
            ShowGroupPanel = true;
            ShowColumnHeaders = true;
            ShowHorizontalLines = DefaultBoolean.Default;
            ShowVerticalLines = DefaultBoolean.Default;
        }

        public GridAnimationType AnimationType { get; set; }

        public GroupDrawMode GroupDrawMode { get; set; }

        public bool ShowIndicator { get; set; }

        /// <summary>
        /// Nothing here paints a group panel, unlike DevExpress, so this flag only keeps its value.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        public bool ShowColumnHeaders { get; set; }

        public DefaultBoolean ShowHorizontalLines { get; set; }

        public DefaultBoolean ShowVerticalLines { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    using DevExpress.XtraGrid.Views.Grid;

    public class BandedGridOptionsView : GridOptionsView
    {
        public BandedGridOptionsView()
        {
            ShowBands = true;
        }

        public bool ShowBands { get; set; }
    }

    public class OptionsBand
    {
        /// <summary>A fixed band keeps its width when the view fits its bands.</summary>
        public bool FixedWidth { get; set; }
    }
}
