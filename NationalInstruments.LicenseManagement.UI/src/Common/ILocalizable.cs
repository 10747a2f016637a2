namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// An item whose text is looked up by Localizer.
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// The lookup key of the item's text.
        /// </summary>
        string ResourceLookupString { get; set; }
    }
}
