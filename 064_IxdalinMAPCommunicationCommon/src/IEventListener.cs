using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// IEventsink interface
    /// </summary>
    public interface IEventListener
    {
        /// <summary>
        /// Callback function to receive information about disconnection.
        /// </summary>
        /// <param name="e">object containing a number stating the reason for disconnection - 0x0000 normal, 0xXXXX</param>
        void OnDisconnected(object e);

        /// <summary>
        /// Callback function to receive information when received an illegal or unexpected message.
        /// </summary>
        /// <param name="e">object containing a number stating the reason for encountering bad data - 0x0000 normal, 0xXXXX</param>
        void OnBadDataReceived(object e);

        /// <summary>
        /// Callback function which is called when authentication failed
        /// </summary>
        void OnAuthenticationFailed(object e);

        /// <summary>
        /// Callback function which is called when authentication is successful
        /// </summary>
        void OnAuthenticationSuccessful();

        /// <summary>
        /// Callback function which is called when a heartbeat is sent
        /// </summary>
        void OnHeartbeatSent(object e);

        /// <summary>
        /// Callback function which is called when a heartbeat-ack message is received
        /// </summary>
        void OnHeartbeatAckReceived(object e);

        /// <summary>
        /// Callback function which is called when a heartbeat has timed out, no response received
        /// </summary>
        void OnHeartbeatTimeout(object e);

        /// <summary>
        /// Callback function which is called when the inactivity watchdog times out - no message received within a specified time span (for ex 5 minutes)
        /// </summary>
        void OnInactivityTimeout(object e);

        /// <summary>
        /// Callback function which is called when the TCP connection is lost
        /// </summary>
        void OnConnectionLost(object e);

        #region Event messages
        /// <summary>
        /// Called when an event with no siid is received.
        /// </summary>
        void OnEventMessageNoSiidReceived(object e);

        /// <summary>
        /// Called when an event with 1 siid is received.
        /// </summary>
        void OnEventMessageOneSiidReceived(object e);

        /// <summary>
        /// Called when an event with 2 siids is received.
        /// </summary>
        void OnEventMessageTwoSiidReceived(object e);

        #endregion

        #region Status messages
        /// <summary>
        /// Called when a point status messange is received.
        /// </summary>
        void OnPointStatusReceived(object e);
        /// <summary>
        /// Called when a panel status messange is received.
        /// </summary>
        void OnPanelStatusReceived(object e);
        /// <summary>
        /// Called when a panel busy console status messange is received.
        /// </summary>
        void OnBusyStatusReceived(object e);
        /// <summary>
        /// Called when a set heartbeat period messange is received.
        /// </summary>
        void OnSetHeartbeatPeriodResponseReceived(object e);
        /// <summary>
        /// Called when a output status messange is received.
        /// </summary>
        void OnOutputStatusReceived(object e);
        /// <summary>
        /// Called when a area status messange is received.
        /// </summary>
        void OnAreaStatusReceived(object e);
        /// <summary>
        /// Called when a device status messange is received.
        /// </summary>
        void OnDeviceStatusReceived(object e);
        /// <summary>
        /// Called when a deactivate status messange is received.
        /// </summary>
        void OnDeactivateStatusReceived(object e);
        /// <summary>
        /// Called when a arming device status messange is received.
        /// </summary>
        void OnArmingDeviceStatusReceived(object e);

        #endregion

        /// <summary>
        /// Called when Event Messages for Changed Area Event
        /// </summary>
        void OnAreaEventReceived(object e);

        /// <summary>
        /// Called when Event Messages for Changed Area Arming State
        /// </summary>
        void OnArmingStateChangeReceived(object e);

        /// <summary>
        /// Called when Event Messages for Block status change
        /// </summary>
        void OnBlockStatusReceived(object e);

        /// <summary>
        /// Called when Event Messages for Bypass status change
        /// </summary>
        void OnBypassStatusReceived(object e);

        /// <summary>
        /// Called when Event Messages for communication status change
        /// </summary>
        void OnCommEventReceived(object e);

        /// <summary>
        /// Called when Event Messages for Internal Program status change
        /// </summary>
        void OnInternalProgramReceived(object e);
        /// <summary>
        /// Called when Event Messages for Serial Number Information
        /// </summary>
        void OnSerialNumberReceived(object e);

        /// <summary>
        /// Called when system time messanges are received
        /// </summary>
        void OnSystemTimeReceived(object e);

        /// <summary>
        /// Called when Event Messages for User events (open, close, open after close, close after open)
        /// </summary>
        void OnUserEventReceived(object e);

        /// <summary>
        /// Called when the database have been successfully downloaded
        /// </summary>
        void OnConfigurationDownloadSuccess(object e);

        /// <summary>
        /// Called when an error occured during the database download
        /// </summary>
        void OnConfigurationDownloadError(object e);

        /// <summary>
        /// Called when the database download timed out
        /// </summary>
        void OnConfigurationDownloadTimeout(object e);

        /// <summary>
        /// Called when a Test Alarm Status messange is received from the IP Receiver
        /// </summary>
        void OnTestAlarmRequestStatusReceived(object e);

        /// <summary>
        /// Called when a sim pin status message is received
        /// </summary>
        void OnSimPinStatusReceived(object e);
    }
}
