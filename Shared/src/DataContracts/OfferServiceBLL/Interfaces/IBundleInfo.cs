using Shared.Common.Utilities.JsonComponent;

namespace Shared.DataContracts.OfferServiceBLL.Interfaces
{
    public interface IBundleInfo
    {
        /// <summary>
        /// Keys ignore case. Program reads the "bundleServerUrl" entry from BundleConfig's Extras.
        /// </summary>
        CaseInsensitiveDictionary<object> Extras { get; }

        string URL { get; }

        string InstallMark { get; }
    }
}
