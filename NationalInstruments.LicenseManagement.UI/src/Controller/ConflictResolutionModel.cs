using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Controller
{
    /// <summary>
    /// The conflicts found when the wizard's activation requests were prepared.
    /// </summary>
    internal sealed class ConflictResolutionModel : IConflictResolutionModel
    {
        public ConflictResolutionModel(IReadOnlyList<ConflictResolutionEntry> conflictResolutionEntries)
        {
            ConflictResolutionEntries = conflictResolutionEntries;
        }

        public IReadOnlyList<ConflictResolutionEntry> ConflictResolutionEntries { get; }
    }
}
