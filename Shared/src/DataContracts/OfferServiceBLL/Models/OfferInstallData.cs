/*
 * Flat record of an offer for the install step. One constructor copies it from an IOfferData,
 * turning enum values into ints and a null InstallLast into false; another fills it from an
 * IBundleInfo's URL, install mark and Extras entries plus fixed flags; the parameterless one
 * leaves every member at its default. The download progress members and AllowToInstall are not set
 * by any constructor here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Shared.Common.Enums;
using Shared.Common.Utilities;
using Shared.DataContracts.OfferServiceBLL.Interfaces;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
    public class OfferInstallData : IOfferInstallData
    {
        public OfferInstallData()
        {
        }

        /// <summary>
        /// Reference members such as Delay, Actions and OfferMetadata point at the source offer's
        /// objects; FilesToCheck is parsed again by its setter.
        /// </summary>
        public OfferInstallData(IOfferData offer)
        {
            OfferId = offer.OfferId;
            IsAccepted = offer.IsAccepted;
            SkipAllClicked = offer.SkipAllClicked;
            OfferDownloadUrl = offer.OfferDownloadUrl;
            OfferCommandLine = offer.OfferCommandLine;
            RegistryName = offer.RegistryName;
            AllowToShow = offer.AllowToShow;
            // The enum casts store the enum's underlying numeric value.
            OfferInstallType = (int)offer.OfferInstallType;
            OfferType = offer.OfferType;
            IsUACRequired = offer.IsUACRequired;
            InternalOfferCommandLine = offer.InternalOfferCommandLine;
            ShowOnceEachDays = offer.ShowOnceEachDays;
            ReShowDelay = offer.ReShowDelay;
            InstallLast = offer.InstallLast.GetValueOrDefault();
            OfferRejectionReason = (int)offer.OfferRejectionReason;
            RatePredictId = offer.RatePredictId;
            OfferMetadata = offer.OfferMetadata;
            KeepOfferExeName = offer.KeepOfferExeName;

            DoExtraFileCheck = offer.DoExtraFileCheck;
            FilesToCheck = offer.FilesToCheck;
            FileCheckDelay = offer.FileCheckDelay;
            Delay = offer.Delay;
            Actions = offer.Actions;
            OfferPageIndex = offer.OfferPageIndex;
        }

        /// <summary>
        /// Builds an accepted Display offer that may be shown and needs UAC, from bundle info. A
        /// missing Extras key yields an empty string.
        /// </summary>
        public OfferInstallData(IBundleInfo bundleInfo)
        {
            // The ?. lets a null offerId value yield null; the offerCommandLine and ratePredictId
            // lookups call ToString directly, so those values must be non-null when their key
            // exists.
            OfferId = bundleInfo.Extras.ContainsKey("offerId") ? bundleInfo.Extras["offerId"]?.ToString() : "";
            IsAccepted = true;

            OfferDownloadUrl = bundleInfo.URL;
            OfferCommandLine = bundleInfo.Extras.ContainsKey("offerCommandLine") ? bundleInfo.Extras["offerCommandLine"].ToString() : "";
            RegistryName = bundleInfo.InstallMark;

            AllowToShow = true;

            // Assigned as a raw integer rather than through the enum cast used by the other
            // constructor.
            OfferInstallType = 2;
            OfferType = OfferTypeEnum.Display;
            IsUACRequired = true;

            RatePredictId = bundleInfo.Extras.ContainsKey("ratePredictId") ? bundleInfo.Extras["ratePredictId"].ToString() : "";
        }

        #region Properties

        public int OfferRejectionReason { get; set; }

        public bool IsUACRequired { get; set; }

        public string OfferId { get; set; }

        public bool? IsAccepted { get; set; }

        public bool SkipAllClicked { get; set; }

        public bool InstallLast { get; set; }

        public string OfferDownloadUrl { get; set; }

        public string OfferCommandLine { get; set; }

        public string RegistryName { get; set; }

        /// <summary>
        /// Nullable here though OfferData.AllowToShow is a plain bool; the bundle-info constructor
        /// sets it to true.
        /// </summary>
        public bool? AllowToShow { get; set; }

        public int DownloadProgressPercentage { get; set; }

        public long DownloadFileSize { get; set; }

        public long DownloadTotalBytesToReceive { get; set; }

        public long DownloadBytesReceived { get; set; }

        public int OfferInstallType { get; set; }

        public OfferTypeEnum OfferType { get; set; }

        public string InternalOfferCommandLine { get; set; }

        public bool AllowToInstall { get; set; }

        public int ShowOnceEachDays { get; set; }

        public int ReShowDelay { get; set; }

        public string RatePredictId { get; set; }

        public OfferMetadata OfferMetadata { get; set; }

        public bool KeepOfferExeName { get; set; }

        public bool DoExtraFileCheck { get; set; }

        private List<string> _filesToCheck = new List<string>();
        /// <summary>
        /// Starts empty; every assignment, including the copy in the IOfferData constructor, passes
        /// through PathHelper.ParseFilePaths.
        /// </summary>
        public List<string> FilesToCheck
        {
            get
            {
                return _filesToCheck;
            }
            set
            {
                _filesToCheck = PathHelper.ParseFilePaths(value);
            }
        }

        public List<ClientFiltersDelay> Delay { get; set; }

        public OfferAction Actions { get; set; }

        public int FileCheckDelay { get; set; }

        public int? OfferPageIndex { get; set; }
        #endregion Properties
    }
}
