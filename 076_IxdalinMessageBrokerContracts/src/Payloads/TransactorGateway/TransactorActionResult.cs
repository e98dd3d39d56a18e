using System.Collections.Generic;
using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads.TransactorGateway
{
	/// <summary>
	/// Describes an action result between db and dbo.
	/// </summary>
	[Schema]
	public class TransactorActionResult
	{
		/// <summary>
		/// The properties of the action.
		/// 
		/// Use Field Properties as Key and Valuies for other fileds such as message.
		/// </summary>
		[Id(0)]
		public IDictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
	}
}
