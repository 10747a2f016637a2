/*
 * Turns an IServer into display data. It builds a list of the groups the server is a member of,
 * with a placeholder row when there are none. It also builds a flat, pre-sorted list of tree
 * nodes: each product is followed by its licenses, and each license by its main licenses. Callers
 * get an instance only through LoadServerData, and all its properties are fixed at construction.
 */
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using static NationalInstruments.LicenseManagement.LicenseManager.Controls.ScrollableLabelList;
using NationalInstruments.LicenseManagement.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.LicenseManagement.LicenseManager.View
{
    internal class ServerUIData
    {
        private ServerUIData(IServer server)
        {
            ServiceId = server.ServiceId;
            AdminInfo = server.AdminInfo;

            // When Groups is null, both Groups and IsMemberOfGroups keep their defaults, null and
            // false.
            if (server.Groups != null)
            {
                // Only groups with Member status are kept, and each one with a blank or whitespace
                // description gets the localized "no description" text.
                Groups = server.Groups
                               .Where(item => item.MembershipStatus == GroupMembershipStatus.Member)
                               .Select(group => new LabelListItem(group.GroupName, !string.IsNullOrWhiteSpace(group.Description) 
                    ? group.Description 
                    : Localizer.GetString("Global.NoDescriptionAvailable")))
                               .ToList();

                IsMemberOfGroups = Groups.Any();
                if (!IsMemberOfGroups)
                {
                    // Replaces an empty list with one label-only row, so the view always shows
                    // something. IsMemberOfGroups has already been taken from the real list.
                    Groups = new LabelListItem[] { new LabelListItem(Localizer.GetString("Global.NoGroups"), null) };
                }
            }

            LicenseNodes = LoadServerLicenses(server);
            // An empty license list is treated as a failed contact, so a server that answers but
            // has no licenses is reported the same way.
            CouldNotContactServer = !LicenseNodes.Any();
        }

        public string ServiceId { get; }

        public IAdminInfo AdminInfo { get; }

        public IEnumerable<LabelListItem> Groups { get; }

        public bool IsMemberOfGroups { get; }

        public bool CouldNotContactServer { get; }

        public IEnumerable<TreeNode> LicenseNodes { get; }

        public static ServerUIData LoadServerData(IServer server)
        {
            return new ServerUIData(server);
        }

        /// <summary>
        /// Returns the nodes in display order, with each child after its parent. Products are
        /// sorted by name. Licenses are sorted by name, then newest version first, then by model,
        /// so version 2021 comes before 2020.
        /// </summary>
        private static List<TreeNode> LoadServerLicenses(IServer server)
        {
            List<TreeNode> nodes = new List<TreeNode>();

            foreach (var productGroup in server.Licenses
                                               .GroupBy(item => item.Product)
                                               .OrderBy(item => item.Key))
            {
                TreeNode productNode = new TreeNode(null, productGroup.Key);
                nodes.Add(productNode);

                foreach (var license in productGroup.OrderBy(license => license.SortableName)
                                                    .ThenByDescending(license => license.SortableVersion)
                                                    .ThenBy(license => license.LicenseModel))
                {
                    // A license counts as blocked when the server's blocked-package list contains
                    // its package name.
                    var blockStatus = server.BlockedPackages.Contains(license.PackageName) ? BlockStatus.Blocked : BlockStatus.NotBlocked;
                    TreeNode licenseNode = new TreeNode(productNode, license, blockStatus);
                    nodes.Add(licenseNode);

                    foreach (IMainLicense mainLicense in license.AssociatedMainLicenses
                                                                .OrderBy(item => item.SortableName)
                                                                .ThenByDescending(item => item.SortableVersion))
                    {
                        // Main-license rows carry only text, so they have no status or license
                        // attached.
                        nodes.Add(new TreeNode(licenseNode, mainLicense.DisplayString));
                    }
                }
            }

            return nodes;
        }
    }
}
