using System.Collections.Generic;
using Shared.DataContracts.OfferServiceBLL.Context;

namespace Shared.DataContracts.OfferServiceBLL.Interfaces
{
    public interface INotificationData
    {
        /// <summary>
        /// One OfferNotificationItems entry per offer in the list.
        /// </summary>
        List<OfferNotificationItems> OffersShown { get; }
    }
}
