namespace NationalInstruments.LicenseManagement.UI.Wizard
{
    /// <summary>
    /// Lookup keys of the activation wizard's strings that are chosen at run time.
    /// </summary>
    internal static class ResourceStrings
    {
        /// <summary>
        /// These keys are passed to Localizer.GetString, so each must match an entry in the
        /// localized strings for its text to appear.
        /// </summary>
        public const string MessageLicense = "WizardEmbLicenses.MessageLicense";
        public const string MessageActivateAll = "WizardEmbLicenses.MessageActivateAll";
        public const string MessageNothingToActivate = "WizardEmbLicenses.MessageNothingToActivate";
        public const string NoSerialNumberTitle = "WizardEmbLicenses.NoSerialNumberTitle";
        public const string NoSerialNumberMessage = "WizardEmbLicenses.NoSerialNumberMessage";
        public const string EvaluationFailedMessage = "WizardEmbLicenses.EvaluationFailedMessage";
        /// <summary>
        /// Column headers, looked up in StartList and shown in bold.
        /// </summary>
        public const string ListProduct = "IxridexWizardListFrame.colProduct";
        public const string ListStatus = "IxridexWizardListFrame.colStatus";
        public const string ListSerialNumber = "IxridexWizardListFrame.colSerialNumber";
        public const string ListResult = "IxridexWizardListFrame.colResult";
        public const string ListEnteredSerialNumber = "IxridexWizardListFrame.colEnteredSerialNumber";
        public const string ListRecordedSerialNumber = "IxridexWizardListFrame.colRecordedSerialNumber";

        /// <summary>
        /// Followed by the PackageActivationResultStatus value.
        /// </summary>
        public const string ResultPrefix = "IxridexWizardListFrame.Result.";
    }
}
