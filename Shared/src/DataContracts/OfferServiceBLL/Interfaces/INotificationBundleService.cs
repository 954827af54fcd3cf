using Shared.Common.Utilities.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Interfaces
{
    /// <summary>
    /// Program calls Initialize first and SaveNotificationInfoFile last, after all offers are
    /// handled.
    /// </summary>
    public interface INotificationBundleService
    {
        IDateTimeProvider DateTimeProvider { get; set; }

        INotificationData NotificationInfo { get; set; }

        void Initialize();

        void SaveOffer(IOfferData offerData);

        void SaveNotificationInfoFile();
    }
}
