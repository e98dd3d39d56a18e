/*
 * Mobile access contract: Create issues access for a card and a visitor and returns a string,
 * Delete takes a mobile invite string, and the other members check status and availability, manage
 * installers by id and read system info.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    public interface IMobileAccessSender
    {
        Task<ResultModel<string>> Create(CardInfo card, Visitor visitor);

        Task<ResultModel> Delete(string mobileInvite);

        /// <summary>
        /// Takes the cards to check and returns a list of the same MobileAccessStatus type.
        /// </summary>
        Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(List<MobileAccessStatus> mobileCards);

        string RedirectLink(string inviteLink);

        Task<bool> CheckAvailability(string regServerAddress);

        Task<ResultModel<List<Installer>>> GetInstallers();

        Task<ResultModel<string>> DeleteInstaller(string installerID);

        Task<ResultModel<Installer>> EditInstaller(Installer model);

        Task<ResultModel<Installer>> GetInstaller(string installerID);

        Task<ResultModel<SystemInfo>> GetSystemInfoAsync();
    }
}
