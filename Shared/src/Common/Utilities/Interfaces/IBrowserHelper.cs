using Shared.DataContracts.OfferServiceBLL.Models;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// The result of GetBrowserData feeds the default and current host browser lines of
    /// MachineReport.
    /// </summary>
    public interface IBrowserHelper
    {
        BrowserData BrowserData { get; }

        BrowserData GetBrowserData();

        string GetDefaultBrowserName();
    }
}
