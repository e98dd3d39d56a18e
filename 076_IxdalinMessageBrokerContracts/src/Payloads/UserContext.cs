using System.Collections.Generic;
using System;
using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// User/workstation message context.
	/// </summary>
	[Schema]
	public sealed class UserContext
	{
		/// <summary>
		/// The name of the user.
		/// </summary>
		[Id(0)]
		public string UserName { get; set; }

		/// <summary>
		/// The name of the workstation.
		/// </summary>
		[Id(1)]
		public string WorkstationName { get; set; }

		/// <summary>
		/// The claims of the user.
		/// 
		/// Claims are basically role names like the @AccessManager role, 
		/// the @Administrator role etc. and may be arbitrary.
		/// 
		/// Claims think of an OR. Having either of them is sufficient for the claim to be considered as granted.
		/// </summary>
		[Id(2), Type(typeof(List<Claim>))]
		public IList<Claim> Claims { get; set; }

		/// <summary>
		/// The divisions and their aggregated permissions for the user.
		/// </summary>
		[Id(3), Type(typeof(Dictionary<string, string>))]
		public IDictionary<string, string> GrantedDivisions { get; set; }
	}
}
