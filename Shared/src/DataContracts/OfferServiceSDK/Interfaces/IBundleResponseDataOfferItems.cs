using Shared.DataContracts.OfferServiceSDK.Context;

namespace Shared.DataContracts.OfferServiceSDK.Interfaces
{
    /// <summary>
    /// Read-only view of BundleResponseDataOfferItems.
    /// </summary>
    public interface IBundleResponseDataOfferItems
    {
        BundleOfferItem OfferItem { get; }

        string RatePredictId { get; }
    }
}
