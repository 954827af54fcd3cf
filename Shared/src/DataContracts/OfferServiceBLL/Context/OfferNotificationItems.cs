/*
 * Per-offer entry held in NotificationData.OffersShown: an offer id, a frequency that defaults to
 * 14, an acceptance flag and a last-shown time.
 */
using System;
using System.Runtime.Serialization;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Context
{
	[DataContract]
	public class OfferNotificationItems : IOfferNotificationItems
	{
		private int _frequency = 14;

		[DataMember(Name = "offerId", EmitDefaultValue = false)]
		public string OfferId { get; set; }

		[DataMember(Name = "frequency", EmitDefaultValue = false)]
		public int Frequency
		{
			get { return _frequency; }
			set { _frequency = value; }
		}

		[DataMember(Name = "isAccepted", EmitDefaultValue = false)]
		public bool IsAccepted { get; set; }

		/// <summary>
		/// Serialized under the all-lowercase key lastshown, unlike the lastShown key in
		/// NotificationData.
		/// </summary>
		[DataMember(Name = "lastshown", EmitDefaultValue = false)]
		public DateTime LastShown { get; set; }
	}
}
