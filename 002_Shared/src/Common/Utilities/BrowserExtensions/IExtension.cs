using System.Collections.Generic;

namespace Shared.Common.Utilities.BrowserExtensions
{
    public interface IExtension
    {
        void LoadExtentionList();

        List<UsersExtensionInfo> ExtentionList { get; }
    }
}
