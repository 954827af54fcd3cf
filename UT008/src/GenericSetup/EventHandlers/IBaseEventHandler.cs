using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace GenericSetup.EventHandlers
{
    /// <summary>
    /// Receives the setup's offer events: OfferShown, OfferAccepted, OfferDeclined and
    /// OfferInstalled.
    /// </summary>
    public interface IBaseEventHandler
    {
        void HandleEvent(string eventType, IOfferData offer);
    }
}
