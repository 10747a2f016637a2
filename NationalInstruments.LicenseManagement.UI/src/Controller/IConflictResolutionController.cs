namespace NationalInstruments.LicenseManagement.UI.Controller
{
    /// <summary>
    /// Ends the conflict resolution step: Complete goes on with the entered serial numbers, Cancel
    /// drops the activation. Cancel after Complete does nothing.
    /// </summary>
    internal interface IConflictResolutionController
    {
        void CompleteConflictResolution();

        void CancelConflictResolution();
    }
}
