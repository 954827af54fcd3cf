using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    /// <summary>
    /// One delay rule of an offer's client filters, as the bundle server sends it.
    /// </summary>
    public class ClientFiltersDelay
    {
        public string Action { get; set; }

        public string Storage { get; set; }

        public string StorageFormat { get; set; }

        public string Unit { get; set; }

        public string Operator { get; set; }

        public string Trigger { get; set; }

        public int Value { get; set; }

        public List<string> Checks { get; set; }
    }
}
