using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    /// <summary>
    /// A rule of an offer as the bundle server sends it: the value under Key should (or should
    /// not) be one of BeIn.
    /// </summary>
    public class OfferRuleOr : OfferRuleOr<string>
    {
    }

    /// <summary>
    /// The same rule with its values read as T.
    /// </summary>
    public class OfferRuleOr<T>
    {
        public string Key { get; set; }

        public bool Should { get; set; }

        public List<T> BeIn { get; set; }
    }
}
