using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.LicenseManager.Common;
using NationalInstruments.LicenseManagement.LicenseManager.View;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Controls;
using Xunit;
using Version = NationalInstruments.LicenseManagement.ClientInteraction.Version;

namespace NationalInstruments.LicenseManagement.Tests.LicenseManager
{
    /// <summary>
    /// Stands in for a main license: always Unlicensed with no expiration, so only its name and
    /// version decide where it lands under a network license.
    /// </summary>
    internal class FakeMainLicense : IMainLicense
    {
        /// <summary>
        /// The display string and the sort name are the same text, so the ordering assertions can
        /// compare node names directly.
        /// </summary>
        public FakeMainLicense(string name, string version) { DisplayString = SortableName = name; SortableVersion = new Version(version); }
        public string DisplayString { get; }
        public string SortableName { get; }
        public Version SortableVersion { get; }
        public LicenseCategory Category => LicenseCategory.Application;
        public LicensingStatus Status => LicensingStatus.Unlicensed;
        public LicensingStatus? StatusInitial => null;
        public DateTimeOffset? Expiration => null;
        public DateTimeOffset? ExpirationInitial => null;
        public LicensingStatus StatusLicenseOnly => Status;
    }

    /// <summary>
    /// Stands in for a network license. Its display string joins name, version and model with
    /// single spaces, e.g. "Core 2.0 UserBased", and the expected node names below use that form.
    /// </summary>
    internal class FakeNetworkLicense : INetworkLicense
    {
        public FakeNetworkLicense(string product, string name, string version, Model model, string package = null)
        {
            Product = product;
            DisplayString = name + " " + version + " " + model;
            SortableName = name;
            SortableVersion = new Version(version);
            LicenseModel = model;
            // Without a package argument the package name is the license name, so tests about
            // blocking must pass the package when several licenses share one.
            PackageName = package ?? name;
        }

        public string DisplayString { get; }
        public string SortableName { get; }
        public Version SortableVersion { get; }
        public string PackageName { get; }
        public LicensingStatus Status { get; set; } = LicensingStatus.Licensed;
        public DateTimeOffset? Expiration => null;
        public IEnumerable<IMainLicense> AssociatedMainLicenses { get; set; } = new IMainLicense[0];
        public string Product { get; }
        public Model LicenseModel { get; }
        /// <summary>
        /// Fixed at 5 with no in-use clients, so the in-use text is always formatted with 0 and 5.
        /// </summary>
        public int SeatCount => 5;
        public IEnumerable<IInUseClient> InUseClients => new IInUseClient[0];
    }

    internal class FakeGroup : IGroup
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string Description { get; set; }
        public GroupType GroupType { get; set; }
        public GroupMembershipStatus MembershipStatus { get; set; }
    }

    internal class FakeAdminInfo : IAdminInfo
    {
        public string Name => "Admin";
        public string Phone => null;
        public string Email => null;
        public string Url => null;
    }

    /// <summary>
    /// ServiceId is set while AdminInfo is null and CachedAdminInfo is not. Block and unblock
    /// throw, so a load that tried either would fail.
    /// </summary>
    internal class FakeServer : IServer
    {
        public string DisplayName => "server.local";
        public string ServiceId => "service-1";
        public string CachedServiceId => null;
        public IAdminInfo AdminInfo => null;
        public IAdminInfo CachedAdminInfo => new FakeAdminInfo();
        public IEnumerable<IGroup> Groups { get; set; }
        public IEnumerable<INetworkLicense> Licenses { get; set; } = new INetworkLicense[0];
        public IEnumerable<string> BlockedPackages { get; set; } = new string[0];
        public IEnumerable<ICustomField> UserInfo => new ICustomField[0];
        public IEnumerable<ICustomField> ComputerInfo => new ICustomField[0];
        public void BlockPackage(string packageName) { throw new InvalidOperationException("refused"); }
        public void UnblockPackage(string packageName) { throw new InvalidOperationException("refused"); }
        public bool SendRequestToServer(IEnumerable<string> groupIds, IEnumerable<ICustomField> clientInfo, GroupType groupType) => false;
    }

    public class ServerUIDataTests
    {
        [Fact]
        public void NodesAreOrderedByProductNameVersionDescendingAndModel()
        {
            // The licenses are listed out of order on purpose: two products, one version in two
            // models, and main licenses given in reverse name order.
            var server = new FakeServer
            {
                Licenses = new INetworkLicense[]
                {
                    new FakeNetworkLicense("Zeta", "Core", "1.0", Model.UserBased),
                    new FakeNetworkLicense("Alpha", "Core", "1.5", Model.ComputerBased),
                    new FakeNetworkLicense("Alpha", "Core", "2.0", Model.UserBased) { AssociatedMainLicenses = new[] { new FakeMainLicense("Main B", "1.0"), new FakeMainLicense("Main A", "1.0") } },
                    new FakeNetworkLicense("Alpha", "Core", "1.5", Model.UserBased),
                    new FakeNetworkLicense("Alpha", "Addon", "1.0", Model.UserBased),
                },
            };
            var data = ServerUIData.LoadServerData(server);
            // Products come in name order, each followed by its licenses by name, then by version
            // descending (2.0 before 1.5), then UserBased before ComputerBased. Main licenses sit
            // directly under their network license, sorted by name.
            Assert.Equal(new[]
            {
                "Alpha", "Addon 1.0 UserBased", "Core 2.0 UserBased", "Main A", "Main B", "Core 1.5 UserBased", "Core 1.5 ComputerBased",
                "Zeta", "Core 1.0 UserBased",
            }, data.LicenseNodes.Select(node => node.Name));
            var nodes = data.LicenseNodes.ToList();
            // Product nodes are roots. License nodes point to their product node, and main license
            // nodes point to their network license node and carry no model.
            Assert.Null(nodes[0].ParentId);
            Assert.Same(nodes[0], nodes[1].ParentId);
            Assert.Same(nodes[2], nodes[3].ParentId);
            Assert.Null(nodes[3].Model);
            // Having any license at all counts as having reached the server.
            Assert.False(data.CouldNotContactServer);
        }

        [Fact]
        public void EveryLicenseOfABlockedPackageIsBlocked()
        {
            var server = new FakeServer
            {
                Licenses = new INetworkLicense[]
                {
                    new FakeNetworkLicense("P", "A", "1.0", Model.UserBased, "pkg1"),
                    new FakeNetworkLicense("P", "B", "1.0", Model.ComputerBased, "pkg1"),
                    new FakeNetworkLicense("P", "C", "1.0", Model.UserBased, "pkg2"),
                },
                BlockedPackages = new[] { "pkg1" },
            };
            // Skip(1) drops the single product node "P". The rest are A, B and C in name order,
            // and B is blocked only because it shares pkg1.
            var blocked = ServerUIData.LoadServerData(server).LicenseNodes.Skip(1).Select(node => node.BlockStatus == BlockStatus.Blocked);
            Assert.Equal(new[] { true, true, false }, blocked);
        }

        [Fact]
        public void NoLicensesMeansCouldNotContactAndNullGroupsStayNull()
        {
            // The default server has no licenses and null groups.
            var data = ServerUIData.LoadServerData(new FakeServer());
            Assert.True(data.CouldNotContactServer);
            Assert.Empty(data.LicenseNodes);
            // Null groups stay null rather than becoming the placeholder line that an empty
            // membership gets.
            Assert.Null(data.Groups);
            Assert.False(data.IsMemberOfGroups);
            // The service id is still read even though the server counts as not contacted.
            Assert.Equal("service-1", data.ServiceId);
        }

        [Fact]
        public void OnlyMemberGroupsAreListedWithAPlaceholderForAMissingDescription()
        {
            var data = ServerUIData.LoadServerData(new FakeServer
            {
                Groups = new[]
                {
                    new FakeGroup { GroupName = "Lab", Description = "Lab PCs", MembershipStatus = GroupMembershipStatus.Member },
                    new FakeGroup { GroupName = "Office", Description = " ", MembershipStatus = GroupMembershipStatus.Member },
                    new FakeGroup { GroupName = "Other", MembershipStatus = GroupMembershipStatus.NotAMember },
                },
            });
            Assert.True(data.IsMemberOfGroups);
            Assert.Equal(new[] { "Lab|Lab PCs", "Office|" + Localizer.GetString("Global.NoDescriptionAvailable") },
                data.Groups.Select(item => item.Text + "|" + item.ToolTip));
        }

        [Fact]
        public void NoMembershipGivesOnePlaceholderLine()
        {
            var data = ServerUIData.LoadServerData(new FakeServer
            {
                Groups = new[] { new FakeGroup { GroupName = "Other", MembershipStatus = GroupMembershipStatus.PendingAdd } },
            });
            Assert.False(data.IsMemberOfGroups);
            var item = Assert.Single(data.Groups);
            Assert.Equal(Localizer.GetString("Global.NoGroups"), item.Text);
            Assert.Null(item.ToolTip);
        }
    }

    public class TreeNodeRulesTests
    {
        [Fact]
        public void NetworkNodeShowsItsStatusUntilBlocked()
        {
            var license = new FakeNetworkLicense("P", "A", "1.0", Model.UserBased) { Status = LicensingStatus.Evaluation };
            var node = new TreeNode(null, license, BlockStatus.Unblocked);
            Assert.Equal(Repository.GetImageIndex(LicensingStatus.Evaluation), node.ImageIndex);
            Assert.Equal(Repository.GetDisplayString(LicensingStatus.Evaluation), node.ImageTooltip);
            Assert.Equal(Localizer.GetFormattedString("Global.InUseFormat", 0, 5), node.InUse);

            // Once blocked, the image and tooltip come from the block status, and the licensing
            // status is no longer shown.
            node.BlockStatus = BlockStatus.Blocked;
            Assert.Equal(Repository.GetImageIndex(BlockStatus.Blocked), node.ImageIndex);
            Assert.NotEqual(node.ImageIndex, Repository.GetImageIndex(LicensingStatus.Evaluation));
            Assert.Equal(Repository.GetDisplayString(BlockStatus.Blocked), node.ImageTooltip);
        }

        [Fact]
        public void TextNodeHasNoImageNoTooltipNoModel()
        {
            var node = new TreeNode(null, "Product");
            Assert.Equal(IxridexTreeList.ImageIndexNoImage, node.ImageIndex);
            Assert.Null(node.ImageTooltip);
            Assert.Null(node.Model);
            // A text node serves as its own id.
            Assert.Same(node, node.Id);
        }

        [Fact]
        public void LocalNodeFollowsItsStatusAndShowsAPastExpiration()
        {
            // The local license node is a non-public nested type, so it is found and built by
            // reflection. The positional arguments must match its constructor's parameter order,
            // because Activator chooses the constructor from them.
            var nodeType = typeof(EmbMainLocalLicenses).GetNestedType("TreeNode", System.Reflection.BindingFlags.NonPublic);
            Func<LicensingStatus?, DateTimeOffset?, LicenseStatusTreeNode> create = (status, expiration) =>
                (LicenseStatusTreeNode)Activator.CreateInstance(nodeType, null, "License", status, expiration, false, null, null, null);

            var past = DateTimeOffset.Now.AddDays(-1);
            var unlicensed = create(LicensingStatus.Unlicensed, past);
            Assert.Equal(Repository.GetImageIndex(LicensingStatus.Unlicensed), unlicensed.ImageIndex);
            Assert.Equal(Repository.GetDisplayString(LicensingStatus.Unlicensed), unlicensed.ImageTooltip);
            // An expiration already in the past is still shown, formatted month, day, year.
            Assert.Equal(Localizer.Format(past, Localizer.FormatStringMonthDayYear), Reflect.Property(unlicensed, "ExpirationDisplayString"));

            var unusable = create(LicensingStatus.Unusable, null);
            // Unusable gets some image, and its tooltip is asserted as the literal "Expired"
            // rather than taken from Repository.
            Assert.True(unusable.ImageIndex >= 0);
            Assert.Equal("Expired", unusable.ImageTooltip);
            // A row without a status has no image.
            Assert.Equal(IxridexTreeList.ImageIndexNoImage, create(null, null).ImageIndex);

            // A fixed date far ahead keeps this independent of today's clock.
            var future = new DateTimeOffset(2099, 3, 4, 0, 0, 0, TimeSpan.Zero);
            var evaluation = create(LicensingStatus.Evaluation, future);
            Assert.Equal(Localizer.Format(future, Localizer.FormatStringMonthDayYear), Reflect.Property(evaluation, "ExpirationDisplayString"));
        }
    }
}
