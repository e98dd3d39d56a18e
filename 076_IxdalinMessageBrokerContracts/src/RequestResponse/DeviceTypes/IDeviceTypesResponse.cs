using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.DeviceTypes
{
    public interface IDeviceTypesResponse : IResponse
    {
        IList<DeviceType> DeviceTypes { get; }

        PagingResponse PagingResponse { get; }
    }
}
