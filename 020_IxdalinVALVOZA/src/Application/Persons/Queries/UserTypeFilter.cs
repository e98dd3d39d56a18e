namespace Ixdalin.VALVOZA.Application.Persons.Queries
{
    /// <summary>
    /// Filter used to identify a group of Persons by the User Type.
    /// </summary>
    public sealed record UserTypeFilter
    {
        /// <summary>
        /// Each flag is independent. InstallerOneTime below has an internal setter, so code outside
        /// this assembly cannot set it, even in an initializer.
        /// </summary>
        public bool UserStandard { get; init; }

        public bool UserTemporary { get; init; }

        public bool InstallerStandard { get; init; }

        public bool InstallerTemporary { get; init; }

        public bool UserOneTime { get; init; }

        /// <summary>
        /// Gets or sets a value indicating whether [installer one time].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [installer one time]; otherwise, <c>false</c>.
        /// </value>
        public bool InstallerOneTime { get; internal set; }
    }
}
