#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{

	/// <summary>
	/// Values are explicit and not contiguous (1, 2, 4, 99); stored or exchanged numbers depend on
	/// them, so never renumber.
	/// </summary>
	public enum DocumentTypeEnum
    {
        /// <summary>
        /// Passport.
        /// </summary>
        Passport = 1,

        /// <summary>
        /// Driver's license.
        /// </summary>
        DriverLicenceNumber = 2,

		/// <summary>
		/// Identity card.
		/// </summary>
		IdentityCard = 4,

		/// <summary>
		/// Other.
		/// </summary>
		Other = 99
	}
}

#pragma warning restore 1591
