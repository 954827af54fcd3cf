using System.Collections.Generic;
using Microsoft.Win32;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// IsSatisfy decides whether an offer's delay rules let it be shown. SetOnEvent writes those
    /// rules' values for an event type, as Setting1EventHandler does.
    /// </summary>
    public interface IDelayHelper
    {
        bool IsSatisfy(ClientFiltersDelay delay);

        bool IsSatisfy(List<ClientFiltersDelay> delay);

        void SetOnEvent(List<ClientFiltersDelay> delay, string eventType);

        double GetTimeStampFromRegistry(string registryKey);

        double GetLastTimeOfferShown(string registryName);

        void SetTimeStampsInRegistry(string registryKey, RegistryValueKind storageFormat);

        void SetTimesInRegistry(string registryKey, RegistryValueKind storageFormat, int times);
    }
}
