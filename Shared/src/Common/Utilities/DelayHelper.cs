/*
 * Decides whether an offer's delay rules allow it, and writes the registry values those rules
 * later read. IsSatisfy handles each check of a Read rule by reading a stored number, either from
 * a raw registry path or from a per-offer LastTimeOfferShown value. It treats that number as
 * seconds or as a counter and compares it, using the rule's value and operator, against the
 * current time. SetOnEvent writes the current time in seconds, or a counter, into the same kind of
 * registry location when a matching trigger fires. Rule fields arrive as strings, and
 * GetEnumFromString turns them into enums, logging and falling back to the enum's zero value when
 * a string does not parse.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Shared.Common.Enums;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceSDK.Context;
using Shared.DataContracts.OfferServiceSDK.Interfaces;

namespace Shared.Common.Utilities
{
    public class DelayHelper : IDelayHelper
    {
        private readonly IEnumHelper _enumHelper;
        private readonly IExceptionHandler _exceptionHandler;
        private readonly IDateTimeConverter _dateTimeConverter;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IRegistryHelper _registryHelper;
        private readonly ILogWriter _logWriter;

        public DelayHelper(IEnumHelper enumHelper,
            IExceptionHandler exceptionHandler,
            IDateTimeConverter dateTimeConverter,
            IDateTimeProvider dateTimeProvider,
            IRegistryHelper registryHelper,
            ILogWriter logWriter)
        {
            _enumHelper = enumHelper;
            _exceptionHandler = exceptionHandler;
            _dateTimeConverter = dateTimeConverter;
            _dateTimeProvider = dateTimeProvider;
            _registryHelper = registryHelper;
            _logWriter = logWriter;
        }

        #region Public Methods and Operators

        /// <summary>
        /// Returns true when the delay lets the offer through, and any action other than Read
        /// passes at once. Each check resolves to a stored number. A value of -1 passes the whole
        /// rule, 0 skips that check, and a positive value is tested. The first failed date test
        /// returns false.
        /// </summary>
        public bool IsSatisfy(ClientFiltersDelay delay)
        {
            var action = GetEnumFromString<ClientFiltersDelayActionEnum>(delay.Action);

            if (action != ClientFiltersDelayActionEnum.Read)
                return true;

            foreach (var check in delay.Checks)
            {
                double timestamp = -1;

                var storage = GetEnumFromString<ClientFiltersDelayStorageEnum>(delay.Storage);

                // A check is read as a raw registry path only when storage is RegistryKey and the
                // check starts with "hkey" in any letter case; otherwise the check is taken as an
                // offer name.
                if (storage == ClientFiltersDelayStorageEnum.RegistryKey && check.ToLower().StartsWith("hkey"))
                {
                    timestamp = GetTimeStampFromRegistry(check);
                }
                else
                {
                    timestamp = GetLastTimeOfferShown(check);
                }

                // -1 means nothing was read, so the rule is satisfied without looking at the
                // remaining checks.
                if (timestamp == -1)
                {
                    return true;
                }

                // A value of 0, which an unparsable registry string yields, skips this check, as
                // does any negative value other than -1.
                if (timestamp > 0)
                {
                    var unit = GetEnumFromString<DateTimeValueTypeEnum>(delay.Unit);

                    // With the Times unit the stored value is a counter, and this result ends the
                    // loop after the first such check. A stored 2 with Value 3 passes; a stored 4,
                    // which is what SetOnEvent writes for Value 3, fails.
                    if (unit == DateTimeValueTypeEnum.Times)
                    {
                        return timestamp < delay.Value;
                    }
                    
                    // Otherwise the value is seconds: it becomes a date, is moved forward by Value
                    // in the rule's unit, and ProcessOperator compares the result with now.
                    var timestampDate = _dateTimeConverter.GetDateTime(timestamp);

                    timestampDate = _dateTimeConverter.Add(timestampDate, delay.Value, unit);

                    var @operator = GetEnumFromString<ClientFiltersDelayOperatorEnum>(delay.Operator);

                    if (!ProcessOperator(@operator, timestampDate)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Combines rules with AND. A null or empty list passes, and the first rule that fails
        /// stops the loop and is returned as false.
        /// </summary>
        public bool IsSatisfy(List<ClientFiltersDelay> delay)
        {
            if (delay == null || delay.Count == 0)
                return true;

            var isSatisfy = true;

            foreach (var item in delay)
            {
                isSatisfy = IsSatisfy(item);
                if (!isSatisfy)
                    break;
            }

            return isSatisfy;
        }



        /// <summary>
        /// Writes registry values only for rules whose Trigger equals eventType exactly,
        /// case-sensitive, and whose action is Create or Update. Storage is not consulted here, so
        /// every check is handled as a registry check string.
        /// </summary>
        public void SetOnEvent(List<ClientFiltersDelay> delay, string eventType)
        {
            foreach (var item in delay)
            {
                if (item.Trigger != eventType)
                    continue;

                var action = GetEnumFromString<ClientFiltersDelayActionEnum>(item.Action);

                if (action == ClientFiltersDelayActionEnum.Create ||
                    action == ClientFiltersDelayActionEnum.Update)
                {
                    foreach (var registryKey in item.Checks)
                    {
                        // An unparsable StorageFormat name gives the RegistryValueKind zero value.
                        var storageFormat = GetEnumFromString<RegistryValueKind>(item.StorageFormat);
                        var unit = GetEnumFromString<DateTimeValueTypeEnum>(item.Unit);

                        if (unit != DateTimeValueTypeEnum.Times)
                        {
                            SetTimeStampsInRegistry(registryKey, storageFormat);
                        }
                        else
                        {
                            // Writes Value + 1 so that the Times test in IsSatisfy (stored <
                            // Value) fails from then on: Value 3 stores 4, and 4 < 3 is false.
                            SetTimesInRegistry(registryKey, storageFormat, item.Value + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the first key/value pair parsed from the check string as seconds. A number is used
        /// as is, a date string is converted to seconds, and a null read gives -1. If neither parse
        /// works, Double.TryParse has already set timestamp to 0, so the result is 0, not -1.
        /// Exceptions are swallowed, and one thrown before parsing leaves -1.
        /// </summary>
        public double GetTimeStampFromRegistry(string registryKey)
        {
            var timestamp = -1d;

            try
            {
                var check = _registryHelper.ParseRegistryCheckValues(registryKey);
                
                if (!Double.TryParse(GetValueFromRegistry(check[0].Key, check[0].Value)?.ToString() ?? "-1", out timestamp))
                {
                    DateTime dateTimestamp;
                    if (DateTime.TryParse(GetValueFromRegistry(check[0].Key, check[0].Value)?.ToString() ?? "-1", out dateTimestamp))
                    {
                        timestamp = _dateTimeConverter.GetTotalSeconds(dateTimestamp);
                    }
                }
            }
            catch { }

            return timestamp;
        }

        /// <summary>
        /// Builds a check for the LastTimeOfferShown value under
        /// HKEY_CURRENT_USER\Software\&lt;name&gt; Offer and reads it as seconds; the result is -1
        /// when nothing is read or when anything throws.
        /// </summary>
        public double GetLastTimeOfferShown(string registryName)
        {
            var timestamp = -1d;
            try
            {
                var registryKey = $"{RegistryRootEnum.HKEY_CURRENT_USER}\\Software\\{registryName} Offer|LastTimeOfferShown";

                timestamp = this.GetTimeStampFromRegistry(registryKey);
            }
            catch { }

            return timestamp;
        }

        /// <summary>
        /// Writes the current time in seconds to every key/value pair parsed from registryKey,
        /// reading now again for each pair. A null or empty string writes nothing.
        /// </summary>
        public void SetTimeStampsInRegistry(string registryKey, RegistryValueKind storageFormat)
        {
            if (string.IsNullOrEmpty(registryKey)) return;

            var check = _registryHelper.ParseRegistryCheckValues(registryKey);

            foreach (var item in check)
            {
                this.SetValueInRegistry(item.Key, item.Value,
                    _dateTimeConverter.GetTotalSeconds(_dateTimeProvider.GetDateTime()),
                    storageFormat);
            }
        }

        /// <summary>
        /// Writes the same count to every parsed pair; a null or empty string writes nothing.
        /// </summary>
        public void SetTimesInRegistry(string registryKey, RegistryValueKind storageFormat, int times)
        {
            if (string.IsNullOrEmpty(registryKey)) return;

            var check = _registryHelper.ParseRegistryCheckValues(registryKey);

            foreach (var item in check)
            {
                this.SetValueInRegistry(item.Key, item.Value,
                    times,
                    storageFormat);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tests the threshold date (stored time plus delay) against now. For example, Lt passes
        /// once the delay has fully elapsed, and Gt passes while the delay is still running. Any
        /// value outside the six listed operators returns false.
        /// </summary>
        protected virtual bool ProcessOperator(ClientFiltersDelayOperatorEnum @operator, DateTime timestampDate)
        {
            var date = _dateTimeProvider.GetDateTime();

            switch (@operator)
            {
                // Equals
                case ClientFiltersDelayOperatorEnum.Equal:
                    return timestampDate == date;
                // Not Equal
                case ClientFiltersDelayOperatorEnum.NotEqual:
                    return timestampDate != date;
                // Less then
                case ClientFiltersDelayOperatorEnum.Lt:
                    return timestampDate < date;
                // Less then or equal
                case ClientFiltersDelayOperatorEnum.Lte:
                    return timestampDate <= date;
                // Greater then
                case ClientFiltersDelayOperatorEnum.Gt:
                    return timestampDate > date;
                // Greater then or equal
                case ClientFiltersDelayOperatorEnum.Gte:
                    return timestampDate >= date;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Converts a rule string through IEnumHelper. On failure it logs the type, the string and
        /// the exception details, then returns default(T), so callers cannot tell a failed parse
        /// from the zero-valued member.
        /// </summary>
        protected virtual T GetEnumFromString<T>(string item)
        {
            Exception exception;
            T enumItem = default(T);

            if (!_enumHelper.ConvertToEnum(item, default(T), out enumItem, out exception))
            {
                var details = _exceptionHandler.GetExceptionDetails(exception);
                _logWriter.ErrorFormat("Offer Delay {0} [{1}] is not implemented.\n{2}", typeof(T), item, details);
            }

            return enumItem;
        }

        /// <summary>
        /// Write errors are logged and not rethrown, so SetOnEvent goes on with the remaining
        /// pairs.
        /// </summary>
        protected virtual void SetValueInRegistry(string keyName, string valueName, object value, RegistryValueKind registryValueKind)
        {
            try
            {
                _registryHelper.SetValue(keyName, valueName, value, registryValueKind);
            }
            catch (Exception ex)
            {
                _logWriter.Error(ex);
            }
        }

        /// <summary>
        /// -1 is passed to the registry helper as the fallback value, and GetTimeStampFromRegistry
        /// treats -1 as no record.
        /// </summary>
        protected virtual object GetValueFromRegistry(string keyName, string valueName)
        {
            return _registryHelper.GetValue(keyName, valueName, -1);
        }

        #endregion
    }
}
