using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    public class ClientFilters
    {
        /// <summary>
        /// The same list type that IDelayHelper.IsSatisfy and SetOnEvent take.
        /// </summary>
        public List<ClientFiltersDelay> Delay { get; set; }
    }
}
