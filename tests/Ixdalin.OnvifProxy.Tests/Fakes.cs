using System;
using System.Collections.Generic;
using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.GCALib;
using Ixdalin.VideoSDK.ONVIFLib;

namespace Ixdalin.OnvifProxy.Tests
{
    /// <summary>
    /// Stands in for the SDK's device connector (a COM server that does not run here): answers a
    /// connect with the result the test chose.
    /// </summary>
    internal sealed class ConnectorFake : IDeviceConnectorProxy
    {
        public ConnectResultEnum Answer { get; set; } = ConnectResultEnum.creConnected;

        public OnvifDeviceFake Device { get; } = new OnvifDeviceFake();

        public List<string> Calls { get; } = new List<string>();

        public bool IsDisposed { get; private set; }

        public int DefaultTimeout { get; set; }

        public event Action<ConnectResultEnum, string, DeviceProxy> ConnectResult;

        public void ConnectAsync(string connectionString, string progId)
        {
            this.Calls.Add(connectionString + " " + progId);
            this.ConnectResult?.Invoke(this.Answer, connectionString, this.Answer == ConnectResultEnum.creConnected ? this.Device : null);
        }

        public void Dispose()
        {
            this.IsDisposed = true;
        }
    }

    /// <summary>
    /// Stands in for the ONVIF device proxy object of the SDK.
    /// </summary>
    internal sealed class OnvifDeviceFake : Ixdalin.VideoSDK.Device.OnvifDeviceProxy, DeviceProxy, IRawEventConfig
    {
        public string Properties { get; set; }

        public bool IsDisconnected { get; private set; }

        public event _IRawEvents_EventReceivedEventHandler EventReceived;

        public event _IDeviceProxyEvents_ConnectionStateChangedEventHandler ConnectionStateChanged;

        public IRawEventFilter TopicExpression => null;

        public IRawEventFilter MessageContent => null;

        public bool HasSubscribers => this.EventReceived != null || this.ConnectionStateChanged != null;

        public object GetInterface(string UUID)
        {
            return new Guid(UUID) == typeof(IRawEventConfig).GUID ? this : null;
        }

        public void Disconnect()
        {
            this.IsDisconnected = true;
        }

        public void AcknowledgeAlarm()
        {
        }

        public void RaiseEvent(string message)
        {
            this.EventReceived?.Invoke(this, message);
        }

        public void RaiseState(ConnectResultEnum state)
        {
            this.ConnectionStateChanged?.Invoke(this, state);
        }
    }
}
