namespace Shared.Common.Utilities.BrowserExtensions
{
    /// <summary>
    /// One installed extension. ExtId is its folder, file or registry key name.
    /// </summary>
    public class UsersExtensionInfo
    {
        public string ExtId { get; set; }
    }
}
