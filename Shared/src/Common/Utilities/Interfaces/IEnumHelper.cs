using System;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// String-to-enum conversion. One overload also returns the exception that was raised.
    /// </summary>
    public interface IEnumHelper
    {
        bool ConvertToEnum<T>(string stringValue, T defaultValue, out T enumValue, out Exception exception);

        bool ConvertToEnum<T>(string stringValue, T defaultValue, out T enumValue);
    }
}
