namespace Shared.Common.Utilities.Interfaces
{
    public interface IExtensionScanner
    {
        /// <summary>
        /// Callers such as MachineReport pass only the id, leaving forceToReloadExtensionList
        /// false.
        /// </summary>
        bool IsExtensionInstalled(string extensionId, bool forceToReloadExtensionList = false);
    }
}
