using GenericSetup.EventHandlers;
using Shared.Common.Utilities;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace uTorrent.EventHandlers
{
    /// <summary>
    /// Records the offer in the notification history.
    /// </summary>
    internal class Setting2EventHandler : IBaseEventHandler
    {
        public void HandleEvent(string eventType, IOfferData offer)
        {
            NotificationBundleService.Instance.SaveOffer(offer);
        }
    }
}
