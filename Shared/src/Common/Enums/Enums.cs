namespace Shared.Common.Enums
{
    public enum DateTimeValueTypeEnum { Seconds, Minutes, Hours, Days, Weeks, Months, Years, Times }

    public enum ClientFiltersDelayActionEnum { Read, Create, Update }

    public enum ClientFiltersDelayStorageEnum { RegistryKey }

    public enum ClientFiltersDelayOperatorEnum { Equal, NotEqual, Lt, Lte, Gt, Gte }

    /// <summary>
    /// Only one root is a member, so any other root name has no value here.
    /// </summary>
    public enum RegistryRootEnum { HKEY_CURRENT_USER }

    public enum OfferTypeEnum { Regular, Suite, Display }

    public enum OfferShouldItemKeyEnum { NotSet, Position, Registry, Extension, File, Process, Virtualization, minreq_disk, minreq_mem }

    public enum UserTypeEnum { Unknown }

    /// <summary>
    /// Enums with no members hold only the default value 0.
    /// </summary>
    public enum BundleRunningModeEnum { }

    public enum BundleType { }

    public enum DeliveryMethod { }

    public enum UACSettingEnum { }

    public enum OfferInstallTypeEnum { }

    public enum OfferRejectionReason { }
}
