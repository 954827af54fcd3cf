using System;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Source of the current time, handed to DelayHelper and the notification service.
    /// </summary>
    public interface IDateTimeProvider
    {
        DateTime GetDateTime();
    }
}
