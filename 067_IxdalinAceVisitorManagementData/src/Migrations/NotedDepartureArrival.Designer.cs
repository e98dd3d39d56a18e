using System;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    [DbContext(typeof(VMContext))]
    [Migration("20220609113407_NotedDepartureArrival")]
    partial class NotedDepartureArrival
    {
        /// <summary>
        /// Describes the full model as of this migration, including seed data. EF compares it with
        /// the next model to work out schema and data changes. Editing entries here without a
        /// matching migration makes later diffs wrong.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Identity columns are the default for generated integer keys. The keys shown here are
            // Guids or composite strings.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card rows are referenced by VisitCard.CardID with cascade delete. Removing a card
            // removes its visit-card links.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Flat key/value settings store, keyed by (Group, Key). Each Key is repeated per group
            // (general, receptionist, host, visitor) with its own Value.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // The key columns are capped at 120 characters because SQL Server cannot use
                    // nvarchar(max) in a primary key. Group and Key values longer than 120 are
                    // rejected.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Nullable and left unset on most seed rows. Only some entries, such as last
                    // name, access profile and the SMTP and backend fields, seed it with "1".
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Values are stored as strings. Flags use "0"/"1", counts use decimal text
                    // such as "365", and the locale rows hold JSON. Readers have to parse them
                    // according to the key.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key means a Key may repeat across groups but only once within
                    // a group. Seeding a duplicate pair makes model building fail.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows are matched by key on each migration. Changing a Value here
                    // produces an UpdateData, and removing an entry produces a DeleteData in the
                    // next scaffolded migration.
                    b.HasData(new object[]
                    {
                        new
                        {
                            // Each anonymous object must set every key column. Omitted non-key
                            // properties, such as AdditionalValue, seed as NULL.
                            Group = "general",
                            Key = "ReceptionistFirstSave",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "CanAssignmentCard",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "CanAssignmentCard",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingCalloutText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingExemptCalloutText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingBlacklistedBy",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingCanRemove",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingCanExempt",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonEnabled",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogHintText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogLableText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogTextField",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingSuccessDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingSuccessDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingWarningDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingWarningDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteSuccessDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteSuccessDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteWarningDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteWarningDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "IxdalinSupergraphic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "IxdalinLogo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "RetentionPeriodDays",
                            Value = "365"
                        },
                        new
                        {
                            Group = "general",
                            Key = "DefaultDocumentExpPeriodDays",
                            Value = "365"
                        },
                        new
                        {
                            Group = "general",
                            Key = "DefaultDocumentWarningPeriodDays",
                            Value = "30"
                        },
                        new
                        {
                            Group = "general",
                            Key = "BuildingCapacity",
                            Value = "100"
                        },
                        new
                        {
                            Group = "general",
                            Key = "DocumentUploadMode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "ar-EG",
                            Value = "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "de-DE",
                            Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "en-US",
                            Value = "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "es-AR",
                            Value = "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "fr-FR",
                            Value = "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "hu-HU",
                            Value = "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "ja-JP",
                            Value = "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "nl-NL",
                            Value = "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "pl-PL",
                            Value = "{\"value\": \"0\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "pt-BR",
                            Value = "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "ro-RO",
                            Value = "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "ru-RU",
                            Value = "{\"value\": \"0\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "tr-TR",
                            Value = "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "zh-CN",
                            Value = "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "zh-TW",
                            Value = "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpServer",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpPort",
                            AdditionalValue = "1",
                            Value = "465"
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpSecureConnectionType",
                            Value = "2"
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpUsername",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpPassword",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateOptions",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateSubject",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateCarbonCopy",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateBindCarbonCopy",
                            Value = ""
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataUploadPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCapturePhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataIdentityDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataIdentityDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataScanDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocumentNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataNationality",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDateOfIssue",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDateOfExpiry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataGeneralInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataGeneralInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataGender",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataFirstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataLastName",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataPatronymic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCompany",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDateOfBirth",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataLicensePlateNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataStreetAndNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataZipCode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCity",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCountry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataPhoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataEmail",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataNotes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataNdaSigned",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataOtherDocsSigned",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataTermsOfUseSigned",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataVisitorPassArea",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitCurrentVisitArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitCurrentVisitAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitAccessProfile",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitHost",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitExpectedArrival",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitExpectedDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitNotedArrival",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitNotedDeparture",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitLocation",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitBaggage",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitReason",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitExtendedDoorOpeningTimes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitAttendant",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitArrival",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitNotes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitVisitorCardsArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitVisitorCardsAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitCheckInWithoutCard",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitShowAllVisits",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitShowListedCards",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitSentEmailToVisitor",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataUploadPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCapturePhoto",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataIdentityDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataIdentityDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataScanDocument",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocumentNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataNationality",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDateOfIssue",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDateOfExpiry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataGeneralInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataGeneralInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataGender",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataFirstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataLastName",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataPatronymic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCompany",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDateOfBirth",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataLicensePlateNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataStreetAndNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataZipCode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCity",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCountry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataPhoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataEmail",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataNotes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocumentArea",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocumentAreaHeader",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataNdaSigned",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataOtherDocsSigned",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataTermsOfUseSigned",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitCurrentVisitArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitCurrentVisitAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitAccessProfile",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitHost",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitExpectedArrival",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitExpectedDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitNotedArrival",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitNotedDeparture",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitLocation",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitBaggage",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitReason",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitExtendedDoorOpeningTimes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "HostDashboard",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "HostPreRegistrationWithVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "HostPreRegistrationWithoutVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthQuestion",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthNoteTitle",
                            Value = "0"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthNoteHelpText",
                            Value = "0"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionScanBtnHelpText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionManualEnterHelpText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInCounterEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInCounterInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInSelfEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInSelfInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeBadgeReception",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeGoodDay",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbye",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyePrintoutReception",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionAdvAuthCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionAdvAuthEnabled",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionAdvAuthInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionBlacklistEnabled",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionBlacklistCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionBlacklistInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionVisitorEnabled",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionCheckInCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionCheckInInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCapturePhotoEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCapturePhotoHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCapturePhotoNextButtonHover",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCapturePhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDADialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAHeaderHelp",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDANextButtonHover",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDANoteHelpText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDANoteTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDASigningHeaderHelp",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAHeaderLink",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDASignature",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAUseSignaturePad",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorRegistrationWithVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorRegistrationWithoutVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorWelcome",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorEnterYourVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNeedHelp",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataIdentityDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataIdentityDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataScanDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDocumentNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataAcceptTermsOfUse",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataNationality",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDateOfIssue",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDateOfExpiry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataGeneralInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataGeneralInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataGender",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataFirstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataLastName",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataPatronymic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCompany",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDateOfBirth",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataLicensePlateNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataStreetAndNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataZipCode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCity",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCountry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataContactInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataContactInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataPhoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataEmail",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitCurrentVisitArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitCurrentVisitAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitReason",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitBaggage",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitExpectedDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitAccessProfile",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_BackendConnectionEnabled",
                            Value = "0"
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_Account",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_Password",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_ServerPassword",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_SDKbackend",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_CompanyName",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_RegServerAddress",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_DelegatorAddress",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_OrgSmartContractAddress",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_BackendUrl",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_BackendConnectionEnabled",
                            Value = "0"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_companyName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_firstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_lastName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_email",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_phoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_notes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_companyName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_firstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_lastName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_email",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_phoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_notes",
                            Value = "1"
                        }
                    });
                });

            // Per-language text for settings, keyed by (Group, Key, Language). One setting can
            // therefore hold one text per language. IsEnabled is non-nullable, so every row
            // carries an explicit bit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Capped at 50 characters so it can be part of the primary key. Culture names
                    // such as the seeded locale keys fit within this limit.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Order of key columns defines the clustered primary key. Lookups by Group and
                    // Key use its leading columns.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Email templates seeded with fixed Guids. The Guids must stay unchanged, or the next
            // migration will delete and re-insert the templates, losing any edits made to those
            // rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // Optional link to a stored File. Nullable, so a template may exist without an
                    // attachment.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    // Index on the foreign key column, used for joins and for checking references
                    // when a File is deleted.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // Seeds one template per EmailTemplateTypeID 0, 1 and 2. Nothing in the model
                    // makes the type unique, so extra rows of the same type are allowed.
                    b.HasData(
                        new
                        {
                            EmailTemplateID = new Guid("972b28c7-e7a4-4500-9667-c24f6a808123"),
                            EmailTemplateTypeID = 0,
                            Subject = "Mobile Access invitation"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("415dcd07-5419-4f83-a8a3-60820f6c9d89"),
                            EmailTemplateTypeID = 1,
                            Subject = "Setup Access invitation"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("a7e36c8d-df18-4d4b-b06b-6dd04342df37"),
                            EmailTemplateTypeID = 2,
                            Subject = "Visit invitation"
                        });
                });

            // Binary content is stored inline in varbinary(max). Size is a separate int column
            // that no constraint ties to the actual length of FileValue.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // Optional link to a LegalDocument. When it is set, deleting that document is
                    // restricted by the relationship configured below.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Versioned legal documents. IsActiveVersion is a plain bit, and the model does not
            // enforce a single active version per LegalDocumentTypeID.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Per-person working copy of ConfigurationSystem. PersonID is added to the key, so
            // each person holds their own value for every Group/Key pair.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Per-person working copy of ConfigurationSystemText, keyed by (Group, Key, Language,
            // PersonID).
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Opaque binary settings identified only by Guid. The model applies no structure to
            // Value.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // A visit belongs to exactly one Visitor (required VisitorID). Soft deletion uses
            // IsDelete/DeletedDate, and a hard delete of the Visitor cascades to its visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure sit alongside ExpArrival/ExpDeparture and the
                    // NotedArrival/NotedDeparture columns added by this migration. All six are
                    // nullable, so each may be unset.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and UpdateDate are non-nullable and must be set on insert. Both
                    // are part of indexes below.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // Nullable bool: NULL is distinct from false and must be handled by readers.
                    b.Property<bool?>("IsCheckInWithoutCard")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("LastUpdateStatusApproveTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusApproveUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("LastUpdateStatusInOutTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusInOutTimeUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Location")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // Added by this migration as nullable datetimeoffset, so the offset of the
                    // recorded time is kept with the value.
                    b.Property<DateTimeOffset?>("NotedArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("NotedDeparture")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // Status columns are plain ints with no lookup table in the model. Their
                    // meaning comes from code outside this file.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("TermsOfUseSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    b.HasKey("VisitID");

                    // Index for loading a visitor's visits through the required foreign key.
                    b.HasIndex("VisitorID");

                    // Composite index in which the included columns make it covering. Queries that
                    // filter on IsDelete, StatusInOutID, StatusApproveID and CreationDate and read
                    // only those columns avoid key lookups. Filtering on a later column alone
                    // cannot seek this index.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Serves retention queries that filter by visitor, by whether the retention
                    // policy was applied, and by UpdateDate, with IsDelete as the leading column.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    b.ToTable("Visits");
                });

            // Join between Visit and Card carrying a rendered badge File and layout. It is removed
            // when either its Card or its Visit is deleted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Optional badge file. Deleting the File is restricted while it is referenced
                    // here.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Visitor master record. ActiveVisitID is a plain column with no configured
            // relationship, so it is not checked against Visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // nvarchar(450) instead of max because the column is indexed. 450 characters
                    // is 900 bytes, the SQL Server index key size limit.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset?>("BlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserFullName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // Dates of birth and document dates use datetime with no offset, unlike the
                    // datetimeoffset timestamps elsewhere.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DocumentOtherName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<string>("LastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MaidenName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Nationality")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Patronymic")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // Sized to 450 for the same index key limit as ACEVisitorID. No unique
                    // constraint is declared, so duplicate UniqueID values are allowed.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitorID");

                    b.HasIndex("PhotoID");

                    // Lookups by ACE visitor id among non-deleted rows. IsDelete comes first, so
                    // the index is only seekable when the query filters on it.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Visitors");
                });

            // Links a File to both a Visit and a Visitor, with an optional signature File. Any of
            // the three required parents being deleted removes the row.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("VisitID");

                    b.HasIndex("VisitorID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared in separate blocks after all entities, because each
            // foreign key references entity types defined above.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    // Optional relationship with no OnDelete. Because FileID is nullable, EF's
                    // default for optional relationships applies, and a referenced File cannot be
                    // deleted at the database level while templates point to it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Required with cascade delete: deleting a Visitor deletes its Visits, and
                    // through the rules below their VisitCards and VisitorFiles.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Optional badge relationship with no cascade, so a VisitCard can outlive its
                    // badge reference only if BadgeID is cleared first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card removes every VisitCard that uses it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit removes its VisitCards.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting the main File removes the VisitorFile link. The signature file
                    // below is optional and does not cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // Uses WithMany() without a navigation, so Visit has no collection of
                    // VisitorFiles, although the cascade still applies.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Cascade from Visitor as well as from Visit. A VisitorFile is removed when
                    // either parent goes.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
