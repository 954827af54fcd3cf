/*
 * Parses strings into enum values without regard to letter case, reporting failure through a
 * return flag instead of throwing.
 */
using System;
using Shared.Common.Utilities.Interfaces;

namespace Shared.Common.Utilities
{
    public class EnumHelper : IEnumHelper
    {
        #region Implementation of IEnumHelper

        /// <summary>
        /// When Enum.Parse throws, enumValue stays at defaultValue and the method returns false
        /// along with the exception. This happens for a null or unknown name, or when T is not an
        /// enum. Enum.Parse also accepts numeric strings even when no member has that value.
        /// </summary>
        public bool ConvertToEnum<T>(string stringValue, T defaultValue, out T enumValue, out Exception exception)
        {
            exception = null;
            enumValue = defaultValue;

            try
            {
                enumValue = (T)Enum.Parse(typeof(T), stringValue, ignoreCase: true);
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same conversion, with the exception discarded.
        /// </summary>
        public bool ConvertToEnum<T>(string stringValue, T defaultValue, out T enumValue)
        {
            Exception exception = null;
            return ConvertToEnum(stringValue, defaultValue, out enumValue, out exception);
        }

        #endregion
    }
}
