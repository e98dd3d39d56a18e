/*
 * Flattens a stored invite into a transport shape and builds the link a mobile app opens to redeem
 * it. The constructor copies the invite's own fields, pulls installer contact fields from the
 * linked installer when one exists, and then calls CreateInviteLink, which packs the invite ID,
 * origin, registration server address and thumbprint into a base64 JSON payload. The link's scheme
 * depends on whether the invite is for an installer or a cardholder.
 */
using System;
using Ixdalin.Access.MobileAccessBackend.Data.Models;
using Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;
using Newtonsoft.Json;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class InviteDto
    {
        /// <summary>
        /// Query parameter name that prefixes the base64 payload in the link.
        /// </summary>
        private const string UrlInviteParam = "payload=";

        public Guid InviteId { get; set; }
        
        public DateTimeOffset CreateDate { get; set; }

        public DateTimeOffset ValidTo { get; set; }

        public string CreatorUserId { get; set; }

        public InviteStatus InviteStatus { get; set; }

        public InviteType InviteType { get; set; }
        
        public string AceCardNumber { get; set; }

        public string AceCardCodeData { get; set; }

        public string AceCardCodeData2 { get; set; }

        public string AceCardCodeData3 { get; set; }

        public string AceCardCodeData4 { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CompanyName { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string Notes { get; set; }

        public string DeviceCertificateThumbprint { get; set; }

        public string DeviceCertificate { get; set; }

        public string NotificationToken { get; set; }

        public string Thumbprint { get; set; }

        public string DeviceCertificateSubject { get; set; }

        public Guid? InstallerId { get; set; }

        public string InviteLink { get; set; }

        public InviteDto(Invite invite, string regServerAddress)
        {
            // A null invite leaves every property at its default: InviteId is Guid.Empty, the
            // strings and InviteLink are null, and the link builder is not reached.
            if (invite == null)
            {
                return;
            }

            InviteId = invite.InviteId;
            CreateDate = invite.CreateDate;
            ValidTo = invite.ValidTo;
            CreatorUserId = invite.CreatorUserId;
            InviteStatus = invite.InviteStatus;
            InviteType = invite.InviteType;

            AceCardNumber = invite.AceCardNumber;
            AceCardCodeData = invite.AceCardCodeData;
            AceCardCodeData2 = invite.AceCardCodeData2;
            AceCardCodeData3 = invite.AceCardCodeData3;
            AceCardCodeData4 = invite.AceCardCodeData4;

            // For a cardholder invite without an installer, these null-conditional reads leave
            // InstallerId and all contact fields null instead of throwing.
            InstallerId = invite.Installer?.InstallerId;
            FirstName = invite.Installer?.FirstName;
            LastName = invite.Installer?.LastName;
            CompanyName = invite.Installer?.CompanyName;
            Email = invite.Installer?.Email;
            PhoneNumber = invite.Installer?.PhoneNumber;
            Notes = invite.Installer?.Notes;

            DeviceCertificateThumbprint = invite.DeviceCertificateThumbprint;
            DeviceCertificate = invite.DeviceCertificate;
            NotificationToken = invite.NotificationToken;
            Thumbprint = invite.Thumbprint;
            DeviceCertificateSubject = invite.DeviceCertificateSubject;

            InviteLink = CreateInviteLink(invite, regServerAddress);
        }

        /// <summary>
        /// Throws if regServerAddress is null or not an absolute URI, since the Uri constructor
        /// needs one; this makes the whole DTO constructor fail for that input.
        /// </summary>
        private static string CreateInviteLink(Invite invite, string regServerAddress)
        {
            var isInstaller = invite.InviteType == InviteType.Installer;
            // Newtonsoft keeps member names as written, so the JSON keys are InviteId, origin,
            // regServerAddress and Thumbprint; origin is "installer" only for InviteType.Installer
            // and "cardholder" for every other type.
            var jsonInviteParams = JsonConvert.SerializeObject(new
            {
                invite.InviteId,
                origin = isInstaller ? "installer" : "cardholder",
                regServerAddress,
                invite.Thumbprint,
            });

            var invite64 = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(jsonInviteParams));
            var protocol = isInstaller ? "boschmai" : "boschmac";
            // Only the host is reused in the link, so the scheme, port and path of
            // regServerAddress are dropped there, while the full address still travels inside the
            // payload.
            var regServerAddressUri = new Uri(regServerAddress);
            return $"{protocol}://{regServerAddressUri.Host}/?{UrlInviteParam}{invite64}";
        }
    }
}
