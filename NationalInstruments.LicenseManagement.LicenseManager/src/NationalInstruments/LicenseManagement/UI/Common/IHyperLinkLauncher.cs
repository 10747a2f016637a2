/*
 * Contract for opening a URL, with addProdRefQueryParameter defaulting to true.
 */
namespace NationalInstruments.LicenseManagement.UI.Common
{
    public interface IHyperLinkLauncher
    {
        void NavigateToUrl(string url, bool addProdRefQueryParameter = true);
    }
}
