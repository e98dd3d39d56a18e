using System;
using System.Collections.Generic;
using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads.TransactorGateway
{
	/// <summary>
	/// Describes an action between db and dbo.
	/// </summary>
	[Schema]
	public class TransactorAction
	{
		/// <summary>
		/// The action between dbo and db.
		/// </summary>
		[Id(0)]
		public DBAction Action { get; set; }

		/// <summary>
		/// The regardable table name in dbo if exists identities.
		/// </summary>
		[Id(1)]
		public string TableName { get; set; }

		/// <summary>
		/// The properties of the event.
		/// 
		/// Use Field Properties as Key and Valuies for other fileds such as personid,cardid and etc.
		/// </summary>
		[Id(2)]
		public IDictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
	}
}
