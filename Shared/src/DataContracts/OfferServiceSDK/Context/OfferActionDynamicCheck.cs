using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    public class OfferActionDynamicCheck
    {
        /// <summary>
        /// Values is a plain list of strings.
        /// </summary>
        public List<string> Values { get; set; }
    }
}
