using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
    public class BrowserData
    {
        public BrowserDataInfo DefaultBrowser { get; set; }

        /// <summary>
        /// A list of host browsers, beside single default and current host entries.
        /// </summary>
        public List<BrowserDataInfo> HostBrowsers { get; set; }

        public BrowserDataInfo CurrentHostBrowser { get; set; }
    }
}
