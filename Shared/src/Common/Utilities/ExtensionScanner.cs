/*
 * Answers whether a browser extension id is installed by searching one list gathered from three
 * browser extension sources. That list is cached in a static field shared by all instances, and it
 * is built on first use or when a reload is forced.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Utilities.BrowserExtensions;
using Shared.Common.Utilities.Interfaces;

namespace Shared.Common.Utilities
{
    public class ExtensionScanner : IExtensionScanner
    {
        #region Private Fields

        private static readonly List<IExtension> _extensions = new List<IExtension>(3)
        {
            FireFoxExtension.Instance,
            InternetExplorerExtension.Instance,
            ChromeExtension.Instance,
        };

        /// <summary>
        /// Stays null until the first lookup; after that it is replaced only by a forced reload.
        /// </summary>
        private static List<UsersExtensionInfo> _extensionList = null;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The id match ignores letter case. Without force, the cached list is reused even if
        /// extensions have changed since it was built.
        /// </summary>
        public bool IsExtensionInstalled(string extensionId, bool forceToReloadExtensionList = false)
        {
            if (_extensionList == null || forceToReloadExtensionList)
            {
                _extensionList = this.GetExtensionList(forceToReloadExtensionList);
            }

            return _extensionList.Any(w => w.ExtId.ToLower().CompareTo(extensionId.ToLower()) == 0);
        }

        #endregion

        /// <summary>
        /// A forced reload makes each source reload its list first; otherwise each source's current
        /// ExtensionList is used as it stands.
        /// </summary>
        private List<UsersExtensionInfo> GetExtensionList(bool forceToReloadExtensionList = false)
        {
            if (forceToReloadExtensionList)
            {
                _extensions.ForEach(s => s.LoadExtensionList());
            }

            return _extensions.SelectMany(s => s.ExtensionList).ToList();
        }
    }
}
