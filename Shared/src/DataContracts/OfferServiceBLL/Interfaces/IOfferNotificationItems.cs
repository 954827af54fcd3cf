namespace Shared.DataContracts.OfferServiceBLL.Interfaces
{
    /// <summary>
    /// Declares no members.
    /// </summary>
    public interface IOfferNotificationItems
    {
    }
}
