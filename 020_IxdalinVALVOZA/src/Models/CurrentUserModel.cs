using System.Collections.Generic;

namespace Ixdalin.VALVOZA.Models
{
    /// <summary>
    /// Represents the <see cref="CurrentUserModel" />
    /// </summary>
    /// <remarks>
    /// Initializes a new instance of the <see cref="CurrentUserModel"/> class.
    /// </remarks>
    public sealed record CurrentUserModel
    {
        /// <summary>
        /// Gets the last name
        /// </summary>
        public string LastName { get; init; }

        /// <summary>
        /// Gets the first name
        /// </summary>
        public string FirstName { get; init; }

        /// <summary>
        /// Gets the user role
        /// </summary>
        public string UserRole { get; init; }

        /// <summary>
        /// Gets the languages
        /// </summary>
        public Dictionary<string, string> Languages { get; init; } = new();
    }
}
