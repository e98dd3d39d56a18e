using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.ONVIFLib;

namespace Ixdalin.OnvifProxy
{
	public partial class OnvifDeviceProxy
	{
		/// <summary>
		/// Outcome of <see cref="Connect"/>. On success the device's raw ONVIF events are subscribed
		/// and its event topics are read; in every case the state change and DeviceConnected are
		/// raised.
		/// </summary>
		private void OnConnectResult(ConnectResultEnum result, string url, DeviceProxy proxy)
		{
			if (isDisposed)
			{
				return;
			}

			bool isSuccess = result == ConnectResultEnum.creConnected && proxy != null;
			if (isSuccess)
			{
				deviceConnectionProxy = proxy;
				deviceConnectionProxy.ConnectionStateChanged += OnConnectionStateChanged;

				onvifDeviceProxy = (Ixdalin.VideoSDK.Device.OnvifDeviceProxy)proxy;
				onvifDeviceProxy.EventReceived += OnOnvifEventReceived;

				var rawEventConfig = (IRawEventConfig)proxy.GetInterface(typeof(IRawEventConfig).GUID.ToString("B"));
				UpdateDeviceTopics(rawEventConfig.Properties);
			}

			OnConnectionStateChanged(proxy, result);
			DeviceConnected?.Invoke(this, new DeviceConnectedEventArgs
			{
				IsSuccess = isSuccess,
				Status = connectResult
			});
		}

		/// <summary>
		/// Releases the device: event delivery stops, the device is disconnected and the connector
		/// is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (isDisposed)
			{
				return;
			}

			isDisposed = true;
			if (!disposing)
			{
				return;
			}

			lock (eventSyncObject)
			{
				onvifEventWorkerTimer.Stop();
				onvifEventQueueList.Clear();
			}

			onvifEventWorkerTimer.Dispose();
			deviceConnector.ConnectResult -= OnConnectResult;

			if (onvifDeviceProxy != null)
			{
				onvifDeviceProxy.EventReceived -= OnOnvifEventReceived;
				onvifDeviceProxy = null;
			}

			if (deviceConnectionProxy != null)
			{
				deviceConnectionProxy.ConnectionStateChanged -= OnConnectionStateChanged;
				deviceConnectionProxy.Disconnect();
				deviceConnectionProxy = null;
			}

			deviceConnector.Dispose();
		}
	}
}
