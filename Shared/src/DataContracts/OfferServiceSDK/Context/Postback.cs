namespace Shared.DataContracts.OfferServiceSDK.Context
{
    /// <summary>
    /// Declares no members. IOfferData.Postbacks holds a list of them.
    /// </summary>
    public class Postback
    {
    }
}
