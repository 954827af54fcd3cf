namespace Shared.Common.Utilities.Interfaces
{
    public interface IUserHelper
    {
        /// <summary>
        /// A single member that takes text and returns text.
        /// </summary>
        string RemoveUserName(string text);
    }
}
