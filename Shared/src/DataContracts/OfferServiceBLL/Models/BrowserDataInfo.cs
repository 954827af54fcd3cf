namespace Shared.DataContracts.OfferServiceBLL.Models
{
    public class BrowserDataInfo
    {
        /// <summary>
        /// Family and Version are both plain text.
        /// </summary>
        public string Family { get; set; }

        public string Version { get; set; }
    }
}
