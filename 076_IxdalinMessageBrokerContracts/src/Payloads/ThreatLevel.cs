using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Describes a threat level.
	/// </summary>
	public class ThreatLevel
	{
		/// <summary>
		/// Id and name must be non-empty; the description may be null.
		/// </summary>
		public ThreatLevel(string id, int number, string name, string description, bool isActive)
		{
			if (string.IsNullOrEmpty(id))
				throw new ArgumentNullException(nameof(id));
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException(nameof(name));

			this.Id = id;
			// The number is stored as given, with no range check.
			this.Number = number;
			this.Name = name;
			this.Description = description;
			this.IsActive = isActive ;
		}

		/// <summary>
		/// The ID of the threat level.
		/// </summary>
		public string Id { get;  }

		/// <summary>
		/// The number of the threat level.
		/// </summary>
		public int Number { get; }

		/// <summary>
		/// The name of the threat level.
		/// </summary>
		public string Name { get;  }

		/// <summary>
		/// The description of the threat level.
		/// </summary>
		public string Description { get; }

		/// <summary>
		/// Whether this threat level is currently active.
		/// </summary>
		public bool IsActive { get; }
	}
}
