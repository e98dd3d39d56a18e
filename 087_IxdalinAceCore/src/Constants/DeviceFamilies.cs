namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// The device family for device tree navigation.
    /// </summary>
    public static class DeviceFamilies
    {
        /// <summary>
        /// The device property key for device families.
        /// </summary>
        public const string Key = "DeviceFamily";

        /// <summary>
        /// The access server device family.
        /// </summary>
        public const string AccessServer = "DeviceFamilies.AccessServer";

        /// <summary>
        /// The main Access Controller device family.
        /// </summary>
        public const string MainAccessController = "DeviceFamilies.MainAccessController";

        /// <summary>
        /// The sub controller device family.
        /// </summary>
        public const string AccessController = "DeviceFamilies.AccessController";

        /// <summary>
        /// The access point device family.
        /// </summary>
        public const string Entrance = "DeviceFamilies.Entrance";

        /// <summary>
        /// The reader device family.
        /// </summary>
        public const string Reader = "DeviceFamilies.Reader";

        /// <summary>
        /// The door device family.
        /// </summary>
        public const string Door = "DeviceFamilies.Door";

        /// <summary>
        /// The digital input device family.
        /// </summary>
        public const string DigitalInput = "DeviceFamilies.DigitalInput";

        /// <summary>
        /// The digital output device family.
        /// </summary>
        public const string DigitalOutput = "DeviceFamilies.DigitalOutput";
    }
}
