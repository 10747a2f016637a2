using System.Collections.Generic;
using NationalInstruments.LicenseManagement.EngineInterface;
using System.Linq;
using NationalInstruments.LicenseManagement.Engine;
using System.Threading.Tasks;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// Utility class that helps submit permission requests to the server
  /// </summary>
  public static class PermissionRequestHelper
  {

    /// <summary>
    /// Submits permission requests to the server
    /// Groups that can be added to client are:
    ///    Client Group Memberships which are added to the User info
    ///    Machine Group Memberships which are added to the Computer info
    /// </summary>
    /// <param name="server">server object</param>
    /// <param name="userInfo">user info values</param>
    /// <param name="computerInfo">computer info values</param>
    /// <param name="groupInfo">The groups that the user can submit a request to be added to.</param>
    /// <returns>True if request send successful, False if request send unsuccessful, null if no request sent </returns>
    public static bool? SubmitPermissionRequestsToServer(IServer server, IEnumerable<ICustomField> userInfo, IEnumerable<ICustomField> computerInfo, IEnumerable<DisplayGroup> groupInfo)
    {
      // Stays null when neither request is sent, which callers read as "nothing submitted".
      bool? submitSuccess = null;

      var userGroups = GetSelectedGroupIds(groupInfo, GroupType.UserGroupMembership);
      // A user request goes out if any user group is pending add or any user field value differs
      // from the server's current value.
      if (userGroups.Any() || HasInfoChanged(server.UserInfo, userInfo))
      {
        submitSuccess = server.SendRequestToServer(userGroups, userInfo, GroupType.UserGroupMembership);
      }

      var computerGroups = GetSelectedGroupIds(groupInfo, GroupType.ComputerGroupMembership);
      if (computerGroups.Any() || HasInfoChanged(server.ComputerInfo, computerInfo))
      {
        // Once the user request has failed, the result stays false and the computer request is not
        // sent at all. For example, null then true gives true, and true then false gives false.
        submitSuccess = submitSuccess == false ? false : server.SendRequestToServer(computerGroups, computerInfo, GroupType.ComputerGroupMembership);
      }

      return submitSuccess;
    }

    public static Task<bool?> SubmitPermissionRequestsToServerAsync(IServer server, IEnumerable<ICustomField> userInfo, IEnumerable<ICustomField> computerInfo, IEnumerable<DisplayGroup> groupInfo)
    {
      // Runs on a thread-pool thread, so the server call and the reads of groupInfo and the field
      // lists happen off the UI thread.
      return Task.Run(() => SubmitPermissionRequestsToServer(server, userInfo, computerInfo, groupInfo));
    } 

    /// <summary>
    /// Only fields present in both lists, matched by Id, are compared. Fields that appear only in
    /// newClientInfo are ignored, and an empty actual list gives false.
    /// </summary>
    private static bool HasInfoChanged(IEnumerable<ICustomField> actualClientInfo, IEnumerable<ICustomField> newClientInfo)
    {

      foreach (var actualFieldInfo in actualClientInfo)
      {
        var newFieldInfo = newClientInfo.FirstOrDefault(info => info.Id == actualFieldInfo.Id);
        if (newFieldInfo != null && newFieldInfo.Value != actualFieldInfo.Value)
        {
          return true;
        }
      }
      return false;
    }

    private static IEnumerable<string> GetSelectedGroupIds(IEnumerable<DisplayGroup> groupInfo, GroupType type)
    {
      // This is a lazy query. Any() and SendRequestToServer each enumerate it, and each pass sees
      // the group states current at that moment.
      return groupInfo.Where(group => group.MembershipStatus == GroupMembershipStatus.PendingAdd &&
                                       group.GroupType == type).Select(group => group.GroupId);
    }
  }
}
