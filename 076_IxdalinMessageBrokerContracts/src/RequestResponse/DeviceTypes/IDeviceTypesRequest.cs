namespace Ixdalin.MessageBroker.Contracts.RequestResponse.DeviceTypes
{
    /// <summary>
    /// Asks a domain for the device types it knows.
    /// </summary>
    public interface IDeviceTypesRequest : IDomainSpecificRequest
    {
    }
}
