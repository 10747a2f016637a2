// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
namespace NationalInstruments.LicenseManagement.Engine
{
    /// <summary>
    /// Status of a licence, best first: the numeric order is used to pick the best status of a
    /// group. Activated and NotActivated name the same values as Licensed and Unlicensed.
    /// </summary>
    public enum LicensingStatus
    {
        Licensed = 0,
        Activated = Licensed,
        Evaluation = 1,
        Unlicensed = 2,
        NotActivated = Unlicensed,
        Unusable = 3,
    }

    public enum LicenseCategory
    {
        Application,
        Addons,
    }

    /// <summary>
    /// Kind of a supplemental licence file. The store accepts the first five; the last two come
    /// only from sources the stand-in does not have.
    /// </summary>
    public enum LicenseFileType
    {
        DisconnectedLicense,
        HomeLicense,
        DongleLicense,
        TrialLicense,
        OtherLicense,
        VolumeLicense,
        BorrowedLicense,
    }

    public enum Model
    {
        UserBased,
        ComputerBased,
        UserBasedConcurrent,
        ComputerBasedConcurrent,
        UnmanagedConcurrent,
    }

    /// <summary>
    /// Unblocked is the default (zero) value, so a row never marked is not shown as blocked.
    /// </summary>
    public enum BlockStatus
    {
        Unblocked,
        NotBlocked = Unblocked,
        Blocked,
    }

    /// <summary>
    /// Where the information about a licence comes from.
    /// </summary>
    public enum MetaDataOrigin
    {
        ProductDefinition,
        LicenseFile,
        LicenseServer,
    }

    public enum GroupType
    {
        UserGroupMembership,
        ComputerGroupMembership,
    }

    public enum GroupMembershipStatus
    {
        NotAMember,
        Member,
        PendingAdd,
    }

    /// <summary>
    /// Codes the stand-in writes to its log when a licence server refuses a request.
    /// </summary>
    public static class ErrorCodes
    {
        public const int ActivationRefused = -41000;
        public const int ServerUnreachable = -41001;
    }
}
