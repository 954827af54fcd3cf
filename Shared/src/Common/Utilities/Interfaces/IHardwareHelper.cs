namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Both values are longs. MachineReport prints them with an MB label.
    /// </summary>
    public interface IHardwareHelper
    {
        long GetTotalPhysicalMemory();

        long GetFreeDiskSpaceInWindowDrive();
    }
}
