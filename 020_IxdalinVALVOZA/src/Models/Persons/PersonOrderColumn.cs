namespace Ixdalin.VALVOZA.Models.Persons
{
    /// <summary>
    /// Represents enumeration of columns by which the list of Person can be ordered. None - sort by name
    /// </summary>
    public enum PersonOrderColumn
    {
        /// <summary>
        /// None is the default value; per the summary it sorts persons by name, as Name does.
        /// </summary>
        None,
        Name,
        FirstName,
        LastName,
        UserId,
        ActiveOn
    }
}
