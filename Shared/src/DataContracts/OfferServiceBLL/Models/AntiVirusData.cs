namespace Shared.DataContracts.OfferServiceBLL.Models
{
    public class AntiVirusData
    {
        public string ProductName { get; set; }

        /// <summary>
        /// State is kept as text and printed as is by MachineReport.
        /// </summary>
        public string State { get; set; }

        public string CompanyName { get; set; }
    }
}
