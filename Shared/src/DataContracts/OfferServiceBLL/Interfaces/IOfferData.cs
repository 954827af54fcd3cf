using System.Collections.Generic;
using Shared.Common.Enums;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace Shared.DataContracts.OfferServiceBLL.Interfaces
{
    public interface IOfferData
    {
        string OfferId { get; }

        /// <summary>
        /// Null until answered. Program sets true only for a "y" reply.
        /// </summary>
        bool? IsAccepted { get; }

        bool SkipAllClicked { get; }

        OfferRejectionReason OfferRejectionReason { get; }

        string CanInRegistry { get; }

        string OfferDownloadUrl { get; }

        string OfferCommandLine { get; }

        bool IsUACRequired { get; }

        string RegistryName { get; }

        int ShowOnceEachDays { get; }

        int ReShowDelay { get; }

        string ReShowDelayType { get; }

        bool DoExtraFileCheck { get; }

        List<string> FilesToCheck { get; }

        int FileCheckDelay { get; }

        string Id { get; }

        string AntiVirusInRegistry { get; }

        List<OfferRuleOr<string>> Virtualization { get; }

        /// <summary>
        /// Null when the offer has no delay rules. Setting1EventHandler then writes nothing.
        /// </summary>
        List<ClientFiltersDelay> Delay { get; }

        /// <summary>
        /// Actions or its Dynamic list may be null. Program then runs no dynamic actions.
        /// </summary>
        OfferAction Actions { get; }

        List<Postback> Postbacks { get; }

        bool AllowToShow { get; }

        OfferInstallTypeEnum OfferInstallType { get; }

        OfferTypeEnum OfferType { get; }

        string InternalOfferCommandLine { get; }

        int? OfferPageIndex { get; }

        string RatePredictId { get; }

        OfferMetadata OfferMetadata { get; }

        bool? InstallLast { get; }

        bool KeepOfferExeName { get; }
    }
}
