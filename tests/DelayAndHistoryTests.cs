using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Shared.Common.Utilities;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceBLL.Context;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;
using Xunit;

namespace Tests
{
    /// <summary>
    /// These tests write the real current-user registry and a shared history file, so each one
    /// first clears what it reads.
    /// </summary>
    public class DelayAndHistoryTests
    {
        private static DelayHelper NewDelayHelper()
        {
            return new DelayHelper(new EnumHelper(), new ExceptionHandler(), new DateTimeConverter(),
                new DateTimeProvider(), new RegistryHelper(), new LogWriter());
        }

        private static ClientFiltersDelay Rule(string action, string unit, string check, int value = 1)
        {
            return new ClientFiltersDelay
            {
                Action = action, Storage = "RegistryKey", StorageFormat = "DWord", Unit = unit, Operator = "Lt",
                Trigger = "OfferShown", Value = value, Checks = new List<string> { check }
            };
        }

        [Fact]
        public void ReadRuleOnAnOfferNamePassesUntilItsTriggerStoresNow()
        {
            // Passing false lets the first run pass when the key was never created.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\DelayTest Offer", false);
            var delayHelper = NewDelayHelper();
            // The Create rule names a registry value as "key path|value name". The Read rule names
            // only the offer, "DelayTest", and is answered from that stored value.
            var rules = new List<ClientFiltersDelay>
            {
                Rule("Create", "Days", @"HKEY_CURRENT_USER\Software\DelayTest Offer|LastTimeOfferShown"),
                Rule("Read", "Days", "DelayTest")
            };

            Assert.True(delayHelper.IsSatisfy(rules));
            // Only the rules' trigger, OfferShown, stores a time, so a declined offer leaves the
            // rule passing.
            delayHelper.SetOnEvent(rules, "OfferDeclined");
            Assert.True(delayHelper.IsSatisfy(rules));

            delayHelper.SetOnEvent(rules, "OfferShown");
            Assert.False(delayHelper.IsSatisfy(rules));
            // The stored time is in the seconds of GetTotalSeconds; the 60 s window covers the
            // time since SetOnEvent.
            Assert.InRange(delayHelper.GetLastTimeOfferShown("DelayTest"),
                new DateTimeConverter().GetTotalSeconds(DateTime.Now) - 60, new DateTimeConverter().GetTotalSeconds(DateTime.Now));
        }

        [Fact]
        public void TimesRuleCountsShowingsAndDateTextIsReadAsATime()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\DelayTimes", false);
            var delayHelper = NewDelayHelper();
            const string key = @"HKEY_CURRENT_USER\Software\DelayTimes|Count";

            Registry.SetValue(@"HKEY_CURRENT_USER\Software\DelayTimes", "Count", 2, RegistryValueKind.DWord);
            Assert.True(delayHelper.IsSatisfy(Rule("Read", "Times", key, 3)));
            // One OfferShown takes the stored count from 2 to 4, as the next assert fixes. That is
            // past Value 3, so the read then fails.
            delayHelper.SetOnEvent(new List<ClientFiltersDelay> { Rule("Update", "Times", key, 3) }, "OfferShown");
            Assert.Equal(4, Registry.GetValue(@"HKEY_CURRENT_USER\Software\DelayTimes", "Count", null));
            Assert.False(delayHelper.IsSatisfy(Rule("Read", "Times", key, 3)));

            // Stored as text in "s" format, not as a DWord. Two days ago passes with Value 1 and
            // fails with Value 3.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\DelayTimes", "Shown", DateTime.Now.AddDays(-2).ToString("s"));
            Assert.True(delayHelper.IsSatisfy(Rule("Read", "Days", @"HKEY_CURRENT_USER\Software\DelayTimes|Shown")));
            Assert.False(delayHelper.IsSatisfy(Rule("Read", "Days", @"HKEY_CURRENT_USER\Software\DelayTimes|Shown", 3)));
        }

        [Fact]
        public void OfferHistoryKeepsOneEntryAnOfferAndRoundTripsThroughItsFile()
        {
            // Deleted so the asserts see only this run's write.
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IXVOTIA", "OfferInfo.json");
            if (File.Exists(file))
                File.Delete(file);
            var service = NotificationBundleService.Instance;
            // The service is a singleton shared across tests; a fresh NotificationData drops
            // entries left by others.
            service.NotificationInfo = new NotificationData();
            var offer = new OfferData(new BundleResponseDataOfferItems
            {
                OfferItem = new BundleOfferItem { OfferId = "history-1", OfferRuleOr = new List<List<OfferRuleOr>>() }
            }, new ExceptionHandler(), new EnumHelper());

            service.SaveOffer(offer);
            offer.IsAccepted = true;
            // Saving the same offer again replaces its entry rather than adding one, so it ends
            // with IsAccepted true.
            service.SaveOffer(offer);
            service.SaveNotificationInfoFile();

            var json = File.ReadAllText(file);
            // This is a substring match, so key order and spelling, including the lower-case
            // "lastshown" and the default frequency 14, are fixed.
            Assert.Contains("\"offers\":[{\"offerId\":\"history-1\",\"frequency\":14,\"isAccepted\":true,\"lastshown\":", json);
            Assert.Contains("\"showNotification\":true", json);

            // The in-memory data is emptied first, so the entry can only come back from the file.
            service.NotificationInfo = new NotificationData();
            service.Initialize();
            var entry = Assert.Single(service.NotificationInfo.OffersShown);
            Assert.Equal("history-1", entry.OfferId);
            Assert.True(entry.IsAccepted);
        }
    }
}
