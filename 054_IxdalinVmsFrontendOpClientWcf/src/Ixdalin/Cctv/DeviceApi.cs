// Device API of the operator client: the camera objects the clients resolve ids to.
using System;
using Ixdalin.Utilities;

namespace Ixdalin.Cctv.DeviceApi
{
    public interface ICamera
    {
        InstanceId InstanceId { get; }
    }
}

namespace Ixdalin.Cctv.DeviceApi.DeviceData
{
    public interface ICameraDeviceData
    {
        Guid ServerId { get; }
    }
}
