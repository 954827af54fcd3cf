using System;
using System.Collections.Generic;
using Shared.Common.Enums;
using Shared.Common.Utilities;
using Shared.Common.Utilities.JsonComponent;
using Shared.DataContracts.OfferServiceBLL.Context;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;
using Xunit;

namespace Tests
{
    public class OfferModelTests
    {
        /// <summary>
        /// One OR group holding a single rule.
        /// </summary>
        private static List<OfferRuleOr> Rules(string key, params string[] values)
        {
            return new List<OfferRuleOr> { new OfferRuleOr { Key = key, Should = true, BeIn = new List<string>(values) } };
        }

        private static BundleOfferItem Item()
        {
            return new BundleOfferItem
            {
                OfferId = "model-1",
                RegistryName = "Model",
                CommandLine = "/install x",
                FilesToCheck = new List<string> { "%HOME%/model.txt" },
                OfferRuleOr = new List<List<OfferRuleOr>>
                {
                    Rules("position", "5", "1", "3"), Rules("Position", "9"), Rules("Registry", "r"), Rules("Extension", "e"),
                    Rules("File", "f"), Rules("Process", "p"), Rules("Virtualization", "v"), Rules("minreq_disk", "100"),
                    Rules("minreq_mem", "x"), Rules("Unknown", "u")
                },
                ClientFilters = new ClientFilters { Delay = new List<ClientFiltersDelay> { new ClientFiltersDelay { Action = "Read" } } },
                Actions = new OfferAction()
            };
        }

        [Fact]
        public void OfferDataSpreadsTheRulesOfABundleAndASuiteItem()
        {
            var bundleOffer = new OfferData(new BundleResponseDataOfferItems { OfferItem = Item(), RatePredictId = "rp" }, new ExceptionHandler(), new EnumHelper());
            var suiteOffer = new OfferData(new SuiteResponseDataOfferItems { OfferItem = Item() }, new ExceptionHandler(), new EnumHelper());

            foreach (var offer in new[] { bundleOffer, suiteOffer })
            {
                Assert.Equal(new List<int> { 1, 3, 5 }, offer.Positions.BeIn);
                Assert.Equal("r", Assert.Single(offer.Registries).BeIn[0]);
                Assert.Equal("e", Assert.Single(offer.Extensions).BeIn[0]);
                Assert.Equal("f", Assert.Single(offer.Files).BeIn[0]);
                Assert.Equal("p", Assert.Single(offer.Process).BeIn[0]);
                Assert.Equal("v", Assert.Single(offer.Virtualization).BeIn[0]);
                Assert.Equal(100, offer.MinimumDiskRequired);
                // "x" for minreq_mem cannot be parsed and gives 0.
                Assert.Equal(0, offer.MinimumMemoryRequired);
                Assert.Equal("Read", Assert.Single(offer.Delay).Action);
            }

            // Only the bundle item gives a RatePredictId and expanded FilesToCheck; the suite item
            // leaves FilesToCheck empty.
            Assert.Equal(OfferTypeEnum.Regular, bundleOffer.OfferType);
            Assert.Equal("rp", bundleOffer.RatePredictId);
            // %HOME% is expanded from the environment.
            Assert.Equal(Environment.GetEnvironmentVariable("HOME") + "/model.txt", Assert.Single(bundleOffer.FilesToCheck));
            Assert.Equal(OfferTypeEnum.Suite, suiteOffer.OfferType);
            Assert.Empty(suiteOffer.FilesToCheck);
        }

        [Fact]
        public void CloneAndInstallDataCarryTheOffer()
        {
            var offer = new OfferData(new BundleResponseDataOfferItems { OfferItem = Item() }, new ExceptionHandler(), new EnumHelper())
            {
                IsAccepted = true,
                OfferDownloadUrl = "http://127.0.0.1/o.exe",
                OfferMetadata = new OfferMetadata { InstallLast = true }
            };

            var clone = (OfferData)offer.Clone();
            Assert.Equal("model-1", clone.OfferId);
            Assert.Equal("http://127.0.0.1/o.exe", clone.OfferDownloadUrl);
            // The clone shares Delay with the source, but Positions is not carried.
            Assert.Same(offer.Delay, clone.Delay);
            Assert.Null(clone.Positions);

            var installData = new OfferInstallData(offer);
            Assert.Equal("model-1", installData.OfferId);
            Assert.Equal("/install x", installData.OfferCommandLine);
            // InstallLast stays false although the metadata, carried whole, says true.
            Assert.False(installData.InstallLast);
            Assert.Equal(offer.FilesToCheck, installData.FilesToCheck);
            // Fixed order, with "Name:Value" pairs joined by commas.
            Assert.Equal("ShowAfter:False,InstallLast:True,OriginalFilename:False,EmailOfferPage:False", installData.OfferMetadata.ToString());
        }

        [Fact]
        public void ContractsReadTheirWireNamesAndKeepTheirDefaults()
        {
            var config = SimpleJson.DeserializeObject<BundleConfig>("{\"BundleId\":\"b\",\"FormHeight\":300,\"Extras\":{\"bundleServerUrl\":\"u\"}}");
            Assert.Equal("b", config.BundleId);
            Assert.Equal(300, config.FormHeight);
            // FormWidth 700 and RequireInternetConnection true are the defaults when absent.
            Assert.Equal(700, config.FormWidth);
            Assert.True(config.RequireInternetConnection);
            // Extras are looked up ignoring case.
            Assert.Equal("u", config.Extras["BundleServerURL"]);

            var response = SimpleJson.DeserializeObject<BundleResponseData>(
                "{\"maxShown\":2,\"skipAllOffers\":true,\"country2\":\"FR\",\"OfferItems\":[{\"RatePredictId\":\"r\",\"OfferItem\":{\"OfferId\":\"o\"}}]}");
            Assert.Equal(2, response.MaxShown);
            // Wire names start lower case and country2 feeds Country; an absent maxAccepted stays
            // null.
            Assert.Null(response.MaxAccepted);
            Assert.True(response.SkipAllOffers);
            Assert.Equal("FR", response.Country);
            Assert.Equal("o", Assert.Single(response.OfferItems).OfferItem.OfferId);

            var bundleInfo = SimpleJson.DeserializeObject<BundleInfo>(
                "{\"installMark\":\"m\",\"url\":\"http://127.0.0.1/b.exe\",\"extras\":{\"OfferId\":\"x\",\"offerCommandLine\":\"/s\"}}");
            Assert.Equal("exe", bundleInfo.CarrierFileType);
            var installData = new OfferInstallData(bundleInfo);
            Assert.Equal("x", installData.OfferId);
            Assert.Equal("/s", installData.OfferCommandLine);
            // An absent RatePredictId is the empty string, not null. The registry name comes from
            // installMark, and the type is Display.
            Assert.Equal("", installData.RatePredictId);
            Assert.Equal("m", installData.RegistryName);
            Assert.Equal("http://127.0.0.1/b.exe", installData.OfferDownloadUrl);
            Assert.Equal(OfferTypeEnum.Display, installData.OfferType);
        }
    }
}
