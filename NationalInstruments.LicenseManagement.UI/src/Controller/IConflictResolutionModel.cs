using System.Collections.Generic;

namespace NationalInstruments.LicenseManagement.UI.Controller
{
    /// <summary>
    /// The serial numbers entered in the wizard that differ from the ones recorded for their
    /// packages.
    /// </summary>
    internal interface IConflictResolutionModel
    {
        IReadOnlyList<ConflictResolutionEntry> ConflictResolutionEntries { get; }
    }

    /// <summary>
    /// One package whose entered serial number differs from its recorded one.
    /// </summary>
    internal sealed class ConflictResolutionEntry
    {
        public ConflictResolutionEntry(string displayName, string enteredSerialNumber, string recordedSerialNumber)
        {
            DisplayName = displayName;
            EnteredSerialNumber = enteredSerialNumber;
            RecordedSerialNumber = recordedSerialNumber;
        }

        public string DisplayName { get; }

        public string EnteredSerialNumber { get; }

        public string RecordedSerialNumber { get; }
    }
}
