/*
 * Reply carrying the count of new alarms as an int.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface INumberOfNewAlarmsResponse : IResponse
	{
		int NumberOfNewAlarms { get; }
    }
}
