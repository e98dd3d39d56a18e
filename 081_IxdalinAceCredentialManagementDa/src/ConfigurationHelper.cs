using System;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.Ace.CredentialManagement.Data
{
    /// <summary>
    /// Default configuration rows seeded through HasData (the same rows the model snapshot holds),
    /// the configured UI languages and the keys of the SMTP client options.
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Culture names that have a seeded language row in the "general" group.
        /// </summary>
        public static string[] Languages = new string[] { "ar-EG", "de-DE", "en-US", "es-AR", "fr-FR", "hu-HU", "ja-JP", "nl-NL", "pl-PL", "pt-BR", "ru-RU", "ro-RO", "tr-TR", "zh-CN", "zh-TW", "uk-UA" };

        /// <summary>
        /// Keys of the SMTP client options, seeded in the "general" group.
        /// </summary>
        public static string[] SmtpClientOptions = new string[] { "SmtpServer", "SmtpPort", "SmtpSecureConnectionType", "SmtpUsername", "SmtpSender", "SmtpPassword" };

        /// <summary>
        /// Registers every default row on the model; call it once per ModelBuilder.
        /// </summary>
        public static void FillDefaultValue(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ConfigurationSystem>().HasData(new[]
            {
                new ConfigurationSystem { Group = "operator", Key = "CanAssignmentCard", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingEnabled", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingCalloutText", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingBlacklistedBy", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingCanRemove", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingReasonEnabled", Value = "1", AdditionalValue = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingReasonDialogEnabled", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingReasonDialogHintText", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingReasonDialogLableText", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingReasonDialogModaleText", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingReasonDialogTextField", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingSuccessDialogEnabled", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingSuccessDialogModaleText", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingWarningDialogEnabled", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "BlacklistingWarningDialogModaleText", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PinLocksManage", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonDeleteSuccessDialogEnabled", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonDeleteSuccessDialogModaleText", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonDeleteWarningDialogEnabled", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonDeleteWarningDialogModaleText", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "IxdalinSupergraphic", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "IxdalinLogo", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "RetentionPeriodDays", Value = "365" },
                new ConfigurationSystem { Group = "general", Key = "DefaultDocumentExpPeriodDays", Value = "365" },
                new ConfigurationSystem { Group = "general", Key = "DefaultDocumentWarningPeriodDays", Value = "30" },
                new ConfigurationSystem { Group = "general", Key = "BuildingCapacity", Value = "100" },
                new ConfigurationSystem { Group = "general", Key = "DocumentUploadMode", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "ar-EG", Value = "{\"value\": \"1\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}" },
                new ConfigurationSystem { Group = "general", Key = "de-DE", Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "en-US", Value = "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}" },
                new ConfigurationSystem { Group = "general", Key = "es-AR", Value = "{\"value\": \"1\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "fr-FR", Value = "{\"value\": \"1\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "hu-HU", Value = "{\"value\": \"1\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "ja-JP", Value = "{\"value\": \"1\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "nl-NL", Value = "{\"value\": \"1\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "pl-PL", Value = "{\"value\": \"1\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "pt-BR", Value = "{\"value\": \"1\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "ru-RU", Value = "{\"value\": \"1\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "ro-RO", Value = "{\"value\": \"1\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "tr-TR", Value = "{\"value\": \"1\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "zh-CN", Value = "{\"value\": \"1\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "zh-TW", Value = "{\"value\": \"1\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "uk-UA", Value = "{\"value\": \"1\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                new ConfigurationSystem { Group = "general", Key = "SmtpServer", Value = "1", AdditionalValue = "" },
                new ConfigurationSystem { Group = "general", Key = "SmtpPort", Value = "1", AdditionalValue = "465" },
                new ConfigurationSystem { Group = "general", Key = "SmtpSecureConnectionType", Value = "2" },
                new ConfigurationSystem { Group = "general", Key = "SmtpUsername", Value = "" },
                new ConfigurationSystem { Group = "general", Key = "SmtpSender", Value = "" },
                new ConfigurationSystem { Group = "general", Key = "SmtpPassword", Value = "" },
                new ConfigurationSystem { Group = "general", Key = "EmailTemplateOptions", Value = "" },
                new ConfigurationSystem { Group = "general", Key = "EmailTemplateSubject", Value = "1", AdditionalValue = "" },
                new ConfigurationSystem { Group = "general", Key = "EmailTemplateCarbonCopy", Value = "" },
                new ConfigurationSystem { Group = "general", Key = "EmailTemplateBindCarbonCopy", Value = "" },
                new ConfigurationSystem { Group = "general", Key = "Ixdalin_BackendUrl", Value = "1", AdditionalValue = "" },
                new ConfigurationSystem { Group = "general", Key = "Ixdalin_FrontChannelUrl", Value = "1", AdditionalValue = "" },
                new ConfigurationSystem { Group = "general", Key = "Ixdalin_BackendConnectionEnabled", Value = "0" },
                new ConfigurationSystem { Group = "operator", Key = "PersonEmail", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonDepartment", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonPosition", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCompany", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonPersNo", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonUploadPhoto", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonDateOfBirth", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonGender", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonTitle", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonLicensePlateNumber", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonPhoneNumber", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCountry", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCity", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonStreetAndNumber", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonZipCode", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonPatronymic", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonFirstName", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonLastName", Value = "1", AdditionalValue = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonClass", Value = "1", AdditionalValue = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonNotes", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonGeneralInformationArea", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonGeneralInformationAreaHeader", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCompanyDetailsArea", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCompanyDetailsAreaHeader", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonPhoto", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCapturePhoto", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonPin", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCardsArea", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonCardsAreaHeader", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonAuthArea", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonAuthAreaHeader", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonAuthFrom", Value = "1" },
                new ConfigurationSystem { Group = "operator", Key = "PersonAuthUntil", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "MA_Ixdalin_Installer_companyName", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "MA_Ixdalin_Installer_firstName", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "MA_Ixdalin_Installer_lastName", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "MA_Ixdalin_Installer_email", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "MA_Ixdalin_Installer_phoneNumber", Value = "1" },
                new ConfigurationSystem { Group = "general", Key = "MA_Ixdalin_Installer_notes", Value = "1" },
            });

            modelBuilder.Entity<EmailTemplate>().HasData(new[]
            {
                new EmailTemplate { EmailTemplateID = new Guid("dc1bbf4e-57c6-4913-9df1-344579a37a2a"), EmailTemplateTypeID = 0, Subject = "Invite cardholder" },
                new EmailTemplate { EmailTemplateID = new Guid("f55a0f2d-30cf-4946-8ddd-2894519979bd"), EmailTemplateTypeID = 1, Subject = "Invite installer" },
            });
        }
    }
}
