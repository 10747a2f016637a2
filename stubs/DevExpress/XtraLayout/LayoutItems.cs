// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType
    {
        Default,
        SupportHorzAlignment,
        Custom
    }

    /// <summary>An element of a layout: placed in its group's rows by Location, shown by Visibility.</summary>
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility visibility;
        private LayoutControl owner;

        public BaseLayoutItem()
        {
            Padding = new Padding(2);
            TextVisible = true;
            TextToControlDistance = 5;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Padding Padding { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; }
        public int TextToControlDistance { get; set; }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public bool AllowHotTrack { get; set; }

        /// <summary>The group that holds the item.</summary>
        [Browsable(false)]
        public LayoutGroup Parent { get; internal set; }

        /// <summary>Where the layout put the item the last time.</summary>
        [Browsable(false)]
        public Rectangle Bounds { get; internal set; }

        public LayoutVisibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility != value)
                {
                    visibility = value;
                    Owner?.RequestLayout();
                }
            }
        }

        /// <summary>Whether the item is shown at run time.</summary>
        [Browsable(false)]
        public bool Visible
        {
            get { return visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime; }
        }

        [Browsable(false)]
        public LayoutControl Owner
        {
            get { return owner ?? Parent?.Owner; }
            internal set { owner = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Owner?.RequestLayout();
        }
    }

    /// <summary>An item that holds one control.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;

        public LayoutControlItem()
            : this(null, false)
        {
        }

        /// <param name="parent">The group the item belongs to.</param>
        /// <param name="addToParent">Whether the item is added to the group's items now.</param>
        public LayoutControlItem(LayoutControlGroup parent, bool addToParent)
        {
            Parent = parent;
            if (addToParent && parent != null)
            {
                parent.Items.Add(this);
            }
        }

        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
                Owner?.RequestLayout();
            }
        }

        public ContentAlignment ControlAlignment { get; set; }

        /// <summary>Whether the item's area shrinks to the control's own width.</summary>
        public bool TrimClientAreaToControl { get; set; } = true;
    }

    /// <summary>A blank item that keeps space.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem()
            : this(null)
        {
        }

        public EmptySpaceItem(LayoutControlGroup parent)
        {
            Parent = parent;
            Padding = new Padding(0);
            TextVisible = false;
        }
    }

    /// <summary>A one-pixel line between items.</summary>
    public class SimpleSeparator : BaseLayoutItem
    {
        public SimpleSeparator()
        {
            Padding = new Padding(0);
            TextVisible = false;
        }
    }

    public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutGroup owner;

        internal LayoutGroupItemCollection(LayoutGroup owner)
        {
            this.owner = owner;
        }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
            owner.Owner?.RequestLayout();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            owner.Owner?.RequestLayout();
        }
    }

    /// <summary>A group of items, optionally drawn with a border and caption.</summary>
    public class LayoutGroup : BaseLayoutItem
    {
        public LayoutGroup(LayoutGroup parent)
        {
            Parent = parent;
            Items = new LayoutGroupItemCollection(this);
            GroupBordersVisible = true;
        }

        public LayoutGroupItemCollection Items { get; private set; }

        public bool GroupBordersVisible { get; set; }
    }

    public class LayoutControlGroup : LayoutGroup
    {
        public LayoutControlGroup()
            : this(null)
        {
        }

        public LayoutControlGroup(LayoutGroup parent)
            : base(parent)
        {
        }
    }

    /// <summary>The control a layout implementor serves.</summary>
    public interface ILayoutControlOwner
    {
        Control Control { get; }
    }

    /// <summary>Makes the layout's groups and items; a layout control may give its own.</summary>
    public class LayoutControlImplementor
    {
        public LayoutControlImplementor(ILayoutControlOwner owner)
        {
            Owner = owner;
        }

        public ILayoutControlOwner Owner { get; private set; }

        public virtual LayoutGroup CreateLayoutGroup(LayoutGroup parent)
        {
            return new LayoutControlGroup(parent);
        }

        public virtual BaseLayoutItem CreateLayoutItem(LayoutGroup parent)
        {
            return new LayoutControlItem((LayoutControlGroup)parent, false);
        }

        public virtual EmptySpaceItem CreateEmptySpaceItem(LayoutGroup parent)
        {
            return new EmptySpaceItem((LayoutControlGroup)parent);
        }
    }
}
