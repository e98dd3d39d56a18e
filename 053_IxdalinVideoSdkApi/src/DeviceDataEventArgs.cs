using System;

namespace Ixdalin.VideoSdkApi
{
    /// <summary>
    /// Provides access to the device data
    /// </summary>
    public class DeviceDataEventArgs : EventArgs
    {
        /// <summary>
        /// Never null after construction, because the constructor rejects null.
        /// </summary>
        private IDeviceData deviceData;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDataEventArgs"/> class.
        /// </summary>
        /// <param name="data">The device data.</param>
        /// <exception cref="ArgumentNullException">
        /// Is thrown, if the data is null.
        /// </exception>
        public DeviceDataEventArgs(IDeviceData data)
            : base()
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            deviceData = data;
        }

        /// <summary>
        /// Gets the device data.
        /// </summary>
        /// <value>The device data.</value>
        public IDeviceData DeviceData { get { return deviceData; } }

    }
}
