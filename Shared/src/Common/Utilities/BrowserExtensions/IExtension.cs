using System.Collections.Generic;

namespace Shared.Common.Utilities.BrowserExtensions
{
    /// <summary>
    /// A per-browser list of installed extension ids that can be reloaded on demand.
    /// </summary>
    public interface IExtension
    {
        void LoadExtensionList();

        List<UsersExtensionInfo> ExtensionList { get; }
    }
}
