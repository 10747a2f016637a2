// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraLayout
{
    public class LayoutControlOptionsView
    {
        /// <summary>Whether groups drawn without borders keep their padding.</summary>
        public bool EnableIndentsInGroupsWithoutBorders { get; set; }

        /// <summary>
        /// The layout and paint code never reads this flag, unlike DevExpress, where true makes
        /// child controls take the layout control's look and feel.
        /// </summary>
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
    }

    /// <summary>
    /// Places its controls by a tree of groups and items: each group stacks rows of its visible
    /// items (items with the same Location.Y share a row); hidden items take no space.
    /// </summary>
    public class LayoutControl : ContainerControl, ISupportInitialize, ILayoutControlOwner
    {
        private const int GroupCaptionHeight = 20;
        private readonly LayoutControlImplementor implementor;
        private LayoutControlGroup root;
        private int initCount;
        private bool arranging;

        public LayoutControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            OptionsView = new LayoutControlOptionsView();
            implementor = CreateILayoutControlImplementorCore();
            var group = (LayoutControlGroup)implementor.CreateLayoutGroup(null);
            group.Items.Add(implementor.CreateEmptySpaceItem(group));
            Root = group;
        }

        public LayoutControlOptionsView OptionsView { get; private set; }

        /// <summary>Whether the user may rearrange the items (kept for the designer; the stand-in has no customization form).</summary>
        public bool AllowCustomization { get; set; }

        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                if (root != null)
                {
                    root.Owner = null;
                }
                root = value;
                if (root != null)
                {
                    root.Owner = this;
                }
                RequestLayout();
            }
        }

        Control ILayoutControlOwner.Control
        {
            get { return this; }
        }

        protected virtual LayoutControlImplementor CreateILayoutControlImplementorCore()
        {
            return new LayoutControlImplementor(this);
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            initCount = Math.Max(0, initCount - 1);
            RequestLayout();
        }

        internal void RequestLayout()
        {
            if (initCount == 0 && !arranging)
            {
                PerformLayout();
                Invalidate();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (initCount > 0 || arranging || root == null)
            {
                return;
            }
            arranging = true;
            try
            {
                EnsureItemsForControls();
                var area = DisplayRectangle;
                int height = ArrangeGroup(root, area.X, area.Y, ClientSize.Width, true);
                if (AutoScroll)
                {
                    AutoScrollMinSize = new Size(0, height);
                }
            }
            finally
            {
                arranging = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (root != null)
            {
                PaintGroup(e.Graphics, root);
            }
        }

        /// <summary>Controls added without an item get one, made by the implementor, at the end of the root.</summary>
        private void EnsureItemsForControls()
        {
            var used = new HashSet<Control>(AllItems(root).OfType<LayoutControlItem>().Select(item => item.Control).Where(c => c != null));
            foreach (Control control in Controls)
            {
                if (!used.Contains(control))
                {
                    var item = implementor.CreateLayoutItem(root) as LayoutControlItem;
                    if (item != null)
                    {
                        item.Control = control;
                        item.TextVisible = false;
                        item.Location = new Point(0, int.MaxValue - root.Items.Count);
                        root.Items.Add(item);
                    }
                }
            }
        }

        private static IEnumerable<BaseLayoutItem> AllItems(LayoutGroup group)
        {
            foreach (var item in group.Items)
            {
                yield return item;
                var child = item as LayoutGroup;
                if (child != null)
                {
                    foreach (var inner in AllItems(child))
                    {
                        yield return inner;
                    }
                }
            }
        }

        private int ArrangeGroup(LayoutGroup group, int x, int y, int width, bool visible)
        {
            visible = visible && group.Visible;
            if (!visible)
            {
                foreach (var item in group.Items)
                {
                    ArrangeItem(item, new Rectangle(x, y, width, 0), false);
                }
                group.Bounds = Rectangle.Empty;
                return 0;
            }
            var padding = group.GroupBordersVisible || OptionsView.EnableIndentsInGroupsWithoutBorders ? group.Padding : new Utils.Padding(0);
            int top = y + padding.Top + (group.GroupBordersVisible && group != root ? GroupCaptionHeight : 0);
            int innerX = x + padding.Left;
            int innerWidth = Math.Max(0, width - padding.Width);
            int cursor = top;
            var rows = group.Items.OrderBy(item => item.Location.Y).ThenBy(item => item.Location.X).GroupBy(item => item.Location.Y);
            foreach (var row in rows)
            {
                var shown = row.Where(item => item.Visible).ToList();
                foreach (var hidden in row.Where(item => !item.Visible))
                {
                    ArrangeItem(hidden, Rectangle.Empty, false);
                }
                if (shown.Count == 0)
                {
                    continue;
                }
                int designed = Math.Max(1, shown.Sum(item => Math.Max(1, item.Size.Width)));
                int left = innerX;
                int rowHeight = 0;
                for (int i = 0; i < shown.Count; i++)
                {
                    int itemWidth = i == shown.Count - 1 ? innerX + innerWidth - left : innerWidth * Math.Max(1, shown[i].Size.Width) / designed;
                    int height = ArrangeItem(shown[i], new Rectangle(left, cursor, Math.Max(0, itemWidth), 0), true);
                    rowHeight = Math.Max(rowHeight, height);
                    left += itemWidth;
                }
                cursor += rowHeight;
            }
            int total = cursor - y + padding.Bottom;
            group.Bounds = new Rectangle(x, y, width, total);
            return total;
        }

        /// <summary>Places one item at the top of the area and gives the height it takes.</summary>
        private int ArrangeItem(BaseLayoutItem item, Rectangle area, bool visible)
        {
            var group = item as LayoutGroup;
            if (group != null)
            {
                return ArrangeGroup(group, area.X, area.Y, area.Width, visible);
            }
            var controlItem = item as LayoutControlItem;
            if (!visible)
            {
                item.Bounds = Rectangle.Empty;
                if (controlItem != null && controlItem.Control != null)
                {
                    controlItem.Control.Visible = false;
                }
                return 0;
            }
            var padding = item.Padding;
            int height;
            if (controlItem != null && controlItem.Control != null)
            {
                var control = controlItem.Control;
                int textWidth = item.TextVisible && item.TextSize.Width > 0 ? item.TextSize.Width + item.TextToControlDistance : 0;
                int controlWidth = Math.Max(0, area.Width - padding.Width - textWidth);
                var label = control as LabelControl;
                bool autoHeight = label != null && label.RealAutoSizeMode != LabelAutoSizeMode.None;
                if (label != null && label.RealAutoSizeMode == LabelAutoSizeMode.Horizontal)
                {
                    controlWidth = Math.Min(controlWidth, label.GetPreferredSize(Size.Empty).Width);
                }
                control.Width = controlWidth;
                int controlHeight = autoHeight ? control.Height : Math.Max(control.MinimumSize.Height, item.Size.Height - padding.Height);
                int controlX = area.X + padding.Left + textWidth;
                // Only the horizontal part of ControlAlignment is used: a right alignment moves
                // the control to the right edge. Top, middle and bottom all place it at the top of
                // the area. In DevExpress the vertical part positions the control too.
                if (controlItem.ControlAlignment == ContentAlignment.MiddleRight || controlItem.ControlAlignment == ContentAlignment.TopRight || controlItem.ControlAlignment == ContentAlignment.BottomRight)
                {
                    controlX = area.Right - padding.Right - controlWidth;
                }
                control.Bounds = new Rectangle(controlX, area.Y + padding.Top, controlWidth, controlHeight);
                control.Visible = true;
                height = controlHeight + padding.Height;
            }
            else
            {
                height = Math.Max(item is SimpleSeparator ? 1 : 0, item.Size.Height);
            }
            item.Bounds = new Rectangle(area.X, area.Y, area.Width, height);
            return height;
        }

        private void PaintGroup(Graphics graphics, LayoutGroup group)
        {
            if (!group.Visible || group.Bounds.IsEmpty)
            {
                return;
            }
            if (group.GroupBordersVisible && group != root)
            {
                var r = group.Bounds;
                // Borders and captions use plain system colors with no skin, unlike DevExpress,
                // which paints groups by the current look and feel.
                ControlPaint.DrawBorder(graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                TextRenderer.DrawText(graphics, group.Text, Font, new Rectangle(r.X + 4, r.Y, r.Width - 8, GroupCaptionHeight), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            foreach (var item in group.Items.Where(i => i.Visible && !i.Bounds.IsEmpty))
            {
                if (item is LayoutGroup)
                {
                    PaintGroup(graphics, (LayoutGroup)item);
                }
                else if (item is SimpleSeparator)
                {
                    graphics.FillRectangle(SystemBrushes.ControlDark, new Rectangle(item.Bounds.X, item.Bounds.Y, item.Bounds.Width, 1));
                }
                else if (item.TextVisible && item.TextSize.Width > 0 && !string.IsNullOrEmpty(item.Text))
                {
                    var r = item.Bounds;
                    TextRenderer.DrawText(graphics, item.Text, Font, new Rectangle(r.X + item.Padding.Left, r.Y + item.Padding.Top, item.TextSize.Width, r.Height - item.Padding.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }
    }
}
