namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Represents the class CompaniesClass.
    /// </summary>
    public interface IAceCompanies
    {
        /// <summary>
        /// Gets an object with the given Id.
        /// </summary>
        /// <param name="objectId">Object Id</param>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Get(string objectId);

        /// <summary>
        /// Adds an object.
        /// </summary>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Add();

        /// <summary>
        /// Updates an object.
        /// </summary>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Update();

        /// <summary>
        /// Gets or Sets NAME
        /// </summary>
        string NAME { get; set; }

        /// <summary>
        /// Gets or Sets COMPANYNO
        /// </summary>
        string COMPANYNO { get; set; }

        /// <summary>
        /// Gets the id of this company.
        /// </summary>
        /// <returns>Company ID</returns>
        public string GetCompanyId();
    }
}
