using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    public class SuiteOfferItem
    {
        public string OfferId { get; set; }

        public string RegistryName { get; set; }

        public List<string> OfferTags { get; set; }

        public string CommandLine { get; set; }

        /// <summary>
        /// ReShowDelay is a number and ReShowDelayType a string naming its unit.
        /// </summary>
        public int ReShowDelay { get; set; }

        public string ReShowDelayType { get; set; }

        public bool AdminOnly { get; set; }

        public bool? InstallLast { get; set; }

        public bool KeepOfferExeName { get; set; }

        /// <summary>
        /// Groups of rules, each group a list of rules.
        /// </summary>
        public List<List<OfferRuleOr>> OfferRuleOr { get; set; }

        /// <summary>
        /// ClientFilters carries the delay rules. Actions carries the dynamic actions Program runs
        /// after starting an install.
        /// </summary>
        public ClientFilters ClientFilters { get; set; }

        public OfferAction Actions { get; set; }
    }
}
