using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DynActsBLL;
using GenericSetup.EventHandlers;
using OfferServiceBLL.Service;
using Shared.Common.Utilities;
using Shared.Common.Utilities.JsonComponent;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceBLL.Context;
using Shared.DataContracts.OfferServiceBLL.Interfaces;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace GenericSetup
{
    /// <summary>
    /// The partner setup: shows the bundle server's offers on the console, installs the accepted
    /// ones and runs their dynamic actions, and raises each offer event to the registered handlers.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Keys play no part in dispatch: every registered handler sees every event.
        /// </summary>
        protected Dictionary<string, IBaseEventHandler> eventHandlers;

        private readonly string[] _args;
        private readonly ExceptionHandler _exceptionHandler = new ExceptionHandler();
        private readonly EnumHelper _enumHelper = new EnumHelper();
        private readonly ILogWriter _logWriter = new LogWriter();
        private readonly DelayHelper _delayHelper;

        public Program(string[] args)
        {
            _args = args;
            eventHandlers = new Dictionary<string, IBaseEventHandler>();
            _delayHelper = new DelayHelper(_enumHelper, _exceptionHandler, new DateTimeConverter(),
                new DateTimeProvider(), new RegistryHelper(), _logWriter);
        }

        public virtual void Run()
        {
            // Initialize runs before any offer is shown. SaveNotificationInfoFile runs only after
            // all installs, so an exception in between skips the save.
            NotificationBundleService.Instance.Initialize();

            // bundle.json is read from the executable's folder, not the working directory.
            var bundleConfig = SimpleJson.DeserializeObject<BundleConfig>(
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bundle.json")));

            BundleResponseData bundleResponse;
            using (var client = new CustomWebClient())
            {
                // Extras keys ignore case. A missing "bundleServerUrl" throws before anything is
                // shown. The URL gets "?bundleId=5&campaignId=7" for ids 5 and 7.
                bundleResponse = SimpleJson.DeserializeObject<BundleResponseData>(client.DownloadString(
                    bundleConfig.Extras["bundleServerUrl"] + "?bundleId=" + bundleConfig.BundleId + "&campaignId=" + bundleConfig.CampaignId));
            }

            Console.WriteLine(bundleConfig.AppTitle);

            var acceptedOffers = ShowOffers(bundleConfig, bundleResponse);

            foreach (var offer in acceptedOffers)
            {
                InstallOffer(offer);
            }

            NotificationBundleService.Instance.SaveNotificationInfoFile();
        }

        /// <summary>
        /// Asks y/n for each offer that its delay rules let through, in order, until MaxShown offers
        /// are shown, MaxAccepted accepted or MaxDeclined declined. Returns the accepted offers.
        /// </summary>
        private List<OfferData> ShowOffers(BundleConfig bundleConfig, BundleResponseData bundleResponse)
        {
            var acceptedOffers = new List<OfferData>();
            var shown = 0;
            var declined = 0;

            // With SkipAllOffers or no item list, nothing is shown and no events are raised.
            if (bundleResponse.SkipAllOffers || bundleResponse.OfferItems == null)
                return acceptedOffers;

            foreach (var item in bundleResponse.OfferItems)
            {
                // Limits are checked before each offer, and a null limit means none. With
                // MaxAccepted 1 the loop ends right after the first acceptance.
                if (shown >= (bundleResponse.MaxShown ?? int.MaxValue) ||
                    acceptedOffers.Count >= (bundleResponse.MaxAccepted ?? int.MaxValue) ||
                    declined >= (bundleResponse.MaxDeclined ?? int.MaxValue))
                    break;

                var offer = new OfferData(item, _exceptionHandler, _enumHelper);
                // Offers held back by delay rules count toward no limit and raise no events.
                if (!_delayHelper.IsSatisfy(offer.Delay))
                    continue;

                // Arguments "a=1 b=2" add "&a=1&b=2" after the default command line.
                offer.OfferDownloadUrl = item.OfferItem.DownloadUrl + bundleConfig.DefaultCommandLine +
                                         string.Concat(_args.Select(arg => "&" + arg));

                Console.Write("Install " + offer.RegistryName + "? (y/n) ");
                // Only "y" after trimming and lowercasing accepts, so "Y " counts. "yes", an empty
                // line or end of input (null) declines.
                offer.IsAccepted = Console.ReadLine()?.Trim().ToLower() == "y";
                shown++;

                // OfferShown always fires before OfferAccepted or OfferDeclined.
                RaiseEvent("OfferShown", offer);
                if (offer.IsAccepted == true)
                {
                    acceptedOffers.Add(offer);
                    RaiseEvent("OfferAccepted", offer);
                }
                else
                {
                    declined++;
                    RaiseEvent("OfferDeclined", offer);
                }
            }

            return acceptedOffers;
        }

        /// <summary>
        /// Starts the install, runs the offer's dynamic actions in order and reports the result.
        /// </summary>
        private void InstallOffer(OfferData offer)
        {
            // The install task must exist before the actions run, because the wait action looks it
            // up by offer id.
            OfferInstallationService.Instance.InstallOffer(new OfferInstallData(offer));

            foreach (var dynamicAction in offer.Actions?.Dynamic ?? new List<OfferActionDynamic>())
            {
                // Unknown action names are ignored.
                switch (dynamicAction.Name)
                {
                    case "OfferInstallWaitForCompletion":
                        // Run returns false for a non-numeric Value or an unknown offer id, and
                        // then nothing is logged.
                        if (OfferInstallWaitForCompletionBlo.Run(offer.OfferId, dynamicAction))
                        {
                            _logWriter.Info("Offer : " + offer.OfferId + " completed in " +
                                            OfferInstallWaitForCompletionBlo.Success(offer.OfferId, dynamicAction) + " " + dynamicAction.Unit);
                        }
                        break;
                    case "AutoLaunchOffer":
                        AutoLaunchOfferBlo.Run(offer.OfferId, dynamicAction);
                        break;
                }
            }

            // Reads the install task's bool result only after every dynamic action has run.
            var installed = FuncHelper.Instance.GetFuncResult<IOfferInstallData, bool>(
                OfferInstallationService.Instance.GetOfferTasks[offer.OfferId]);
            Console.WriteLine(offer.RegistryName + (installed ? " installed" : " failed to install"));

            // OfferInstalled fires only for a true result. A failed install raises no event.
            if (installed)
                RaiseEvent("OfferInstalled", offer);
        }

        private void RaiseEvent(string eventType, IOfferData offer)
        {
            // Handlers run in turn on the caller's thread. An exception from one skips the rest
            // and reaches the caller.
            foreach (var eventHandler in eventHandlers.Values)
            {
                eventHandler.HandleEvent(eventType, offer);
            }
        }
    }
}
