using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    /// <summary>
    /// A suite offer item with the file checks, the log file setting and the download address of
    /// a bundle offer.
    /// </summary>
    public class BundleOfferItem : SuiteOfferItem
    {
        public string DownloadUrl { get; set; }

        public bool DoExtraFileCheck { get; set; }

        public List<string> FilesToCheck { get; set; }

        public int FileCheckDelay { get; set; }

        public bool SendLogFile { get; set; }
    }
}
