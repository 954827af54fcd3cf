/*
 * Groups seven helper services into one object so offer validation can receive them as a single
 * argument. The constructor stores each argument in its matching property without any null check,
 * and every property stays settable afterwards, so a caller can replace one helper without
 * building a new instance.
 */
using Shared.Common.Utilities.Interfaces;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
	public class OfferValidatorParam : IOfferValidatorParam
	{
		public IExtensionScanner ExtensionScanner { get; set; }
		public IProcessHelper ProcessHelper { get; set; }
		public IHardwareHelper HardwareHelper { get; set; }
		public IEnumHelper EnumHelper { get; set; }
		public IAntivirusHelper AntivirusHelper { get; set; }
		public INotificationBundleService NotificationBundleService { get; set; }
		public IDelayHelper DelayHelper { get; set; }

		public OfferValidatorParam(IExtensionScanner extensionScanner,
			IProcessHelper processHelper,
			IHardwareHelper hardwareHelper,
			IEnumHelper enumHelper,
			IAntivirusHelper antivirusHelper,
			INotificationBundleService notificationBundleService,
			IDelayHelper delayHelper)
		{
			ExtensionScanner = extensionScanner;
			ProcessHelper = processHelper;
			HardwareHelper = hardwareHelper;
			EnumHelper = enumHelper;
			AntivirusHelper = antivirusHelper;
			NotificationBundleService = notificationBundleService;
			DelayHelper = delayHelper;
		}
	}
}
