namespace NationalInstruments.LicenseManagement.UI.Common
{
    /// <summary>
    /// A control that localizes its own parts (e.g. column captions) when Localizer reaches it.
    /// </summary>
    public interface ICustomLocalizationProvider
    {
        void Localize();
    }
}
