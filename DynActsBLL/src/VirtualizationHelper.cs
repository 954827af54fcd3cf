/*
 * Reports whether the machine supports virtualization, treating either a processor feature flag or
 * a running vmcompute Windows service as enough. The processor check runs first, and the WMI
 * service query runs only when that check returns false.
 */
using System.Management;
using Shared.Common.Utilities;

namespace DynActsBLL
{
    public static class VirtualizationHelper
    {
        public static bool IsVirtualizationSupported()
        {
            return GetProcessorVirtualizationSupport() || IsHyperVEnabled();
        }

        private static bool GetProcessorVirtualizationSupport()
        {
            return Win32Api.IsProcessorFeaturePresent(Win32Api.ProcessorFeature.VirtStatusAvailable);
        }

        private static bool IsHyperVEnabled()
        {
            var result = false;

            try
            {
                // Queries Win32_Service through WMI for the service named vmcompute; if nothing
                // matches, the result stays false.
                using (var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Service WHERE name = 'vmcompute'"))
                using (var services = searcher.Get())
                {
                    foreach (var service in services)
                    {
                        // Each returned management object is disposed as soon as it has been
                        // checked.
                        using (service)
                        {
                            // The state is compared as text, and only the exact value "Running"
                            // counts.
                            if ((service["State"]).ToString() == "Running")
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (ManagementException)
            {
                // A WMI failure counts as Hyper-V not enabled instead of being passed to the
                // caller.
                result = false;
            }

            return result;
        }
    }
}
