namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Interface for AccessEngine
    /// </summary>
    public interface IAccessEngine
    {
        /// <summary>
        /// Gets the underlying access engine object
        /// </summary>
        object Get();

        /// <summary>
        /// Tells you, if the user is logged in.
        /// </summary>
        bool IsLogged();

        /// <summary>
        /// Performs logout
        /// </summary>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Logout();

        /// <summary>
        /// Performs login operation by user name and password
        /// </summary>
        /// <param name="username">User name</param>
        /// <param name="password">Password</param>
        /// <param name="computer">Computer</param>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Login(string username, string password, string computer);

        /// <summary>
        /// Performs login operation by token
        /// </summary>
        /// <param name="accessToken">Access token</param>
        /// <param name="computer">Computer</param>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS TokenLogin(string accessToken, string computer);

        /// <summary>
        /// Gets maximum license value by name
        /// </summary>
        /// <param name="keyName">License name</param>
        /// <returns>Maximum license value</returns>
        int GetMaxLicenseValue(string keyName);

        /// <summary>
        /// Gets current license value by name
        /// </summary>
        /// <param name="keyName">License key</param>
        /// <returns>Current license value</returns>
        int GetCurrentLicenseValue(string keyName);

        /// <summary>
        /// Validates license by name
        /// </summary>
        /// <param name="keyName">License name</param>
        /// <returns>Returns true if the license is active, false otherwise.</returns>
        bool IsLicenseActive(string keyName);
    }
}
