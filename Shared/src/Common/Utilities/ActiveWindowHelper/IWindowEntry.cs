namespace Shared.Common.Utilities.ActiveWindowHelper
{
    /// <summary>
    /// One window in the list, known only by the name of the process that owns it.
    /// </summary>
    public interface IWindowEntry
    {
        string ProcessName { get; }
    }
}
