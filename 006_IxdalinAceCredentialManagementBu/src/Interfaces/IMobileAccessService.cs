using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using System.Globalization;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Provides access to registration server 
    /// </summary>
    public interface IMobileAccessService
    {
        /// <summary>
        /// Getting mobile invitation by cardID
        /// </summary>
        Task<ResultModel<CardInfo>> GetMobileAccess(string aceCardID);

        /// <summary>
        /// Resend and reactive Mobile Access for cardholder person
        /// </summary>
        Task<ResultModel<CardInfo>> ResendMobileAccess(string aceCardID, MobileAccessEmail mobileAccess, CultureInfo cultureInfo, LocalizedParameters parameters, string dateTimeTemplate);

        /// <summary>
        /// Create a mobile access for specific user 
        /// </summary>
        Task<ResultModel<string>> Create(Guid personId, CardInfo card, string email, CultureInfo cultureInfo, LocalizedParameters parameters, string dateTimeTemplate);

        /// <summary>
        ///  Retrieving the status of mobile invitations for cardholder person
        /// </summary>
        Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(Guid personId);

        /// <summary>
        /// Renew mobile access for person
        /// </summary>
        Task<ResultModel> ReAssignmentCardsAsync(Guid? personId = null);

        /// <summary>
        /// Check if registrationserver available
        /// </summary>
        Task<ResultModel> CheckAvailability(string regServerAddress);

        /// <summary>
        /// Getting the list of installers
        /// </summary>
        Task<ResultModel<List<Installer>>> GetInstallersAsync();

        /// <summary>
        /// Save installer to registration server
        /// </summary>
        Task<ResultModel<Installer>> EditInstallerAsync(Installer model, CultureInfo cultureInfo, LocalizedParameters parameters, string dateTimeTemplate);

        /// <summary>
        /// Deletes the installer with the given ID.
        /// </summary>
        Task<ResultModel<string>> DeleteInstallerAsync(string installerID);

        /// <summary>
        /// Sends the installer invitation to the given address in the given culture.
        /// </summary>
        Task<ResultModel<Installer>> SendInstallerAsync(string installerID, string email, CultureInfo cultureInfo, LocalizedParameters parameters, string dateTimeTemplate);

        /// <summary>
        /// Gets information about the registration server system.
        /// </summary>
        Task<ResultModel<SystemInfo>> GetSystemInfoAsync();
    }
}
