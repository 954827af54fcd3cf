/*
 * Supplies the local current time through IDateTimeProvider.
 */
using Shared.Common.Utilities.Interfaces;
using System;

namespace Shared.Common.Utilities
{
  public class DateTimeProvider : IDateTimeProvider
  {
    public DateTime GetDateTime()
    {
      return DateTime.Now;
    }
  }
}
