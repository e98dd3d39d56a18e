/*
 * Declares the asynchronous contract for mobile access: looking up, resending and creating cards
 * for a visit, reading per-visit status, reassigning cards, probing a registration server address,
 * managing installers and reading system info. Every method returns its outcome inside a
 * ResultModel, typed with the payload where one exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    public interface IMobileAccessService
    {
        Task<ResultModel<CardInfo>> GetMobileAccess(string aceCardID);

        /// <summary>
        /// The methods that produce an email (resend, create, edit and send installer) take a
        /// culture, localized parameters and a date-time template, all supplied by the caller with
        /// each request.
        /// </summary>
        Task<ResultModel<CardInfo>> ResendMobileAccess(string aceCardID, MobileAccessEmail mobileAccess, CultureInfo cultureInfo, LocalizedParameters parameters, string dateTimeTemplate);

        Task<ResultModel<string>> Create(Guid visitID, CardInfo card, string email, CultureInfo cultureInfo, LocalizedParameters parameters, string dateTimeTemplate);

        Task<ResultModel<List<MobileAccessStatus>>> GetMobileAccessStatus(Guid visitID);

        /// <summary>
        /// All three arguments default to null, so a call with none passes no visit, no visitor and
        /// no exclusion list.
        /// </summary>
        Task<ResultModel> ReAssignmentCardsAsync(Guid? visitID = null, Guid? visitorId = null, List<VisitCard> excludeTempCards = null);

        Task<ResultModel> CheckAvailability(string regServerAddress);

        Task<ResultModel<List<Installer>>> GetInstallersAsync();

        Task<ResultModel<Installer>> EditInstallerAsync(Installer model, CultureInfo cultureInfo, LocalizedParameters parametersб, string dateTimeTemplate);

        Task<ResultModel<string>> DeleteInstallerAsync(string installerID);

        Task<ResultModel<Installer>> SendInstallerAsync(string installerID, string email, CultureInfo cultureInfo, LocalizedParameters parameters, string dateTimeTemplate);

        Task<ResultModel<SystemInfo>> GetSystemInfoAsync();
    }
}
