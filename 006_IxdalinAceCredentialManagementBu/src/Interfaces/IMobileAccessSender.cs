using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common.Models;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Talks to the registration server for mobile access invitations and installers.
    /// </summary>
    public interface IMobileAccessSender
    {
        /// <summary>
        /// Create a mobile access for specific user 
        /// </summary>
        Task<ResultModel<string>> Create(CardInfo card, PersonAccessSenderShort person);

        /// <summary>
        /// Delete mobile access 
        /// </summary>
        Task<ResultModel> Delete(string mobileInvite);

        /// <summary>
        ///  Retrieving the status of mobile invitations 
        /// </summary>
        Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(List<MobileAccessStatus> mobileCards);

        /// <summary>
        /// Generating the invitation may lead the user to "not found computer" screen in the Ixdalin Mobile Access app, hence this API to be used to generate a link that directly open the Ixdalin Mobile Access app
        /// </summary>
        string RedirectLink(string inviteLink);

        /// <summary>
        /// Check if registrationserver available
        /// </summary>
        Task<bool> CheckAvailability(string regServerAddress);
        
        /// <summary>
        /// Getting the list of installers
        /// </summary>
        Task<ResultModel<List<Installer>>> GetInstallers();

        /// <summary>
        /// Deletes the installer with the given ID from the registration server.
        /// </summary>
        Task<ResultModel<string>> DeleteInstaller(string installerID);

        /// <summary>
        /// Save installer to registration server
        /// </summary>
        Task<ResultModel<Installer>> EditInstaller(Installer model);

        /// <summary>
        /// Get installer by ID
        /// </summary>
        Task<ResultModel<Installer>> GetInstaller(string installerID);

        /// <summary>
        /// Gets information about the registration server system.
        /// </summary>
        Task<ResultModel<SystemInfo>> GetSystemInfoAsync();
    }
}
