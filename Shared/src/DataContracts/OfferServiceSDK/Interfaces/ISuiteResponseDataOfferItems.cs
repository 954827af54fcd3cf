using Shared.DataContracts.OfferServiceSDK.Context;

namespace Shared.DataContracts.OfferServiceSDK.Interfaces
{
    /// <summary>
    /// Read-only view of SuiteResponseDataOfferItems.
    /// </summary>
    public interface ISuiteResponseDataOfferItems
    {
        SuiteOfferItem OfferItem { get; }

        string RatePredictId { get; }
    }
}
