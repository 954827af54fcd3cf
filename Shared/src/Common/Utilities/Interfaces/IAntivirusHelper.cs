using System.Collections.Generic;
using Shared.DataContracts.OfferServiceBLL.Models;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Each entry carries product name, company name and state as text.
    /// </summary>
    public interface IAntivirusHelper
    {
        List<AntiVirusData> GetAntiViruses();
    }
}
