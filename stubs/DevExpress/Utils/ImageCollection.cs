// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ImageCollectionImages
    {
        private readonly List<Image> images = new List<Image>();

        public int Count
        {
            get { return images.Count; }
        }

        public Image this[int index]
        {
            get { return images[index]; }
        }

        /// <summary>Adds an image and gives its index.</summary>
        public int Add(Image image)
        {
            images.Add(image);
            return images.Count - 1;
        }

        public void Clear()
        {
            images.Clear();
        }
    }

    /// <summary>A list of images used by index.</summary>
    public class ImageCollection : Component
    {
        public ImageCollection()
        {
            Images = new ImageCollectionImages();
        }

        public ImageCollectionImages Images { get; private set; }

        /// <summary>The image at the index of an ImageCollection or an ImageList, or null.</summary>
        public static Image GetImageListImage(object images, int index)
        {
            if (index < 0)
            {
                return null;
            }
            var collection = images as ImageCollection;
            if (collection != null)
            {
                return index < collection.Images.Count ? collection.Images[index] : null;
            }
            var list = images as ImageList;
            if (list != null)
            {
                return index < list.Images.Count ? list.Images[index] : null;
            }
            return null;
        }
    }
}
