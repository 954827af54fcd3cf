/*
 * Holds four offer flags; ToString renders them as name:value pairs, e.g.
 * "ShowAfter:True,InstallLast:False,OriginalFilename:False,EmailOfferPage:True".
 */
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
    public class OfferMetadata : IOfferMetadata
    {
        public bool ShowAfter { get; set; }

        public bool InstallLast { get; set; }

        public bool OriginalFilename { get; set; }

        public bool EmailOfferPage { get; set; }

        public override string ToString()
        {
            return $"ShowAfter:{ShowAfter},InstallLast:{InstallLast},OriginalFilename:{OriginalFilename},EmailOfferPage:{EmailOfferPage}";
        }
    }
}
