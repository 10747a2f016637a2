using System.Collections.Generic;
using System.IO;
using System.Linq;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using Xunit;

namespace LicenseManagement.Tests.UI
{
    public class PermissionRequestHelperTests
    {
        private sealed class Group : IGroup
        {
            public Group(string id, GroupType type, GroupMembershipStatus status)
            {
                GroupId = id;
                GroupType = type;
                MembershipStatus = status;
            }

            public string GroupId { get; }
            public string GroupName => GroupId;
            public string Description => string.Empty;
            public GroupType GroupType { get; }
            public GroupMembershipStatus MembershipStatus { get; }
        }

        private sealed class Field : ICustomField
        {
            public Field(string id, string value)
            {
                Id = id;
                Value = value;
            }

            public string Id { get; }
            public string Name => Id;
            public string Value { get; }
        }

        /// <summary>
        /// A server that answers requests with the given results and records them.
        /// </summary>
        private sealed class RecordingServer : IServer
        {
            /// <summary>
            /// Answers are dequeued one per request, in order. A request beyond the queued answers
            /// throws from Queue.Dequeue.
            /// </summary>
            private readonly Queue<bool> answers;

            public RecordingServer(params bool[] answers)
            {
                this.answers = new Queue<bool>(answers);
            }

            public List<GroupType> Requests { get; } = new List<GroupType>();
            public List<string> SentGroupIds { get; } = new List<string>();
            public IEnumerable<ICustomField> UserInfo { get; set; } = new ICustomField[0];
            public IEnumerable<ICustomField> ComputerInfo { get; set; } = new ICustomField[0];
            public string DisplayName => "server";
            public string ServiceId => null;
            public string CachedServiceId => null;
            public IAdminInfo AdminInfo => null;
            public IAdminInfo CachedAdminInfo => null;
            public IEnumerable<IGroup> Groups => null;
            public IEnumerable<INetworkLicense> Licenses => null;
            public IEnumerable<string> BlockedPackages => null;
            public void BlockPackage(string packageName) { }
            public void UnblockPackage(string packageName) { }

            public bool SendRequestToServer(IEnumerable<string> groupIds, IEnumerable<ICustomField> clientInfo, GroupType groupType)
            {
                Requests.Add(groupType);
                SentGroupIds.AddRange(groupIds);
                return answers.Dequeue();
            }
        }

        /// <summary>
        /// The server still reports NotAMember while the displayed status is PendingAdd, which is
        /// what a request the user has just made looks like.
        /// </summary>
        private static DisplayGroup Pending(string id, GroupType type) =>
            new DisplayGroup(new Group(id, type, GroupMembershipStatus.NotAMember)) { MembershipStatus = GroupMembershipStatus.PendingAdd };

        [Fact]
        public void SubmitAsync_ToTheStoresNetworkServer_IsRefused()
        {
            using (var store = new TestStore())
            {
                // With one line in servers.txt the engine lists exactly one network server, and
                // Single throws if there are none or several.
                File.WriteAllText(Path.Combine(store.Folder, "servers.txt"), "licenses.example.local\n");
                IServer server = LicensingEngine.NetworkServers.Single();

                // Result waits for the task. The refusal arrives as false, not as an exception.
                var result = PermissionRequestHelper.SubmitPermissionRequestsToServerAsync(server, server.UserInfo, server.ComputerInfo,
                    new[] { Pending("designers", GroupType.UserGroupMembership) }).Result;

                Assert.False(result);
            }
        }

        [Fact]
        public void Submit_NothingPendingOrChanged_SendsNothingAndGivesNull()
        {
            // No answers are queued, so any request would throw from the empty queue.
            var server = new RecordingServer();
            server.UserInfo = new[] { new Field("dept", "R&D") };
            var groups = new[] { new DisplayGroup(new Group("g", GroupType.UserGroupMembership, GroupMembershipStatus.Member)) };

            // A field whose value matches the server's is not a change, and a field id the server
            // lacks is ignored. Null means nothing was sent, which is different from false, a
            // failed request.
            Assert.Null(PermissionRequestHelper.SubmitPermissionRequestsToServer(server, new[] { new Field("dept", "R&D"), new Field("other", "x") }, new ICustomField[0], groups));
            Assert.Empty(server.Requests);
        }

        [Fact]
        public void Submit_FailedUserRequest_StopsTheComputerRequest()
        {
            // The second answer is never used: the user request goes first, and its failure
            // returns before the computer request.
            var server = new RecordingServer(false, true);
            var groups = new[] { Pending("u", GroupType.UserGroupMembership), Pending("c", GroupType.ComputerGroupMembership) };

            Assert.False(PermissionRequestHelper.SubmitPermissionRequestsToServer(server, new ICustomField[0], new ICustomField[0], groups));
            Assert.Equal(GroupType.UserGroupMembership, Assert.Single(server.Requests));
            Assert.Equal("u", Assert.Single(server.SentGroupIds));
        }

        [Fact]
        public void Submit_ChangedComputerFieldOnly_SendsOnlyTheComputerRequest()
        {
            var server = new RecordingServer(true);
            server.ComputerInfo = new[] { new Field("room", "1") };

            // A changed field alone is enough to send a request, even with no pending groups, and
            // only the computer type is sent.
            Assert.True(PermissionRequestHelper.SubmitPermissionRequestsToServer(server, new ICustomField[0], new[] { new Field("room", "2") }, new DisplayGroup[0]));
            Assert.Equal(GroupType.ComputerGroupMembership, Assert.Single(server.Requests));
        }
    }
}
