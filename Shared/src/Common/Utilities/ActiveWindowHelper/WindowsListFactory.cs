using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Shared.Common.Utilities.ActiveWindowHelper
{
    /// <summary>
    /// Lists one entry per running process that has a main window.
    /// </summary>
    public static class WindowsListFactory
    {
        /// <summary>
        /// Processes whose main window handle is zero are left out. Two processes of one program
        /// give two entries with the same ProcessName.
        /// </summary>
        public static WindowsList Load()
        {
            return new WindowsList
            {
                Windows = Process.GetProcesses()
                    .Where(process => process.MainWindowHandle != System.IntPtr.Zero)
                    .Select(process => (IWindowEntry)new WindowEntry { ProcessName = process.ProcessName })
                    .ToList()
            };
        }
    }

    /// <summary>
    /// Windows stays null until set. Load always sets it.
    /// </summary>
    public class WindowsList
    {
        public List<IWindowEntry> Windows { get; set; }
    }

    public class WindowEntry : IWindowEntry
    {
        public string ProcessName { get; set; }
    }
}
