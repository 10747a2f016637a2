using NationalInstruments.LicenseManagement.Engine;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace NationalInstruments.LicenseManagement.UI.Common
{
    public class HyperLinkLauncher : IHyperLinkLauncher
    {
        internal IProcessUtilsAdapter ProcessUtilsAdapter { get; set; } = new ProcessUtilsAdapter();

        public void NavigateToUrl(string url, bool addProdRefQueryParameter = true)
        {
            // The Uri constructor throws on a relative or malformed url, so nothing is launched in
            // that case.
            UriBuilder uriBuilder = new UriBuilder(new Uri(url));
            if (addProdRefQueryParameter)
            {
                NameValueCollection queryParameters = HttpUtility.ParseQueryString(uriBuilder.Query);
                // A link that already has a productref keeps its own value and never gets a second
                // one.
                if (!queryParameters.AllKeys.Contains("productref"))
                {
                    queryParameters.Add("productref", "565898");
                    uriBuilder.Query = queryParameters.ToString();
                }
            }
            this.ProcessUtilsAdapter.LaunchUrl(uriBuilder.Uri.ToString());

        }
    }
}
