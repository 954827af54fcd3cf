/*
 * Serializable notification state: whether to show, when and which bundle was last shown, a
 * frequency, and the per-offer entries shown. The backing fields give defaults of true, 14 and an
 * empty list, so a new instance has a non-null OffersShown until something assigns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Context
{
	[DataContract]
	public class NotificationData : INotificationData
	{
		private bool _showNotification = true;
		private int _frequency = 14;
		private List<OfferNotificationItems> _offersShown = new List<OfferNotificationItems>();

		/// <summary>
		/// With EmitDefaultValue false, a false value is not written at all, only true appears in
		/// output.
		/// </summary>
		[DataMember(Name = "showNotification", EmitDefaultValue = false)]
		public bool ShowNotification
		{
			get { return _showNotification; }
			set { _showNotification = value; }
		}

		/// <summary>
		/// The default DateTime.MinValue is omitted when serialized.
		/// </summary>
		[DataMember(Name = "lastShown", EmitDefaultValue = false)]
		public DateTime LastShown { get; set; }
		[DataMember(Name = "lastShownBundle", EmitDefaultValue = false)]
		public string LastShownBundle { get; set; }

		[DataMember(Name = "frequency", EmitDefaultValue = false)]
		public int Frequency
		{
			get { return _frequency; }
			set { _frequency = value; }
		}

		[DataMember(Name = "offers", EmitDefaultValue = false)]
		public List<OfferNotificationItems> OffersShown
		{
			get { return _offersShown; }
			set { _offersShown = value; }
		}
	}
}
