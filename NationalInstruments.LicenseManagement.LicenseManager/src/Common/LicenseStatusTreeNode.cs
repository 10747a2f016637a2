/*
 * Base for tree list rows that show a licensing status icon and tooltip. Each node is its own Id
 * and stores its parent node as ParentId, so parent links are object references. A null status
 * gives no image and no tooltip.
 */
using NationalInstruments.LicenseManagement.Engine;

namespace NationalInstruments.LicenseManagement.LicenseManager.Common
{
    internal abstract class LicenseStatusTreeNode
    {
        public object Id { get { return this; } }
        public object ParentId { get; private set; }
        public string Name { get; private set; }
        public LicensingStatus? Status { get; private set; }

        public virtual int ImageIndex
        {
            get
            {
                if (Status.HasValue)
                {
                    var imageIndex = Repository.GetImageIndex(Status.Value);
                    // Repository.GetImageIndex returns -1 for a value that is unregistered or
                    // registered without an image. Both cases fall back to the no-image index.
                    if (imageIndex != -1)
                    {
                        return imageIndex;
                    }
                }

                return UI.Controls.IxridexTreeList.ImageIndexNoImage;
            }
        }

        public virtual string ImageTooltip
        {
            get
            {
                return Status.HasValue ? Repository.GetDisplayString(Status.Value) : null;
            }
        }

        protected LicenseStatusTreeNode(LicenseStatusTreeNode parent, string text, LicensingStatus? status)
        {
            ParentId = parent;
            Name = text;
            Status = status;
        }
    }
}
