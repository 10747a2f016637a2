using System.Collections.Generic;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using Xunit;

namespace LicenseManagement.Tests.UI
{
    public class DisplayGroupTests
    {
        private sealed class Group : IGroup
        {
            public string GroupId => "g";
            public string GroupName => "Group";
            public string Description => string.Empty;
            public GroupType GroupType => GroupType.UserGroupMembership;
            public GroupMembershipStatus MembershipStatus => GroupMembershipStatus.NotAMember;
        }

        [Fact]
        public void SettingMembershipStatus_NotifiesItAndIsNotAMember_EvenWhenUnchanged()
        {
            var group = new DisplayGroup(new Group());
            var changed = new List<string>();
            group.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // Setting the same value twice raises both notifications each time, MembershipStatus
            // first and then IsNotAMember. The setter has no equality check that skips an
            // unchanged value.
            group.MembershipStatus = GroupMembershipStatus.PendingAdd;
            group.MembershipStatus = GroupMembershipStatus.PendingAdd;

            Assert.Equal(new[] { "MembershipStatus", "IsNotAMember", "MembershipStatus", "IsNotAMember" }, changed);
            Assert.False(group.IsNotAMember);
        }
    }
}
