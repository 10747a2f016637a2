/*
 * Holds one row of the license tree. A row is either a text-only node such as a product or main
 * license, with no status, or a license node that carries the license, its model, an "in use"
 * summary and a block status. Blocking replaces the status icon and tooltip supplied by the base
 * class.
 */
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.UI.Common;
using System.Linq;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    internal class TreeNode : LicenseStatusTreeNode
    {
        public TreeNode(TreeNode parent, string text)
            : base(parent, text, null)
        {
        }

        public TreeNode(TreeNode parent, INetworkLicense license, BlockStatus blockStatus)
            : base(parent, license.DisplayString, license.Status)
        {
            License = license;
            Model = license.LicenseModel;
            // For example, 3 in-use clients out of 5 seats are passed as 3 and 5 to the localized
            // format.
            InUse = Localizer.GetFormattedString("Global.InUseFormat", license.InUseClients.Count(), license.SeatCount);
            BlockStatus = blockStatus;
        }

        public INetworkLicense License { get; private set; }

        public Model? Model { get; private set; }

        public string InUse { get; private set; }

        /// <summary>
        /// Has a public setter, and the image getters read it on every call, so changing it later
        /// changes the icon shown.
        /// </summary>
        public BlockStatus BlockStatus { get; set; }

        /// <summary>
        /// Blocked takes priority over whatever license status the base node holds.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                if (BlockStatus == BlockStatus.Blocked)
                {
                    return Repository.GetImageIndex(BlockStatus);
                }

                return base.ImageIndex;
            }
        }

        public override string ImageTooltip
        {
            get
            {
                if (BlockStatus == BlockStatus.Blocked)
                {
                    return Repository.GetDisplayString(BlockStatus);
                }

                return base.ImageTooltip;
            }
        }
    }
}
