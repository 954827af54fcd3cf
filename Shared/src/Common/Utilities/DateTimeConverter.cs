/*
 * Converts between DateTime values and whole seconds counted from the Unix epoch, and shifts a
 * date by a count of a chosen unit.
 */
using System;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Enums;

namespace Shared.Common.Utilities
{
  /// <summary>
  /// This helper provides some methods for datetime manipulation.
  /// </summary>
  public class DateTimeConverter: IDateTimeConverter
  {
    /// <summary>
    /// Generates a timestamp(seconds).
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public double GetTotalSeconds(DateTime dateTime)
    {
      // The DateTime's Kind is ignored, and the int cast drops the fractional part toward zero, so
      // the double returned is always whole; 1.9 seconds past the epoch gives 1.
      return ((int)(dateTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds));
    }

    /// <summary>
    /// Retrieves DateTime object within the given timestamp.
    /// </summary>
    /// <param name="timestamp"></param>
    /// <returns></returns>
    public DateTime GetDateTime(double timestamp)
    {
      // Fractions are kept, so 1.5 gives one and a half seconds past the epoch; the result's Kind
      // is Unspecified.
      return new DateTime(1970, 1, 1).AddSeconds(timestamp);
    }

    public DateTime Add(DateTime date, int delay, DateTimeValueTypeEnum valueType)
    {
      switch (valueType)
      {
        case DateTimeValueTypeEnum.Seconds:
          date = date.AddSeconds(delay);
          break;
        case DateTimeValueTypeEnum.Minutes:
          date = date.AddMinutes(delay);
          break;
        case DateTimeValueTypeEnum.Hours:
          date = date.AddHours(delay);
          break;
        case DateTimeValueTypeEnum.Days:
          date = date.AddDays(delay);
          break;
        case DateTimeValueTypeEnum.Weeks:
          // Weeks become days, so a delay of 2 adds 14 days.
          date = date.AddDays(delay * 7);
          break;
        case DateTimeValueTypeEnum.Months:
          date = date.AddMonths(delay);
          break;
        case DateTimeValueTypeEnum.Years:
          date = date.AddYears(delay);
          break;
      }
      // A valueType with no matching case returns the date unchanged.
      return date;
    }
  }
}
