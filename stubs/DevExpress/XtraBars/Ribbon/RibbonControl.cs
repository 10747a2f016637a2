// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonBarManager : BarManager
    {
        internal RibbonBarManager(RibbonControl ribbon)
        {
            Ribbon = ribbon;
        }

        public RibbonControl Ribbon { get; private set; }
    }

    /// <summary>A group of item links on a ribbon page.</summary>
    public class RibbonPageGroup : Component
    {
        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.CollectionChanged += (sender, e) => Ribbon?.RefreshPage();
        }

        public string Name { get; set; }

        /// <summary>
        /// This caption is never drawn in this stub; in the suite the ribbon shows a group's Text
        /// as its caption below the group's items.
        /// </summary>
        public string Text { get; set; }

        public bool ShowCaptionButton { get; set; } = true;

        public BarItemLinkCollection ItemLinks { get; private set; }

        [Browsable(false)]
        public RibbonPage Page { get; internal set; }

        [Browsable(false)]
        public RibbonControl Ribbon
        {
            get { return Page?.Ribbon; }
        }

        /// <summary>Makes an empty group of this group's type.</summary>
        protected virtual RibbonPageGroup CreateGroup()
        {
            return new RibbonPageGroup();
        }
    }

    /// <summary>A tab of the ribbon with its groups.</summary>
    public class RibbonPage : Component
    {
        private string text;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value; Ribbon?.Invalidate(); }
        }

        /// <summary>
        /// Setting Visible here does not repaint the tabs or move the selection; in the suite a
        /// page's tab is shown or hidden as soon as Visible changes.
        /// </summary>
        public bool Visible { get; set; } = true;

        public RibbonPageGroupCollection Groups { get; private set; }

        [Browsable(false)]
        public RibbonControl Ribbon { get; internal set; }

        /// <summary>Makes an empty page of this page's type.</summary>
        protected virtual RibbonPage CreatePage()
        {
            return new RibbonPage();
        }
    }

    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            this.page = page;
        }

        /// <summary>
        /// Only inserts are handled. In this stub, removing a group leaves its Page set and its
        /// buttons shown until the next refresh; the suite takes the group off the ribbon.
        /// </summary>
        protected override void InsertItem(int index, RibbonPageGroup item)
        {
            item.Page = page;
            base.InsertItem(index, item);
            page.Ribbon?.RefreshPage();
        }
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            this.ribbon = ribbon;
        }

        protected override void InsertItem(int index, RibbonPage item)
        {
            item.Ribbon = ribbon;
            base.InsertItem(index, item);
            ribbon.OnPagesChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Ribbon = null;
            base.RemoveItem(index);
            ribbon.OnPagesChanged();
        }
    }

    public class RibbonBarItems : Collection<BarItem>
    {
        private readonly RibbonControl ribbon;

        internal RibbonBarItems(RibbonControl ribbon)
        {
            this.ribbon = ribbon;
        }

        protected override void InsertItem(int index, BarItem item)
        {
            item.Manager = ribbon.Manager;
            item.ItemChanged += ribbon.OnItemChanged;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].ItemChanged -= ribbon.OnItemChanged;
            base.RemoveItem(index);
        }
    }

    /// <summary>Page tabs on top; the selected page's groups show their items as buttons that raise ItemClick.</summary>
    public class RibbonControl : Control
    {
        private const int TabHeight = 26;
        private const int ButtonHeight = 72;
        private readonly List<Tuple<RibbonPage, Rectangle>> tabs = new List<Tuple<RibbonPage, Rectangle>>();
        private readonly List<Tuple<BarItemLink, Button>> buttons = new List<Tuple<BarItemLink, Button>>();
        private readonly List<int> separators = new List<int>();
        private readonly ToolTip toolTip = new ToolTip();
        private RibbonPage selectedPage;

        public RibbonControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Manager = new RibbonBarManager(this);
            Pages = new RibbonPageCollection(this);
            Items = new RibbonBarItems(this);
            Dock = DockStyle.Top;
            Height = TabHeight + ButtonHeight + 12;
        }

        public event EventHandler SelectedPageChanged;

        public RibbonBarManager Manager { get; private set; }

        public RibbonPageCollection Pages { get; private set; }

        public RibbonBarItems Items { get; private set; }

        public RibbonPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                if (selectedPage == value || (value != null && !Pages.Contains(value)))
                {
                    return;
                }
                selectedPage = value;
                RefreshPage();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void OnPagesChanged()
        {
            if (selectedPage == null || !Pages.Contains(selectedPage))
            {
                selectedPage = Pages.FirstOrDefault(p => p.Visible);
            }
            RefreshPage();
        }

        internal void OnItemChanged(object sender, EventArgs e)
        {
            foreach (var pair in buttons.Where(b => b.Item1.Item == sender))
            {
                UpdateButton(pair.Item1.Item, pair.Item2);
            }
            PerformLayout();
            Invalidate();
        }

        /// <summary>Makes the buttons of the selected page again.</summary>
        internal void RefreshPage()
        {
            foreach (var pair in buttons)
            {
                Controls.Remove(pair.Item2);
                pair.Item2.Dispose();
            }
            buttons.Clear();
            if (selectedPage != null)
            {
                foreach (var group in selectedPage.Groups)
                {
                    foreach (var link in group.ItemLinks)
                    {
                        var button = new Button
                        {
                            TextImageRelation = TextImageRelation.ImageAboveText,
                            FlatStyle = FlatStyle.Flat,
                            BackColor = SystemColors.Window,
                            TabStop = false,
                            Tag = group
                        };
                        button.FlatAppearance.BorderSize = 0;
                        button.Click += (sender, e) => link.Item.PerformClick(link);
                        UpdateButton(link.Item, button);
                        buttons.Add(Tuple.Create(link, button));
                        Controls.Add(button);
                    }
                }
            }
            PerformLayout();
            Invalidate();
        }

        private void UpdateButton(BarItem item, Button button)
        {
            button.Text = item.Caption;
            button.Image = item.LargeGlyph;
            button.Enabled = item.Enabled;
            button.Visible = item.Visibility == BarItemVisibility.Always || item.Visibility == BarItemVisibility.OnlyInRuntime;
            toolTip.SetToolTip(button, item.Hint);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            separators.Clear();
            int x = 4;
            object group = null;
            foreach (var pair in buttons)
            {
                var button = pair.Item2;
                if (!button.Visible)
                {
                    continue;
                }
                if (group != null && group != button.Tag)
                {
                    separators.Add(x + 3);
                    x += 8;
                }
                group = button.Tag;
                int width = Math.Max(64, TextRenderer.MeasureText(button.Text ?? string.Empty, button.Font).Width + 16);
                button.Bounds = new Rectangle(x, TabHeight + 6, width, ButtonHeight);
                x += width + 2;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(SystemColors.Control);
            g.FillRectangle(SystemBrushes.Window, new Rectangle(0, TabHeight, Width, Height - TabHeight));
            tabs.Clear();
            int x = 4;
            foreach (var page in Pages.Where(p => p.Visible))
            {
                int width = TextRenderer.MeasureText(page.Text ?? string.Empty, Font).Width + 24;
                var r = new Rectangle(x, 2, width, TabHeight - 2);
                tabs.Add(Tuple.Create(page, r));
                if (page == selectedPage)
                {
                    g.FillRectangle(SystemBrushes.Window, r);
                    ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                    g.FillRectangle(SystemBrushes.Window, new Rectangle(r.X + 1, r.Bottom - 1, r.Width - 2, 2));
                }
                TextRenderer.DrawText(g, page.Text, Font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += width + 2;
            }
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                g.DrawLine(pen, 0, Height - 1, Width, Height - 1);
                foreach (int separator in separators)
                {
                    g.DrawLine(pen, separator, TabHeight + 8, separator, TabHeight + ButtonHeight + 2);
                }
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var tab = tabs.FirstOrDefault(t => t.Item2.Contains(e.Location));
            if (tab != null)
            {
                SelectedPage = tab.Item1;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
