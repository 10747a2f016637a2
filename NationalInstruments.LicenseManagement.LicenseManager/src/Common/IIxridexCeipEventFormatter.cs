/*
 * Contract that turns a My Account link click source into serialized event text.
 */
namespace NationalInstruments.LicenseManagement.LicenseManager.Common
{
    internal interface IIxridexCeipEventFormatter
    {
        string FormatMyAccountLinkClickedEvent(string source);
    }
}
