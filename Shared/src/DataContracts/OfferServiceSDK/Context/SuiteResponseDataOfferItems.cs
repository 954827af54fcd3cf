using Shared.DataContracts.OfferServiceSDK.Interfaces;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    public class SuiteResponseDataOfferItems : ISuiteResponseDataOfferItems
    {
        public SuiteOfferItem OfferItem { get; set; }

        /// <summary>
        /// RatePredictId is carried beside the suite offer item, not inside it.
        /// </summary>
        public string RatePredictId { get; set; }
    }
}
