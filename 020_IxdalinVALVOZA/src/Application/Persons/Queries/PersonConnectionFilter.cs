namespace Ixdalin.VALVOZA.Application.Persons.Queries
{
    /// <summary>
    /// Filter used to identify a group of Persons by the user connection
    /// </summary>
    public sealed record PersonConnectionFilter
    {
        /// <summary>
        /// Independent flags; nothing here stops both, either or neither being set.
        /// </summary>
        public bool Valvoza { get; init; }

        public bool ValvozaAndAms { get; init; }
    }
}
