using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    /// <summary>
    /// An action run after the offer is accepted, chosen by Name.
    /// </summary>
    public class OfferActionDynamic
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Unit { get; set; }

        public List<OfferActionDynamicCheck> Checks { get; set; }
    }
}
