namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Declares no members, so any class can implement it.
    /// </summary>
    public interface IProcessHelper
    {
    }
}
