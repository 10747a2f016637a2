// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an editor. A standalone editor owns one; tree and grid columns share one
    /// to show (paint) their cells.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        private BorderStyles borderStyle;
        private DefaultBoolean allowHtmlDraw = DefaultBoolean.Default;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (sender, e) => OnPropertiesChanged();
            AllowFocused = true;
        }

        /// <summary>Raised when a setting changes, so the owner repaints.</summary>
        public event EventHandler PropertiesChanged;

        /// <summary>The registered editor name these settings belong to.</summary>
        [Browsable(false)]
        public virtual string EditorTypeName
        {
            get { return "TextEdit"; }
        }

        public string Name { get; set; }

        public AppearanceObject Appearance { get; private set; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; OnPropertiesChanged(); }
        }

        public bool AllowFocused { get; set; }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; OnPropertiesChanged(); }
        }

        /// <summary>Whether the text is drawn with its markup tags applied.</summary>
        public DefaultBoolean AllowHtmlDraw
        {
            get { return allowHtmlDraw; }
            set { allowHtmlDraw = value; OnPropertiesChanged(); }
        }

        /// <summary>The editor control that owns these settings, if any.</summary>
        [Browsable(false)]
        public BaseEdit OwnerEdit { get; internal set; }

        protected bool IsLoading { get; private set; }

        public virtual void BeginInit()
        {
            IsLoading = true;
        }

        public virtual void EndInit()
        {
            IsLoading = false;
            OnPropertiesChanged();
        }

        /// <summary>The text shown for a value.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            return editValue == null || editValue is DBNull ? string.Empty : Convert.ToString(editValue);
        }

        /// <summary>The registration of this item's editor name.</summary>
        internal EditorClassInfo ClassInfo
        {
            get
            {
                return EditorRegistrationInfo.Default.Editors[EditorTypeName] ?? EditorRegistrationInfo.Default.Editors["TextEdit"];
            }
        }

        /// <summary>A view info of the registered type, for an editor or a cell.</summary>
        internal BaseEditViewInfo CreateViewInfo()
        {
            return ClassInfo.CreateViewInfo(this);
        }

        internal BaseEditPainter Painter
        {
            get { return ClassInfo.Painter; }
        }

        /// <summary>
        /// Lays out a cell that shows the value in the bounds; Painter.Draw(cache, info) then paints it.
        /// </summary>
        internal BaseEditViewInfo CalcCellViewInfo(Graphics graphics, object value, Rectangle bounds, AppearanceObject appearance)
        {
            var info = CreateViewInfo();
            info.EditValue = value;
            info.Bounds = bounds;
            info.IsCell = true;
            info.PaintAppearance.Assign(appearance ?? Appearance);
            info.CalcViewInfo(graphics);
            return info;
        }

        /// <summary>Lays out and paints a cell that shows the value.</summary>
        internal BaseEditViewInfo DrawCell(GraphicsCache cache, object value, Rectangle bounds, AppearanceObject appearance)
        {
            var info = CalcCellViewInfo(cache.Graphics, value, bounds, appearance);
            // A cell with an animated image shows the frame the clock has reached when it is painted.
            var animated = info as IAnimatedItem;
            if (animated != null && animated.IsAnimated)
            {
                int frame = Environment.TickCount / Math.Max(1, animated.AnimationInterval) % Math.Max(1, animated.FramesCount);
                animated.UpdateAnimation(new BaseAnimationInfo(frame, animated.FramesCount));
            }
            Painter.Draw(cache, info);
            return info;
        }

        protected void OnPropertiesChanged()
        {
            if (!IsLoading)
            {
                PropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private TextEditStyles textEditStyle;

        public override string EditorTypeName
        {
            get { return "TextEdit"; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set { textEditStyle = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public override string EditorTypeName
        {
            get { return "MemoEdit"; }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.Add(new EditorButton());
        }

        public override string EditorTypeName
        {
            get { return "ButtonEdit"; }
        }

        public EditorButtonCollection Buttons { get; private set; }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
        }

        public override string EditorTypeName
        {
            get { return "ComboBoxEdit"; }
        }

        public ComboBoxItemCollection Items { get; private set; }

        /// <summary>The values offered in the drop-down, with their text and image index.</summary>
        internal virtual Tuple<object, string, int>[] GetChoices()
        {
            var choices = new Tuple<object, string, int>[Items.Count];
            for (int i = 0; i < Items.Count; i++)
            {
                choices[i] = Tuple.Create(Items[i], GetDisplayText(Items[i]), -1);
            }
            return choices;
        }
    }

    /// <summary>Shows each value as the text and image of its item.</summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox()
        {
            Items = new ImageComboBoxItemCollection();
        }

        public override string EditorTypeName
        {
            get { return "ImageComboBoxEdit"; }
        }

        public new ImageComboBoxItemCollection Items { get; private set; }

        /// <summary>An ImageCollection or an ImageList with the items' images.</summary>
        public object SmallImages { get; set; }

        public override string GetDisplayText(object editValue)
        {
            var item = Items.GetItem(editValue);
            return item != null ? item.Description : base.GetDisplayText(editValue);
        }

        /// <summary>The image index of the value's item, or -1.</summary>
        internal int GetImageIndex(object editValue)
        {
            var item = Items.GetItem(editValue);
            return item != null ? item.ImageIndex : -1;
        }

        internal override Tuple<object, string, int>[] GetChoices()
        {
            var choices = new Tuple<object, string, int>[Items.Count];
            for (int i = 0; i < Items.Count; i++)
            {
                choices[i] = Tuple.Create(Items[i].Value, Items[i].Description, Items[i].ImageIndex);
            }
            return choices;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override string EditorTypeName
        {
            get { return "CheckEdit"; }
        }

        public string Caption { get; set; }

        public override string GetDisplayText(object editValue)
        {
            return Caption ?? string.Empty;
        }
    }

    /// <summary>A progress bar that runs a block back and forth while work goes on.</summary>
    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        private int marqueeAnimationSpeed = 100;

        public override string EditorTypeName
        {
            get { return "MarqueeProgressBarControl"; }
        }

        /// <summary>Milliseconds between two steps of the running block.</summary>
        public int MarqueeAnimationSpeed
        {
            get { return marqueeAnimationSpeed; }
            set { marqueeAnimationSpeed = Math.Max(1, value); OnPropertiesChanged(); }
        }

        public override string GetDisplayText(object editValue)
        {
            return string.Empty;
        }
    }
}
