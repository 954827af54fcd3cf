/*
 * Carries a bundle response: optional limits on shown, accepted and declined offers, a skip flag,
 * a country value and the offer items. Because EmitDefaultValue is false, null limits, a false
 * SkipAllOffers, a null country and a null list are all left out when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Shared.DataContracts.OfferServiceBLL.Interfaces;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace Shared.DataContracts.OfferServiceBLL.Context
{
	[DataContract]
	public class BundleResponseData : IBundleResponseData
	{
		[DataMember(Name = "maxShown", EmitDefaultValue = false)]
		public int? MaxShown { get; set; }
		[DataMember(Name = "maxAccepted", EmitDefaultValue = false)]
		public int? MaxAccepted { get; set; }
		[DataMember(Name = "maxDeclined", EmitDefaultValue = false)]
		public int? MaxDeclined { get; set; }
		[DataMember(Name = "skipAllOffers", EmitDefaultValue = false)]
		public bool SkipAllOffers { get; set; }
		/// <summary>
		/// Serialized under the key country2, not Country, so readers must look for that name.
		/// </summary>
		[DataMember(Name = "country2", EmitDefaultValue = false)]
		public string Country { get; set; }

		[DataMember(Name = "OfferItems", EmitDefaultValue = false)]
		public List<BundleResponseDataOfferItems> OfferItems { get; set; }
	}
}
