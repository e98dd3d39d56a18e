/*
 * Reply carrying the count of in-process alarms as an int.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface INumberOfInProcessAlarmsResponse : IResponse
	{
		int NumberOfInProcessAlarms { get; }
    }
}
