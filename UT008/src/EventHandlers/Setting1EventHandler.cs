using GenericSetup.EventHandlers;
using Shared.Common.Utilities;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace uTorrent.EventHandlers
{
    /// <summary>
    /// Writes the offer's delay values for the event.
    /// </summary>
    internal class Setting1EventHandler : IBaseEventHandler
    {
        /// <summary>
        /// Builds its own DelayHelper and LogWriter. The LogWriter still writes to the process's
        /// shared log file.
        /// </summary>
        private readonly DelayHelper _delayHelper = new DelayHelper(new EnumHelper(), new ExceptionHandler(),
            new DateTimeConverter(), new DateTimeProvider(), new RegistryHelper(), new LogWriter());

        public void HandleEvent(string eventType, IOfferData offer)
        {
            // Offers without delay rules still raise events. For them nothing is written.
            if (offer.Delay != null)
            {
                _delayHelper.SetOnEvent(offer.Delay, eventType);
            }
        }
    }
}
