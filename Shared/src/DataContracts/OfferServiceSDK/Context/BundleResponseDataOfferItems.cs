using Shared.DataContracts.OfferServiceSDK.Interfaces;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    public class BundleResponseDataOfferItems : IBundleResponseDataOfferItems
    {
        public BundleOfferItem OfferItem { get; set; }

        /// <summary>
        /// RatePredictId is carried beside the offer item, not inside it.
        /// </summary>
        public string RatePredictId { get; set; }
    }
}
