/*
 * Manages mobile access invites kept in the database: it creates cardholder and installer invites,
 * edits, reads, searches and deletes them, and accepts them from a device by signing the device's
 * certificate request. Both create methods build an Invite and pass it to CreateInvite, which sets
 * the id, the dates and the current CA thumbprint before saving. Accepting moves an invite from
 * New to Accepted and stores the signed device certificate. CheckValidityAsync later matches that
 * certificate's thumbprint, and the deletion and thumbprint-change pushes use the stored
 * notification token. The CA and root certificates are loaded once in the constructor and shared
 * by every call.
 */
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Ixdalin.Access.MobileAccessBackend.Common.Models;
using Ixdalin.Access.MobileAccessBackend.Configuration.Interfaces;
using Ixdalin.Access.MobileAccessBackend.Data;
using Ixdalin.Access.MobileAccessBackend.Data.Models;
using Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Security.Cryptography.X509Certificates;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services;

public class InviteService : BaseService<InviteService>, IInviteService
{
    #region Fields

    private readonly BackendContext _dbContext;
    private readonly ICryptoService _cryptoService;
    private readonly ISettingsService _settingsService;
    private readonly List<X509Certificate2> _certificateCa;
    private readonly X509Certificate2 _certificateRoot;
    private readonly IPushNotificationService _pushNotificationService;
    private readonly SettingsConfig _settingsConfig;
    private readonly ICardNumberTransformation _cardNumberTransformation;
    /// <summary>
    /// Thumbprint of the first loaded CA certificate. It is null when certificate loading failed or
    /// returned no certificates, and CreateInvite stamps this value on each new invite.
    /// </summary>
    public string Thumbprint => _certificateCa?.FirstOrDefault()?.Thumbprint;

    #endregion

    #region CTOR

    public InviteService(ILogger<InviteService> logger, BackendContext dbContext,
        ICryptoService cryptoService, ISettingsService settingsService,
        IConfiguration configuration, IWebHostEnvironment environment, IPushNotificationService pushNotificationService , ICardNumberTransformation cardNumberTransformation, ICertificateHelper certificateHelper, IOptions<SettingsConfig> settingsConfig) : base(logger)
    {
        _dbContext = dbContext;
        _cryptoService = cryptoService;
        _settingsService = settingsService;
        _pushNotificationService = pushNotificationService;
        _settingsConfig = settingsConfig.Value;
        _cardNumberTransformation = cardNumberTransformation;
        // A loading failure is logged and not rethrown, so the service is still constructed, and
        // both certificate fields stay null.
        try
        {
            _certificateCa = certificateHelper.LoadCertificates(configuration, environment);
            _certificateRoot = certificateHelper.LoadRootCertificate(configuration, environment);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Error while loading certificates");
        }
    }

    #endregion

    #region IInviteService

    /// <summary>
    /// Only the card number is required. The four code-data values may be null or empty and are
    /// stored exactly as given.
    /// </summary>
    public async Task<ResultModel<InviteDto>> CreateCardholderInviteAsync(string regServerAddress, string aceCardNumber, string aceCardCodeData, string aceCardCodeData2, string aceCardCodeData3, string aceCardCodeData4, string creatorUserId)
    {
        Logger.LogInformation($"called {nameof(CreateCardholderInviteAsync)}");
        if (string.IsNullOrEmpty(aceCardNumber))
            return ResultModel<InviteDto>.FailureModelResult("ACE card number can not be empty");

        var invite = new Invite
        {
            InviteType = InviteType.Cardholder,
            AceCardNumber = aceCardNumber,
            AceCardCodeData = aceCardCodeData,
            AceCardCodeData2 = aceCardCodeData2,
            AceCardCodeData3 = aceCardCodeData3,
            AceCardCodeData4 = aceCardCodeData4,
            CreatorUserId = creatorUserId
        };

        return await CreateInvite(regServerAddress, invite);
    }

    /// <summary>
    /// No argument is validated here. The installer gets its own new Guid, and CreateInvite later
    /// links it to the invite.
    /// </summary>
    public async Task<ResultModel<InviteDto>> CreateInstallerInviteAsync(string regServerAddress, string firstName, string lastName, string companyName, string email, string phoneNumber, string notes, string creatorUserId)
    {
        Logger.LogInformation($"called {nameof(CreateInstallerInviteAsync)}");
        var invite = new Invite
        {
            CreatorUserId = creatorUserId,
            InviteType = InviteType.Installer,
            Installer = new Installer
            {
                InstallerId = Guid.NewGuid(),
                FirstName = firstName,
                LastName = lastName,
                CompanyName = companyName,
                Email = email,
                PhoneNumber = phoneNumber,
                Notes = notes
            }
        };

        return await CreateInvite(regServerAddress, invite);
    }

    private async Task<ResultModel<InviteDto>> CreateInvite(string regServerAddress, Invite invite)
    {
        // One timestamp is used for both dates, so ValidTo is exactly InviteValidInDays after
        // CreateDate. For example, with 7 days, an invite created at noon on day 1 expires at noon
        // on day 8, and AcceptInviteAsync compares against that.
        var now = DateTimeOffset.Now;
        invite.InviteId = Guid.NewGuid();
        // The stamped thumbprint is what UpdateAllWithCurrentThumbprintAsync compares against to
        // find invites issued under another CA certificate.
        invite.Thumbprint = Thumbprint;
        invite.CreateDate = now;
        invite.ValidTo = now.AddDays(_settingsConfig.InviteValidInDays);

        // Cardholder invites have no Installer, so only installer invites get the back-reference
        // to the new invite id before the single save.
        if (invite.Installer != null)
            invite.Installer.InviteId = invite.InviteId;

        await _dbContext.Invites.AddAsync(invite);
        await _dbContext.SaveChangesAsync();

        Logger.LogInformation("[CREATED] Invite has been created successfully. inviteId = '{InviteInviteId}'", invite.InviteId);
        return ResultModel<InviteDto>.SuccessModelResult(new InviteDto(invite, regServerAddress));
    }

    public async Task<ResultModel<InviteDto>> EditInstallerInvite(string regServerAddress, Guid inviteId, string firstName, string lastName, string companyName, string email, string phoneNumber, string notes)
    {
        Logger.LogInformation($"called {nameof(EditInstallerInvite)}");
        // Installer is loaded eagerly because its fields are overwritten below, and InviteDto is
        // built from the loaded entity.
        var invite = await _dbContext.Invites.Include(s => s.Installer).FirstOrDefaultAsync(f => f.InviteId == inviteId);
        if (invite == null)
        {
            var notFound = ResultModel<InviteDto>.FailureModelResult("Invite not found");
            // IsNotFound lets callers tell a missing invite apart from other failures, which share
            // the same failure result type.
            notFound.IsNotFound = true;
            return notFound;
        }
        if (invite.InviteType != InviteType.Installer)
            return ResultModel<InviteDto>.FailureModelResult("Invalid invite type");
        // The invite is tracked by the context, so setting these properties is enough for
        // SaveChangesAsync to write them.
        invite.Installer.FirstName = firstName;
        invite.Installer.LastName = lastName;
        invite.Installer.CompanyName = companyName;
        invite.Installer.Email = email;
        invite.Installer.PhoneNumber = phoneNumber;
        invite.Installer.Notes = notes;
        await _dbContext.SaveChangesAsync();
        Logger.LogInformation("[EDITED] Invite has been edited successfully. inviteId = '{InviteInviteId}'", invite.InviteId);
        return ResultModel<InviteDto>.SuccessModelResult(new InviteDto(invite, regServerAddress));
    }

    public async Task<ResultModel<InviteDto>> GetInviteAsync(string regServerAddress, Guid inviteId)
    {
        Logger.LogInformation($"called {nameof(GetInviteAsync)}");
        var invite = await _dbContext.Invites.Include(s => s.Installer).FirstOrDefaultAsync(f => f.InviteId == inviteId);
        if (invite != null)
            return ResultModel<InviteDto>.SuccessModelResult(new InviteDto(invite, regServerAddress));
        var notFound = ResultModel<InviteDto>.FailureModelResult("Invite not found");
        notFound.IsNotFound = true;
        return notFound;
    }

    public async Task<ResultModel<List<InviteDto>>> SearchInvitesAsync(string regServerAddress, SearchInviteModel model)
    {
        Logger.LogInformation($"called {nameof(SearchInvitesAsync)}");
        var query = _dbContext.Invites
            .Include(s => s.Installer)
            .AsQueryable();

        // The text matches if it appears in any one card field or installer field. Each later
        // filter adds a further Where, so all the given criteria must hold together.
        if (!string.IsNullOrEmpty(model.Text))
        {
            var text = model.Text;
            query = query.Where(w => w.AceCardNumber.Contains(text)
                                     || w.AceCardCodeData.Contains(text)
                                     || w.AceCardCodeData2.Contains(text)
                                     || w.AceCardCodeData3.Contains(text)
                                     || w.AceCardCodeData4.Contains(text)
                                     || w.Installer.FirstName.Contains(text)
                                     || w.Installer.LastName.Contains(text)
                                     || w.Installer.Email.Contains(text)
                                     || w.Installer.PhoneNumber.Contains(text)
                                     || w.Installer.CompanyName.Contains(text));
        }

        // When no status is given, the query is passed on unchanged.
        query = !model.InviteStatus.HasValue
            ? query.AsQueryable()
            : query.Where(w => w.InviteStatus == model.InviteStatus).AsQueryable();

        if (model.InviteType.HasValue)
        {
            query = query.Where(w => w.InviteType == model.InviteType).AsQueryable();
        }

        // Both bounds apply to the expiry date. With ValidFrom on day 1 and ValidTo on day 10,
        // only invites expiring within that span are returned.
        if (model.ValidFrom != null)
        {
            query = query.Where(w => w.ValidTo >= model.ValidFrom);
        }

        if (model.ValidTo != null)
        {
            query = query.Where(w => w.ValidTo <= model.ValidTo);
        }

        // A non-null but empty id list matches no invite, so the result is then empty.
        if (model.InviteIds != null)
        {
            query = query.Where(w => model.InviteIds.Contains(w.InviteId));
        }

        // Each matching invite is turned into an InviteDto with the registration server address.
        return ResultModel<List<InviteDto>>.SuccessModelResult(await query.Select(i => new InviteDto(i, regServerAddress)).ToListAsync());
    }

    public async Task<ResultModel> DeleteInviteAsync(Guid inviteId, CancellationToken cancellationToken)
    {
        Logger.LogInformation($"called {nameof(DeleteInviteAsync)}");
        // Installer is not included here because only the invite's own token, thumbprint and id
        // are read after the removal.
        var invite = await _dbContext.Invites.FirstOrDefaultAsync(f => f.InviteId == inviteId, cancellationToken);
        if (invite == null)
        {
            var notFound = ResultModel.FailureResult("Invite not found");
            notFound.IsNotFound = true;
            return notFound;
        }

        // The removal is saved before the push is sent, so the invite is gone even if notifying
        // the device fails.
        _dbContext.Remove(invite);
        await _dbContext.SaveChangesAsync(cancellationToken);

        Logger.LogInformation("[DELETED] Invite has been deleted successfully. inviteId = '{InviteId}'", inviteId);
        await SendCredentialDeletedPushNotificationAsync(invite, cancellationToken);
        return ResultModel.SuccessResult();
    }


    private async Task SendCredentialDeletedPushNotificationAsync(Invite invite, CancellationToken cancellationToken)
    {
        // Invites with no stored token get no push, which includes any invite that was never
        // accepted, because the token is only stored on acceptance.
        if (string.IsNullOrEmpty(invite.NotificationToken))
            return;
        var settings = await _settingsService.GetOrCreateAsync(cancellationToken);
        await _pushNotificationService.SendCredentialDeletedNotificationAsync(invite.DeviceCertificateThumbprint, settings.CompanyID, invite.NotificationToken, cancellationToken);
    }

    #endregion

    #region Callback
    /// <summary>
    /// Problems with the invite itself are returned as a success result carrying an ErrorCode for
    /// the device. Only a missing request, a missing CSR or a signing error produce a failure
    /// result.
    /// </summary>
    public async Task<ResultModel<AcceptCredentialResponse>> AcceptInviteAsync(InviteAcceptRequest model, CancellationToken cancellationToken)
    {
        Logger.LogInformation($"called {nameof(AcceptInviteAsync)}");

        // A null model and a missing CSR get the same message.
        if (model == null)
            return ResultModel<AcceptCredentialResponse>.FailureModelResult("Invalid invite accept");

        if (string.IsNullOrEmpty(model.CSR))
            return ResultModel<AcceptCredentialResponse>.FailureModelResult("Invalid invite accept");

        var acceptCredential = new AcceptCredentialResponse
        {
            CompanyName = _settingsConfig.CompanyName,
        };

        var settings = await _settingsService.GetOrCreateAsync(cancellationToken);
        var invite = await _dbContext.Invites.FirstOrDefaultAsync(f => f.InviteId == model.InviteID, cancellationToken);
        if (invite == null)
        {
            acceptCredential.ErrorCode = "WrongInviteNotFound";
            return ResultModel<AcceptCredentialResponse>.SuccessModelResult(acceptCredential);
        }

        // Only an invite in the New state can be accepted, so each invite is signed for at
        // most one device. A second accept attempt gets "WrongInviteUsed".
        if (invite.InviteStatus != InviteStatus.New)
        {
            acceptCredential.ErrorCode = "WrongInviteUsed";
            return ResultModel<AcceptCredentialResponse>.SuccessModelResult(acceptCredential);
        }

        // The check uses the ValidTo set at creation, so an invite accepted one second after its
        // expiry is rejected.
        if (invite.ValidTo < DateTimeOffset.Now)
        {
            acceptCredential.ErrorCode = "WrongInviteNotValid";
            return ResultModel<AcceptCredentialResponse>.SuccessModelResult(acceptCredential);
        }

        var certificateForSign = invite.AceCardCodeData;
        // Installer certificates carry the fixed subject "Installer" and also return the root
        // certificate. Cardholder subjects come from the stored code data after transformation
        // into card data.
        if (invite.InviteType == InviteType.Installer)
        {
            certificateForSign = "Installer";
            acceptCredential.CertificateRoot = _cryptoService.ConvertToString(_certificateRoot);
        }
        else
        {
            certificateForSign = _cardNumberTransformation.ConvertFromCodeToCardData(certificateForSign);
        }

        var certificateCA = _certificateCa.FirstOrDefault();
        try
        {
            // The CompanyID is split on dashes and each part is parsed as a decimal byte. For
            // example, "12-7-255" gives {12, 7, 255}. A part that is not numeric or is above 255
            // throws inside this try and ends in the failure result below.
            var certificateCardholder = _cryptoService.SignCSR(model.CSR, certificateForSign, certificateCA, settings.CompanyID.Split('-').Select(byte.Parse).ToArray());
            invite.DeviceCertificateThumbprint = certificateCardholder.Thumbprint;
            invite.DeviceCertificate = _cryptoService.ConvertToString(certificateCardholder);
        }
        catch (Exception e)
        {
            Logger.LogError(e, "Error while creating certificate for invite {InviteId}", invite.InviteId);
            return ResultModel<AcceptCredentialResponse>.FailureModelResult("Error while accepting invite");
        }

        // The status, subject and notification token are set only after signing succeeds. A failed
        // signing therefore leaves the invite in New so it can be accepted again.
        invite.DeviceCertificateSubject = certificateForSign;
        invite.InviteStatus = InviteStatus.Accepted;
        invite.NotificationToken = model.NotificationToken;
        _dbContext.Invites.Attach(invite);

        try
        {
            // A concurrency exception on save is treated as a parallel accept that won the race.
            // The caller gets the same WrongInviteUsed code as an already-accepted invite.
            await _dbContext.SaveChangesAsync(cancellationToken);
        }
        catch (DbUpdateConcurrencyException)
        {
            Logger.LogWarning("Invite was updated concurrently, potentially on another thread");
            
            acceptCredential.ErrorCode = "WrongInviteUsed";
            return ResultModel<AcceptCredentialResponse>.SuccessModelResult(acceptCredential);
        }
        
        // These fields are filled only after the save succeeds, so the device receives its
        // certificate only once acceptance is stored.
        acceptCredential.CertificateCA = _cryptoService.ConvertToString(certificateCA);
        acceptCredential.CompanyID = settings.CompanyID;
        acceptCredential.DeviceCertificate = invite.DeviceCertificate;

        return ResultModel<AcceptCredentialResponse>.SuccessModelResult(acceptCredential);
    }

    /// <summary>
    /// Returns the subset of the given thumbprints that belong to accepted invites. For example,
    /// input [A, B] with only A accepted gives [A]. Unknown thumbprints and those of deleted
    /// invites are left out.
    /// </summary>
    public async Task<ResultModel<List<string>>> CheckValidityAsync(string[] deviceThumbprints)
    {
        if (deviceThumbprints == null)
            return ResultModel<List<string>>.FailureModelResult("Public keys must not be null");

        var result = await _dbContext.Invites.Where(a => a.InviteStatus == InviteStatus.Accepted && deviceThumbprints.Contains(a.DeviceCertificateThumbprint)).ToListAsync(default);
        return ResultModel<List<string>>.SuccessModelResult(result.Select(a => a.DeviceCertificateThumbprint).ToList());
    }

    public async Task<ResultModel<List<Invite>>> UpdateAllWithCurrentThumbprintAsync()
    {
        Logger.LogInformation($"called {nameof(SendThumbprintChangedPushNotification)}");

        // The query selects every invite whose stamped thumbprint differs from the current one,
        // and the != comparison against null decides how null stamps behave.
        var invites = await _dbContext.Invites.Include(f => f.Installer).Where(i => i.Thumbprint != Thumbprint).ToListAsync(default);
        if (!invites.Any())
            return ResultModel<List<Invite>>.SuccessModelResult(invites);

        // Invites are handled one after another, and each one is saved on its own. If one fails
        // partway, the earlier ones keep their updated thumbprint.
        foreach (var invite in invites)
        {
            await SendThumbprintChangedPushNotification(invite);
        }

        // The returned list holds every selected invite, including ones whose push failed and
        // which were therefore left unchanged.
        return ResultModel<List<Invite>>.SuccessModelResult(invites);
    }

    private async Task SendThumbprintChangedPushNotification(Invite invite)
    {
        // An invite without a token is updated silently. An invite with a token is updated only
        // after the push reports success.
        if (!string.IsNullOrEmpty(invite.NotificationToken))
        {
            Logger.LogInformation("Updating thumbprint for Invite Id {InviteId}", invite.InviteId);

            // On a failed push the old thumbprint is kept, so the next run of
            // UpdateAllWithCurrentThumbprintAsync selects this invite again.
            if (!await _pushNotificationService.SendThumbprintChangedNotificationAsync(invite.Thumbprint, Thumbprint, invite.NotificationToken, CancellationToken.None))
                return;
        }

        invite.Thumbprint = Thumbprint;
        await _dbContext.SaveChangesAsync();

        Logger.LogInformation("[EDITED] Invite has been Update Thumbprint. inviteId = '{InviteInviteId}'", invite.InviteId);
    }

    #endregion
}
