using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Describes a state related to an entity.
	/// </summary>
	public class StateEntityValue
	{
		/// <summary>
		/// Both parts are required; null for either throws.
		/// </summary>
		public StateEntityValue(Entity entity, StateValue stateValue)
		{
			this.Entity = entity ?? throw new ArgumentNullException(nameof(entity));
			this.StateValue = stateValue ?? throw new ArgumentNullException(nameof(stateValue)); ;
		}

		public Entity Entity { get; }

		public StateValue StateValue { get; }
	}
}
