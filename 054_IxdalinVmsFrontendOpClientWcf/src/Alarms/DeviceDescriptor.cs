/*
 * Read-only pair of device id and name, creatable only inside this assembly.
 */
using System;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
	public class DeviceDescriptor
	{
		internal DeviceDescriptor(Guid deviceId, string deviceName)
		{
			DeviceId = deviceId;
			DeviceName = deviceName;
		}

		public Guid DeviceId { get; }
		public string DeviceName { get; }
	}
}
