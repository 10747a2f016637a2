// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>One shown row: its node and where its parts lie.</summary>
    public class RowInfo
    {
        internal RowInfo(TreeListNode node, Rectangle bounds)
        {
            Node = node;
            Bounds = bounds;
        }

        public TreeListNode Node { get; private set; }

        public Rectangle Bounds { get; internal set; }

        /// <summary>The expand button's bounds; empty for a node without children.</summary>
        public Rectangle ButtonBounds { get; internal set; }

        /// <summary>The node image's bounds; empty when the node shows no image.</summary>
        public Rectangle ImageBounds { get; internal set; }

        public Image Image { get; internal set; }
    }

    /// <summary>Lays out the tree: header, columns and the rows of the expanded, unfiltered nodes.</summary>
    public class TreeListViewInfo
    {
        internal const int LevelIndent = 18;
        private const int ImageSpacing = 2;

        private readonly Dictionary<TreeListColumn, Rectangle> columnBounds = new Dictionary<TreeListColumn, Rectangle>();

        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
            Rows = new List<RowInfo>();
            VisibleColumns = new List<TreeListColumn>();
        }

        public TreeList TreeList { get; private set; }

        public List<RowInfo> Rows { get; private set; }

        /// <summary>Shown columns, left to right.</summary>
        public List<TreeListColumn> VisibleColumns { get; private set; }

        public int RowHeight { get; private set; }

        public Rectangle HeaderBounds { get; private set; }

        /// <summary>The area rows are shown in (below the header, left of the scroll bar).</summary>
        public Rectangle RowsBounds { get; private set; }

        /// <summary>Height of all rows together.</summary>
        public int ContentHeight { get; private set; }

        public Rectangle GetColumnBounds(TreeListColumn column)
        {
            Rectangle bounds;
            return column != null && columnBounds.TryGetValue(column, out bounds) ? bounds : Rectangle.Empty;
        }

        /// <summary>The bounds of a row's cell; the first column's cell starts after the indent, button and image.</summary>
        public Rectangle GetCellBounds(RowInfo row, TreeListColumn column)
        {
            var columnRect = GetColumnBounds(column);
            var cell = new Rectangle(columnRect.X, row.Bounds.Y, columnRect.Width, row.Bounds.Height);
            if (VisibleColumns.Count > 0 && column == VisibleColumns[0])
            {
                int left = Math.Max(row.ButtonBounds.IsEmpty ? cell.X + (row.Node.Level + 1) * LevelIndent : row.ButtonBounds.Right + 4, row.ImageBounds.IsEmpty ? 0 : row.ImageBounds.Right + ImageSpacing);
                cell = Rectangle.FromLTRB(Math.Min(left, cell.Right), cell.Y, cell.Right, cell.Bottom);
            }
            return cell;
        }

        public RowInfo GetRow(TreeListNode node)
        {
            return Rows.FirstOrDefault(row => row.Node == node);
        }

        /// <summary>Rows of the nodes whose parents are all expanded, skipping filtered-out nodes.</summary>
        public virtual void Calc(Rectangle client, int scrollBarWidth)
        {
            var tree = TreeList;
            RowHeight = Math.Max(tree.RowHeight, tree.Font.Height + 4);
            int left = client.X;
            int right = client.Right - scrollBarWidth;
            HeaderBounds = new Rectangle(left, client.Y, Math.Max(0, right - left), RowHeight + 4);
            RowsBounds = Rectangle.FromLTRB(client.X, HeaderBounds.Bottom, Math.Max(client.X, right), Math.Max(HeaderBounds.Bottom, client.Bottom));
            CalcColumns(left, right);

            Rows.Clear();
            int y = RowsBounds.Y - tree.TopVisibleNodePixel;
            AddRows(tree.Nodes, left, right, ref y);
            ContentHeight = Rows.Count * RowHeight;
        }

        /// <summary>Widths come from the columns (not below MinWidth); free room goes to the first column.</summary>
        private void CalcColumns(int left, int right)
        {
            VisibleColumns.Clear();
            VisibleColumns.AddRange(TreeList.Columns.Where(column => column.Visible)
                .Select((column, index) => new { column, index })
                .OrderBy(item => item.column.VisibleIndex).ThenBy(item => item.index)
                .Select(item => item.column));
            var widths = VisibleColumns.Select(column => Math.Max(column.Width, column.MinWidth)).ToList();
            int free = right - left - widths.Sum();
            if (free > 0 && widths.Count > 0)
            {
                int target = VisibleColumns.FindIndex(column => !column.OptionsColumn.FixedWidth);
                widths[Math.Max(target, 0)] += free;
            }

            columnBounds.Clear();
            int x = left;
            for (int i = 0; i < VisibleColumns.Count; i++)
            {
                columnBounds[VisibleColumns[i]] = new Rectangle(x, HeaderBounds.Y, widths[i], HeaderBounds.Height);
                x += widths[i];
            }
        }

        private void AddRows(TreeListNodes nodes, int left, int right, ref int y)
        {
            foreach (var node in nodes)
            {
                if (!node.Visible)
                {
                    continue;
                }

                var row = new RowInfo(node, new Rectangle(left, y, right - left, RowHeight));
                int indentLeft = (VisibleColumns.Count > 0 ? GetColumnBounds(VisibleColumns[0]).X : left) + node.Level * LevelIndent;
                if (node.Nodes.Any(child => child.Visible))
                {
                    row.ButtonBounds = new Rectangle(indentLeft + (LevelIndent - 9) / 2, y + (RowHeight - 9) / 2, 9, 9);
                }

                row.Image = TreeList.GetNodeImage(node);
                if (row.Image != null)
                {
                    int imageLeft = indentLeft + LevelIndent;
                    row.ImageBounds = new Rectangle(imageLeft, y + (RowHeight - row.Image.Height) / 2, row.Image.Width, row.Image.Height);
                }

                Rows.Add(row);
                y += RowHeight;
                if (node.Expanded)
                {
                    AddRows(node.Nodes, left, right, ref y);
                }
            }
        }

        /// <summary>What lies under a point: a header, a row's button, image or cell, or the empty area.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var column = VisibleColumns.FirstOrDefault(item => point.X >= GetColumnBounds(item).Left && point.X < GetColumnBounds(item).Right);
            if (HeaderBounds.Contains(point))
            {
                return new TreeListHitInfo(HitInfoType.Column, null, column);
            }

            if (!RowsBounds.Contains(point))
            {
                return new TreeListHitInfo(HitInfoType.None, null, null);
            }

            var row = Rows.FirstOrDefault(item => item.Bounds.Top <= point.Y && point.Y < item.Bounds.Bottom);
            if (row == null)
            {
                return new TreeListHitInfo(HitInfoType.Empty, null, null);
            }

            var button = row.ButtonBounds;
            button.Inflate(4, 4);
            var type = !row.ButtonBounds.IsEmpty && button.Contains(point) ? HitInfoType.Button
                : row.ImageBounds.Contains(point) ? HitInfoType.Image
                : HitInfoType.Cell;
            return new TreeListHitInfo(type, row.Node, column);
        }
    }
}
