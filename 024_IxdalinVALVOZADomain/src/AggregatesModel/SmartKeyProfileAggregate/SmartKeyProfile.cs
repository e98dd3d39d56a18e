using Ixdalin.VALVOZA.Domain.Exceptions.SmartKeyProfiles;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate
{
    /// <summary>
    /// Represents a person's SmartKey profile.
    /// </summary>
    public sealed class SmartKeyProfile : Entity, IAggregateRoot
	{
		/// <summary>
		/// Constructor for EF.
		/// </summary>
		private SmartKeyProfile() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Entity's name</param>
        public SmartKeyProfile(string name) :
            base()
        {
            // Validations
            if (string.IsNullOrEmpty(name))
                throw new SmartKeyProfileBadNameException();

            // Empty and null names are both rejected with the domain exception, so every profile
            // built here has a non-empty name; the parameterless constructor for EF skips this
            // check.
            Name = name;
        }

        /// <summary>
        /// Gets the entity's name.
        /// </summary>
        public string Name { get; private set; }
	}
}
