/*
 * Seeds two default email template rows and records the full VMContext data model as it stands
 * once that seeding has run. Up inserts the rows into EmailTemplates under fixed GUIDs, with
 * EmailTemplateTypeID 0 and 1 and only a Subject filled in. Down deletes the same two rows by
 * those GUIDs, so it reverses Up as long as the keys stay identical. BuildTargetModel sends
 * nothing to the database; it describes every entity, key, index, seed row and relationship, and
 * the same two templates reappear there as HasData seeds. The GUIDs and values in Up, Down and
 * that HasData block must agree, since the target model is meant to describe exactly the state Up
 * leaves behind.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Ties the migration to VMContext, so EF Core's migration lookup offers it only for that
    /// context. The ID string in the Migration attribute decides where it sorts among the other
    /// migrations. It is also the value written to the migrations history table once the migration
    /// has been applied.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20210906111250_EmailTemplateAddDefaultState")]
    public class EmailTemplateAddDefaultState : Migration
    {
        /// <summary>
        /// Adds the two default templates without checking for existing rows. If a row with either
        /// GUID is already present, the primary key on EmailTemplateID rejects the insert and the
        /// migration stops with an error.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Column names and values are matched by position. The fourth name,
            // EmailTemplateTypeID, takes the fourth value, 0. The nulls leave BindCarbonCopy,
            // CarbonCopy and FileID empty, so this template points at no File. Reordering one
            // array without the other would put values into the wrong columns or fail on a type
            // mismatch, for example a string landing in the int column.
            migrationBuilder.InsertData(
                "EmailTemplates",
                new [] {"EmailTemplateID", "BindCarbonCopy", "CarbonCopy", "EmailTemplateTypeID", "FileID", "Subject"},
                new object[] { new Guid("13889f59-b073-49ca-87e7-419313d62752"), null, null, 0, null, "Mobile Access invitation"});
            
            // Inserts the second template, type 1. Its GUID must differ from the first one because
            // both go into the same key column. It must also match the GUID that Down deletes and
            // the one in the HasData block further down.
            migrationBuilder.InsertData(
                "EmailTemplates",
                new [] {"EmailTemplateID", "BindCarbonCopy", "CarbonCopy", "EmailTemplateTypeID", "FileID", "Subject"},
                new object[] { new Guid("30786bfc-41b9-45ed-8399-a92e97fdeea7"), null, null, 1, null, "Setup Access invitation" });
        }

        /// <summary>
        /// Reverses Up by removing exactly the two seeded rows, matched on EmailTemplateID alone.
        /// Any changes made to those rows after Up ran, such as an edited Subject or an attached
        /// FileID, are lost with them. Templates with other IDs are left untouched.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the type 0 template. The GUID literal has to equal the one in the first
            // InsertData; otherwise the delete matches no row and the template stays in the table.
            migrationBuilder.DeleteData(
                "EmailTemplates",
                "EmailTemplateID",
                new Guid("13889f59-b073-49ca-87e7-419313d62752"));
            
            // Removes the type 1 template, under the same rule: its GUID must match the one in the
            // second InsertData.
            migrationBuilder.DeleteData(
                "EmailTemplates",
                "EmailTemplateID",
                new Guid("30786bfc-41b9-45ed-8399-a92e97fdeea7"));
        }

        /// <summary>
        /// Describes the whole model as it should look after Up, and EF Core exposes it as this
        /// migration's TargetModel. Entity types are named by string rather than by CLR type, so
        /// renaming a model class does not alter this description. Keeping it accurate matters
        /// because it is the migration's own record of the schema and seed data it expects.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide settings. SQL Server's 128-character identifier limit is applied when EF
            // Core builds names for keys, indexes and constraints, and IDENTITY is the default
            // value generation for integer keys. Every primary key in this model is a Guid or a
            // string, so the IdentityColumn strategy applies to none of them here.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Cards: a Guid key plus nullable text columns and one int type column. VisitCard rows
            // point at a Card through CardID, as recorded in the relationship blocks at the end of
            // this method.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF Core supply the value when a new
                    // Card is added, so callers need not assign CardID themselves.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // nvarchar(max) text like ACECardID cannot be a key column of a SQL Server
                    // index. Accordingly, no index on Cards includes any of these text columns,
                    // and a query filtering on them has to read the whole table.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // CODEDATA through CODEDATA4 are four separate nullable columns of the same
                    // type. A string property without IsRequired is nullable here, so code reading
                    // any of them must handle null in each one independently.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // CardTypeID is a non-nullable int, so every Card row has a value. Rows that
                    // existed before the column was added received the default 0 given in
                    // MigrationCreateIDFromCard.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    // MobileEmail, MobileInvite and Number are the three nullable text columns
                    // that MigrationAddMobileAccess adds to Cards. Rows written before then hold
                    // null in all three.
                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key on CardID. VisitCard.CardID is the foreign key
                    // that references it.
                    b.HasKey("CardID");

                    // Cards is the table name that the column-adding migrations and the VisitCards
                    // foreign key use, so changing it here would no longer describe the table
                    // those migrations alter.
                    b.ToTable("Cards");
                });

            // A key–value configuration store. A row is identified by Group plus Key, so one Key
            // name can hold a separate value in each group. Each row carries a string Value and an
            // optional AdditionalValue.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group is capped at 120 characters because it is part of the primary key, and
                    // SQL Server cannot use nvarchar(max) as a key column. A longer value does not
                    // fit the column.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key has the same 120-character cap as Group. At two bytes per nvarchar
                    // character, the two key columns together take at most 2 × 120 × 2 = 480
                    // bytes.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is optional. Seed rows that omit it store null. Rows such as
                    // SmtpPort set it explicitly, there to 465, alongside their Value.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is unbounded text that holds every kind of setting in string form. It
                    // ranges from flags like 0 and 1, to counts like 365 or 100, to whole JSON
                    // objects in the locale rows, so readers must parse it according to the Key.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Composite key: (receptionist, CanAssignmentCard) and (host,
                    // CanAssignmentCard) are two different rows. A second row with the same Group
                    // and the same Key would violate the key.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows expected in ConfigurationSystems at this point; Up here inserts
                    // none of them. EF Core rejects a model in which two seed rows share both
                    // Group and Key. So a Key reused across groups, such as
                    // PersonalDataCapturePhoto under receptionist, host and visitor, is allowed,
                    // but repeating it within one group is not. Omitted AdditionalValue seeds as
                    // null. Each locale row stores a JSON object whose value field is 1 only for
                    // de-DE and en-US. Its templates hold .NET-style format patterns such as
                    // dd.MM.yyyy and HH:mm.
                    b.HasData(
                        new
                        {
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpPort",
                            Value = "1",
                            AdditionalValue = "465"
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
                            Value = "1",
                            AdditionalValue = ""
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
                            Group = "general",
                            Key = "BackendOptionsAccount",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "BackendOptionsPassword",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "BackendOptionsServerPassword",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "BackendOptionsSDKbackend",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "BackendOptionsCompanyName",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "BackendOptionsRegServerAddress",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "BackendOptionsDelegatorAddress",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "BackendOptionsOrgSmartContractAddress",
                            Value = "1",
                            AdditionalValue = ""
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Key = "VisitorReceptionAdvAuthCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionAdvAuthEnabled",
                            Value = "1",
                            AdditionalValue = "1"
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Value = "1",
                            AdditionalValue = "1"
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
                        });
                });

            // Per-language text for configuration entries, keyed by Group, Key and Language.
            // Unlike ConfigurationSystem, it has a non-null IsEnabled flag and no AdditionalValue.
            // No seed rows are recorded for it, so the table starts empty as far as this model is
            // concerned.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Group and Key carry the same 120-character cap as in ConfigurationSystem,
                    // because they are again key columns.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters, since it is the third key column and
                    // cannot be nvarchar(max). A culture name like de-DE uses five of them.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bool mapped to bit, so every text row is either
                    // on or off, with no null state.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // Value is the only unbounded column here and the only one outside the key.
                    // Long texts are fine, but they cannot be indexed.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-column key: the same Group and Key can have one row per Language, and
                    // at most one for each language.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Email templates, each with a Guid key, a non-nullable int type, free-text Subject
            // and copy fields, and an optional FileID pointing at a File row.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    // The key is generated on add for new templates. The two seed rows below fix
                    // their GUIDs so that Up, Down and this model all refer to the same rows.
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BindCarbonCopy and CarbonCopy are nullable unbounded text. Both seed rows
                    // leave them null, matching the explicit nulls in Up.
                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateTypeID is a non-nullable int; the two seeds use 0 and 1. No
                    // unique index covers it, so the model itself allows several templates with
                    // the same type.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // FileID is Guid?, which makes the File relationship optional. A template can
                    // exist without any file, as both seed rows do.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // Subject is the one text value the seeds fill in, Mobile Access invitation
                    // and Setup Access invitation, matching the strings inserted by Up.
                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key on EmailTemplateID, the column Down uses to find
                    // the seeded rows.
                    b.HasKey("EmailTemplateID");

                    // Index on the FileID foreign key. EF Core adds one for each foreign key by
                    // convention, so finding the templates that use a File does not scan
                    // EmailTemplates.
                    b.HasIndex("FileID");

                    // EmailTemplates is the table name passed to InsertData and DeleteData in Up
                    // and Down, so it must stay the same in all three places.
                    b.ToTable("EmailTemplates");

                    // Seed state matching what Up inserts. The properties left out here
                    // (BindCarbonCopy, CarbonCopy and FileID) seed as null, equal to the explicit
                    // nulls passed to InsertData, so the two descriptions agree column for column.
                    b.HasData(
                        new
                        {
                            EmailTemplateID = new Guid("13889f59-b073-49ca-87e7-419313d62752"),
                            EmailTemplateTypeID = 0,
                            Subject = "Mobile Access invitation"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("30786bfc-41b9-45ed-8399-a92e97fdeea7"),
                            EmailTemplateTypeID = 1,
                            Subject = "Setup Access invitation"
                        });
                });

            // Stored files: content bytes in FileValue plus metadata. Several entities point here:
            // EmailTemplate.FileID, VisitCard.BadgeID, Visitor.PhotoID, and VisitorFile's FileID
            // and SignatureID. One File type therefore serves templates, badges, photos, documents
            // and signatures.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // The File key is generated on add, like the other Guid keys in this model.
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Comment, ContentType and OriginalName are nullable unbounded text, so a File
                    // row can be stored without any of them.
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetimeoffset, so a file can
                    // lack either. datetimeoffset keeps the UTC offset together with the time.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // FileValue holds the file's bytes inline as varbinary(max). Loading a full
                    // File entity therefore reads its whole content, unless the query projects
                    // only other columns.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // Optional link to a LegalDocument; null means the file belongs to none.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so its largest value is 2,147,483,647, and anything
                    // larger cannot be stored in this column.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // Single-column primary key on FileID, referenced by five foreign keys across
                    // four entities.
                    b.HasKey("FileID");

                    // Index on the LegalDocumentID foreign key, by the same convention as FileID
                    // on EmailTemplates.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Legal documents with a name, a version string, a type number and an IsActiveVersion
            // flag. Files point at them through File.LegalDocumentID. No unique index covers
            // IsActiveVersion, so the model itself allows several rows to have it set.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    // Generated Guid key, referenced by File.LegalDocumentID.
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // CreationDate here is non-nullable, unlike on File, so every legal document
                    // row must carry one.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Like File, a legal document keeps its content bytes inline in
                    // varbinary(max).
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // IsActiveVersion is a non-nullable bit: each row is either active or not,
                    // never unknown.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // LegalDocumentTypeID is a plain int with no relationship in this model, so
                    // the database accepts any int value for it.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is free text, so sorting by this column compares strings: 10
                    // sorts before 9 because the character 1 comes before 9.
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // A per-person copy of ConfigurationSystem. It has the same Group, Key, Value and
            // AdditionalValue columns, with PersonID added to the key, so each person can hold an
            // own value for any Group and Key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // PersonID is a string limited to 120 characters because it is the third key
                    // column.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue and Value have the same shapes as in ConfigurationSystem, so
                    // a row copied between the two tables fits without conversion.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-column key, so the same Group and Key under two different PersonID
                    // values are two distinct rows.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // A per-person copy of ConfigurationSystemText, keyed by Group, Key, Language and
            // PersonID, with the same IsEnabled and Value columns.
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

                    // PersonID has the same 120-character cap as in PreviewConfigurationSystem,
                    // since here too it is part of the key.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Four-column key. Its columns add up to 120 + 120 + 50 + 120 = 410
                    // characters, or 820 bytes as nvarchar.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Settings: a Guid key and a binary Value. The bytes mean nothing to this model; their
            // format is up to whatever writes and reads them.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Value is nullable varbinary(max), so a Setting row can exist with no content
                    // at all.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // Visits: each row belongs to exactly one Visitor through the required VisitorID. It
            // holds two status ints, expected and actual arrival and departure times, host and
            // attendant fields, blacklist exemption data, document-signing flags and delete
            // fields. It is the most heavily indexed entity in this model.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Generated Guid key, referenced by VisitCard.VisitID and VisitorFile.VisitID.
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEAttendantPersonID and ACEHostPersonID are plain strings with no
                    // relationship configured, so the database does not check them against any
                    // table.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    // AdvancedAccessNeeded is a non-nullable bool mapped to bit. An entity created
                    // without setting it stores false.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival, Departure, ExpArrival and ExpDeparture are nullable datetimeoffset,
                    // so a visit can be stored before any of them is known. Queries must handle
                    // null in each.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    // AssignmentLastCardTime and AssignmentLastCardUserID are both nullable and
                    // are separate columns. The model does not require them to be set together.
                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // AttendantFirstName and AttendantLastName are stored on the visit row itself
                    // rather than reached through a relationship. They keep whatever was written,
                    // regardless of later changes elsewhere.
                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    // BlacklistReason on the visit is independent of Visitor.BlacklistReason. The
                    // two columns are not linked, and each can differ from the other.
                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate is non-nullable and is the last key column of the status index
                    // below. Within one IsDelete, StatusInOutID and StatusApproveID combination,
                    // rows are held in CreationDate order there.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    // DeletedDate and DeletedUserID are nullable, so they are empty for every row
                    // until something fills them. Nothing ties them to the IsDelete flag.
                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    // ExemptBlacklistDate and ExemptBlacklistedByUserID are nullable and stand
                    // beside the nullable IsExemptBlacklist below.
                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // ExpArrival and ExpDeparture are two of the included columns of the status
                    // index, so reading them after a seek on that index needs no lookup into the
                    // table.
                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    // ExtOpenTime is a non-nullable bit, false unless set.
                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    // HostFirstName and HostLastName are stored on the visit next to
                    // ACEHostPersonID. With no relationship, they are not refreshed from any other
                    // table.
                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // IsDelete is the first column of both composite indexes below, so queries
                    // that filter on it can seek on those indexes.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is bool?, so it has three states: true, false and null.
                    // Code testing it must decide how null counts.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    // IsSelfRegister is a non-nullable bit, false unless set.
                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    // The two LastUpdateStatus time and user pairs are all nullable, so a visit
                    // whose status was never updated keeps them null.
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

                    // NdaSigned is a non-nullable bit, while NdaSignedExpirationDate is nullable.
                    // The flag can be true with no expiry stored, and nothing in the model forces
                    // the two to agree.
                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are non-nullable ints with no
                    // relationship, so any int value is accepted. They are the third and second
                    // key columns of the status index.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    // TermsOfUseSigned and TermsOfUseSignedExpirationDate follow the same pattern
                    // as the NDA pair: a required flag and an optional date.
                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("TermsOfUseSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // UpdateDate is non-nullable and is the last column of the retention index
                    // (IsDelete, VisitorID, WasAppliedRetentionPolicy, UpdateDate).
                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // VisitorClassID and VisitorClassName are both plain text with no
                    // relationship, stored together on each visit.
                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // VisitorID is a non-nullable Guid, the foreign key of the required Visitor
                    // relationship recorded at the end of this method.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // WasAppliedRetentionPolicy is a non-nullable bit and the third column of the
                    // retention index, right before UpdateDate.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // WrongFillData is a non-nullable int, not a bit, so it can hold any 32-bit
                    // value, not just 0 and 1.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    // Single-column primary key on VisitID.
                    b.HasKey("VisitID");

                    // Index on the VisitorID foreign key, used when fetching all visits of one
                    // visitor.
                    b.HasIndex("VisitorID");

                    // A covering index. Rows are ordered by IsDelete, StatusInOutID,
                    // StatusApproveID and CreationDate, and the SqlServer:Include annotation
                    // stores ExpArrival, ExpDeparture, VisitorID, Arrival and Departure in the
                    // index leaf without making them key columns. A query filtering on a leading
                    // prefix such as IsDelete and StatusInOutID, and reading only those columns,
                    // can be answered from the index alone. Filtering on StatusApproveID without
                    // the columns before it cannot seek here.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Second composite index, again led by IsDelete. A query fixing IsDelete,
                    // VisitorID and WasAppliedRetentionPolicy can seek directly and read matching
                    // rows in UpdateDate order, which suits date-range filters for one visitor. It
                    // adds no included columns, so other columns come from the table.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    // Visits is the table name that VisitCards' VisitID foreign key refers to.
                    b.ToTable("Visits");
                });

            // Link rows between Visit and Card. Each row joins one Visit to one Card and can point
            // at a badge File. It also carries an IsActive flag, a Layout string and a creation
            // time.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Generated Guid key for the link row, separate from the Visit and Card keys,
                    // so the same Visit and Card pair can appear in more than one row.
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is Guid?, so the badge File is optional. CardID and VisitID below
                    // are non-nullable, which makes those two relationships required.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    // CreationDate is non-nullable datetimeoffset, so every link row records when
                    // it was created, with its UTC offset.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is a non-nullable bit. Nothing in the model limits how many rows
                    // for the same Visit or Card have it set.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    // Layout is nullable unbounded text.
                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    // Each of the three foreign keys, BadgeID, CardID and VisitID, gets its own
                    // single-column index. These match the three indexes that
                    // MigrationCreateVisitCardCardMigration creates.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    // VisitCards is the table created by MigrationCreateVisitCardCardMigration.
                    b.ToTable("VisitCards");
                });

            // Visitor records: personal, document and address data, blacklist fields, delete
            // fields and an optional PhotoID. A Visitor is the principal of its Visits and
            // VisitorFiles through required relationships recorded at the end of this method.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    // Generated Guid key, referenced by Visit.VisitorID and VisitorFile.VisitorID.
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // ACEUpdateDate is stored as text, not as a date type. The database does not
                    // validate it as a date, and sorting by it compares characters rather than
                    // points in time.
                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // ACEVisitorID is nvarchar(450) rather than max because it is a key column of
                    // the (IsDelete, ACEVisitorID) index. At two bytes per character that is 900
                    // bytes. Values over 450 characters cannot be stored.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // ActiveVisitID is a nullable Guid with no relationship configured, so the
                    // database does not check that it names an existing Visit.
                    b.Property<Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    // BlacklistDate and the other Blacklist columns are nullable and stay null
                    // unless set. The non-nullable IsBlacklist flag further down is a separate
                    // column.
                    b.Property<DateTimeOffset?>("BlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserFullName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // CarLicenceNumber and the address columns (City, Country, StreetHouseNo,
                    // ZipCode) are nullable unbounded text with no format enforced by the model.
                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // DateOfBirth and the two document dates use SQL Server datetime, not
                    // datetimeoffset. They carry no UTC offset, and they have a narrower range and
                    // coarser precision than the datetimeoffset columns used elsewhere.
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

                    // DocumentNumber is unbounded text and is not indexed, so searching visitors
                    // by it reads the whole table.
                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DocumentOtherName")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID and GenderID are int?, so null is allowed. With no
                    // relationship behind them, any int value is accepted.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist is a non-nullable bit, false unless set.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // IsDelete is the leading column of both composite Visitor indexes below.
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

                    // PhotoID is the optional foreign key to a File, configured as the Photo
                    // relationship at the end.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // UniqueID, like ACEVisitorID, is nvarchar(450) so it can serve as a key
                    // column of the (IsDelete, UniqueID) index.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key on VisitorID.
                    b.HasKey("VisitorID");

                    // Index on the PhotoID foreign key, by EF Core's convention for foreign keys.
                    b.HasIndex("PhotoID");

                    // Neither of these two indexes is unique, so the model allows two visitors
                    // with the same ACEVisitorID or the same UniqueID. With IsDelete first, a
                    // lookup that also filters on IsDelete can seek directly.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Visitors");
                });

            // VisitorFiles link a File to both a Visitor and a Visit, with an int type and an
            // optional signature File.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // FileID, VisitID and VisitorID are non-nullable, so each row needs all three.
                    // SignatureID is Guid? and may be null.
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // VisitorFileTypeID is a non-nullable int with no relationship, so the
                    // database accepts any int for it.
                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    // One index per foreign key column, four in all: FileID, SignatureID, VisitID
                    // and VisitorID.
                    b.HasIndex("FileID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("VisitID");

                    b.HasIndex("VisitorID");

                    b.ToTable("VisitorFiles");
                });

            // Relationship blocks start here. An entity can appear a second time because these
            // later blocks only add relationships to the properties declared above.
            // EmailTemplate.File is optional through the nullable FileID. WithMany() has no
            // argument, so File has no navigation back to its templates.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");
                });

            // File.LegalDocument is optional through the nullable LegalDocumentID, and
            // LegalDocument has no collection of Files.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Visit.Visitor is required, with Visitor.Visits as the inverse collection. The model
            // records cascade delete, so removing a Visitor removes its Visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitCard has three relationships. Badge is optional with no delete behavior given.
            // Card and Visit are required and recorded as cascade, so in this model deleting
            // either a Card or a Visit removes the VisitCards that point at it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge targets the File entity with WithMany() and no inverse. Since File is
                    // also the target of EmailTemplate.File, Visitor.Photo and both VisitorFile
                    // references, one File row can be referenced from several places.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Card.VisitCards is the inverse collection, so a loaded Card can list its
                    // link rows.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Visit.VisitCards is the inverse collection on the Visit side.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Visitor.Photo is optional through PhotoID. File keeps no collection of visitors.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            // VisitorFile has four relationships, two of them to File. Two references to the same
            // principal type need distinct navigation names, here File and Signature, for EF Core
            // to keep them apart.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // File is required and recorded as cascade, with File.VisitorFiles as its
                    // inverse collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Signature is optional through SignatureID, with no inverse and no delete
                    // behavior given.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // Visit is required and cascades, but WithMany() has no argument, so Visit has
                    // no VisitorFiles collection. A Visitor reaches its files through
                    // Visitor.VisitorFiles, configured next.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Visitor is required and recorded as cascade. In this model, deleting a
                    // Visitor therefore reaches its VisitorFiles both directly and through its
                    // Visits.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
