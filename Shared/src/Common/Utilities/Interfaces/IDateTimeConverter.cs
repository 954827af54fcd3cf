using System;
using Shared.Common.Enums;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Converts between a DateTime and a numeric timestamp, and adds a delay in a given unit.
    /// </summary>
    public interface IDateTimeConverter
    {
        double GetTotalSeconds(DateTime dateTime);

        DateTime GetDateTime(double timestamp);

        DateTime Add(DateTime date, int delay, DateTimeValueTypeEnum valueType);
    }
}
