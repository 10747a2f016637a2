// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat,
        HotFlat,
        UltraFlat,
        Style3D,
        Office2003
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    /// <summary>A button shown at the right of a button edit.</summary>
    public class EditorButton
    {
        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
    }

    public class ComboBoxItemCollection : Collection<object>
    {
    }

    /// <summary>An item of an image combo box: the text shown for a value, with an image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem()
            : this(string.Empty, null, -1)
        {
        }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public class ImageComboBoxItemCollection : Collection<ImageComboBoxItem>
    {
        public void AddRange(ImageComboBoxItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>The item whose value equals the given value, or null.</summary>
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (var item in this)
            {
                if (Equals(item.Value, value))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
