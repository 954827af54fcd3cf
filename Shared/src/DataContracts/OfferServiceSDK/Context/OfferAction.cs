using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    public class OfferAction
    {
        /// <summary>
        /// Program runs these in list order, matching each by Name.
        /// </summary>
        public List<OfferActionDynamic> Dynamic { get; set; }
    }
}
