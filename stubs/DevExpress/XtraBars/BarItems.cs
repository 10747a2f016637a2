// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }

        public BarItemLink Link { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>Owns bar items; a ribbon's manager names its ribbon.</summary>
    public class BarManager : Component
    {
    }

    /// <summary>A command shown by links in bars or ribbon groups.</summary>
    public class BarItem : Component
    {
        private string caption;
        private Image largeGlyph;
        private bool enabled = true;
        private BarItemVisibility visibility;

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raised when a shown value changes, so links update.</summary>
        internal event EventHandler ItemChanged;

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value; OnItemChanged(); }
        }

        /// <summary>The tooltip text of the item's links.</summary>
        public virtual string Hint { get; set; }

        public Image LargeGlyph
        {
            get { return largeGlyph; }
            set { largeGlyph = value; OnItemChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnItemChanged(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; OnItemChanged(); }
        }

        [Browsable(false)]
        public BarManager Manager { get; internal set; }

        /// <summary>Raises ItemClick as a click on the link does.</summary>
        public void PerformClick(BarItemLink link = null)
        {
            if (enabled)
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
            }
        }

        private void OnItemChanged()
        {
            ItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>One showing of an item in a group.</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        internal event EventHandler CollectionChanged;

        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            Add(link);
            return link;
        }

        protected override void InsertItem(int index, BarItemLink item)
        {
            base.InsertItem(index, item);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
