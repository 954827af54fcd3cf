using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    /// <summary>
    /// A rule of an offer: the value under Key should (or should not) be one of BeIn.
    /// </summary>
    public class OfferRuleOr
    {
        public string Key { get; set; }

        public bool Should { get; set; }

        public List<string> BeIn { get; set; }
    }

    public class OfferRuleOr<T>
    {
        public string Key { get; set; }

        public bool Should { get; set; }

        public List<T> BeIn { get; set; }
    }
}
