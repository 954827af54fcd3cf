/*
 * Holds five settable string properties and no logic; each stays null until a caller assigns it.
 */
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
	public class ProcessData : IProcessData
	{
		public string pName { get; set; }
		public string pDesc { get; set; }
		public string pVersion { get; set; }
		public string pCmd { get; set; }
		public string pDelta { get; set; }
	}
}
