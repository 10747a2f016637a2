using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// Group class that adds a property changed event handler to the group interface
  /// to be used for data binding
  /// </summary>
  public class DisplayGroup : IGroup, INotifyPropertyChanged
  {
    private readonly IGroup _group;
    private GroupMembershipStatus _membershipStatus;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="group">group this is wrapping</param>
    public DisplayGroup(IGroup group)
    {
      _group = group;
      // The status is copied once here. Later changes live only in this wrapper and are not
      // written back to the wrapped group.
      _membershipStatus = _group.MembershipStatus;
    }

    /// <summary>
    /// The id of the group
    /// </summary>
    [Browsable(false)]
    public string GroupId { get { return _group.GroupId; } }

    /// <summary>
    /// The displayable name of the group
    /// </summary>
    public string GroupName { get { return _group.GroupName;} } 

    /// <summary>
    /// The description of the group
    /// </summary>
    public string Description { get { return _group.Description; }}

    /// <summary>
    /// The type of the group
    /// </summary>
    [Browsable(false)]
    public GroupType GroupType { get { return _group.GroupType;} }

    /// <summary>
    /// Is the client not a member of this group?
    /// </summary>
    [Browsable(false)]
    public bool IsNotAMember { get { return MembershipStatus == GroupMembershipStatus.NotAMember; } }

    /// <summary>
    /// The client's membership status for this group.
    /// </summary>
    [Browsable(false)]
    public GroupMembershipStatus MembershipStatus
    {
      get
      {
        return _membershipStatus;
      }
      set
      {
        _membershipStatus = value;
        // Both notifications are raised because IsNotAMember is derived from MembershipStatus, so
        // bound views of either refresh. They are raised even when the value is unchanged.
        OnPropertyChanged(nameof(MembershipStatus));
        OnPropertyChanged(nameof(IsNotAMember));
      }
    }

    /// <summary>
    /// With CallerMemberName, a call with no argument reports the name of the calling property.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName=null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

  }
}
