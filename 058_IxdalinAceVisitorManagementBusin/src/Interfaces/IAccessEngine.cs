/*
 * Session and license contract: Login takes a user name, password and computer, TokenLogin takes
 * an access token and computer, IsLogged gives the state, and the license maximum, current and
 * active checks take a key name.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces {
    
    public interface IAccessEngine {
        
        object Get();
        
        bool IsLogged();
        
        API_RETURN_CODES_CS Logout();
        
        API_RETURN_CODES_CS Login(string username, string password, string computer);
        
        API_RETURN_CODES_CS TokenLogin(string accessToken, string computer);

        int GetMaxLicenseValue(string keyName);

        int GetCurrentLicenseValue(string keyName);
        
        bool IsLicenseActive(string keyName);
    }
}

#pragma warning restore 1591
