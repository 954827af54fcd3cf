using System.Runtime.InteropServices;

namespace Shared.Common.Utilities
{
    public static class Win32Api
    {
        public enum ProcessorFeature
        {
            /// <summary>
            /// PF_VIRT_FIRMWARE_ENABLED: virtualization is enabled in the firmware.
            /// </summary>
            VirtStatusAvailable = 21
        }

        [DllImport("kernel32")]
        public static extern bool IsProcessorFeaturePresent(ProcessorFeature processorFeature);
    }
}
