using System;

namespace Ixdalin.VALVOZA.Models
{
    /// <summary>
    /// Represents the <see cref="DatabaseOptions" />
    /// </summary>
    /// <remarks>
    /// Initializes a new instance of the <see cref="DatabaseOptions"/> class.
    /// </remarks>
    public sealed record DatabaseOptions
    {
        /// <summary>
        /// Gets the connection String
        /// Defaults to <see cref="string.Empty"/>
        /// </summary>
        public string ConnectionString { get; init; } = String.Empty;

        /// <summary>
        /// Gets the database provider: SqlServer (the default) or Sqlite.
        /// </summary>
        public string Provider { get; init; } = "SqlServer";
    }
}
