/*
 * Adds one seeded email-template row to EmailTemplates and records the whole data model the
 * database has once that row is in place. Up inserts the row under a fixed GUID key, and Down
 * deletes by that same key, so the two methods must keep the same value. BuildTargetModel
 * describes every entity, column type, key, index, seed row and relationship as they stand after
 * Up. Its EmailTemplate seed data lists the inserted row with the same key, type 2 and subject,
 * which keeps the model and the database in agreement. The attributes on the class bind it to
 * VMContext and give it the identifier under which EF Core records that it was applied.
 */
using System;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds this migration to VMContext, so it is only listed or applied when migrations are run
    /// for that context. The identifier in the Migration attribute is what EF Core writes to its
    /// migrations history table after Up succeeds. EF Core also sorts migrations by this identifier
    /// to decide the order in which they run. Changing the identifier would make an applied
    /// database treat this migration as not yet applied.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20220509123926_AddNewVisitorEmailTemplate")]
    public class AddNewVisitorEmailTemplate : Migration
    {
        /// <summary>
        /// Applies the step when the database is brought forward past this migration. It issues a
        /// single INSERT and no schema change: no table, column, key or index is created or altered
        /// here. The row it adds must match the third EmailTemplate seed row in BuildTargetModel,
        /// field for field.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Columns and values are matched by position. EmailTemplateID gets the fixed GUID,
            // BindCarbonCopy and CarbonCopy get null, EmailTemplateTypeID gets 2, FileID gets null
            // and Subject gets "Visit invitation". The key is fixed rather than generated so that
            // Down and the seed data below can address exactly this row. If a row with that key
            // already exists, the INSERT fails on the primary key and the migration does not
            // complete. A null FileID is accepted because the File relationship declared at the
            // end is optional.
            migrationBuilder.InsertData(
                table: "EmailTemplates",
                columns: new[] { "EmailTemplateID", "BindCarbonCopy", "CarbonCopy", "EmailTemplateTypeID", "FileID", "Subject" },
                values: new object[] { new Guid("15272c06-3e0c-4ab5-9868-5050f3008090"), null, null, 2, null, "Visit invitation" });
        }

        /// <summary>
        /// Reverses Up when the database is taken back to the state before this migration. It
        /// issues one DELETE and no schema change. Only the key is compared, so the row is removed
        /// even if its subject or copy fields were edited after Up ran. If no such row exists, the
        /// DELETE affects nothing.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on the EmailTemplateID key, so rollback deletes only the seeded row that Up
            // inserted and leaves any other type-2 rows in place.
            migrationBuilder.DeleteData(
                table: "EmailTemplates",
                keyColumn: "EmailTemplateID",
                keyColumnType: "uniqueidentifier",
                keyValue: new Guid("15272c06-3e0c-4ab5-9868-5050f3008090"));
        }

        /// <summary>
        /// Describes the complete model as it stands after Up, covering every entity and not only
        /// EmailTemplates. It only builds metadata and issues no SQL. EF Core uses it as the model
        /// state this migration leads to. It has to stay in step with Up: the EmailTemplate seed
        /// rows include the row Up inserts, with the same key, type and subject.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Sets annotations that apply to the whole model. A MaxIdentifierLength of 128 matches
            // SQL Server's limit on identifier names, so longer table, key and index names are
            // shortened to fit. The IdentityColumn value-generation strategy only affects integer
            // keys. Every key in this model is a GUID or a set of strings, so that strategy
            // decides nothing for the tables described here.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Describes the Cards table: a GUID key and a set of free-text columns plus an integer
            // type. VisitCard rows refer to a card through CardID with cascade delete (see the
            // relationship blocks at the end). Deleting a card therefore also deletes its links to
            // visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // With ValueGeneratedOnAdd, EF Core supplies a GUID when a new Card is saved
                    // without one. Every single-column GUID key in this model is declared the same
                    // way.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Stored as unbounded nvarchar(max), like the other text columns on Card. SQL
                    // Server cannot use nvarchar(max) columns as index keys, and none of these
                    // columns is indexed.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // The four CODEDATA columns are separate nullable strings with no length
                    // limit. The model neither links them to each other nor requires any of them
                    // to be filled.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // A non-nullable int, so every row stores a value. A Card whose CardTypeID was
                    // never set is saved with the int default, 0. No foreign key or range check is
                    // declared on this column.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    // MobileEmail and MobileInvite are nullable text with no format enforced by
                    // the column.
                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    // Stored as text rather than a number, so leading zeros and non-digit
                    // characters are kept exactly as entered.
                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key. VisitCard.CardID points to it.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Describes key/value settings organised by group. Each row is identified by the pair
            // (Group, Key), so the same Key can appear once in each Group. For example,
            // PersonalDataPhoto is seeded separately for receptionist, host and visitor, each with
            // its own value. All values are strings, including flags written as "0"/"1" and
            // numbers such as "365".
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Limited to 120 characters because Group is part of the primary key, and
                    // nvarchar(max) cannot be a key column. HasMaxLength and the explicit
                    // nvarchar(120) column type must change together.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key has the same 120-character bound as Group. nvarchar uses two bytes per
                    // character, so the two key columns take at most 2 × 120 × 2 = 480 bytes. That
                    // is within SQL Server's 900-byte limit for the clustered primary key.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // An optional second value stored beside Value. In the seed data only some
                    // rows set it, and each of those sets it to "1". Rows that leave it out get
                    // null, not an empty string.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Unbounded text, so the same column holds short flags, numbers written as
                    // strings and whole JSON objects such as the locale rows.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Composite primary key with Group first and Key second. Because of that
                    // column order, a lookup by Group alone can use the key index but a lookup by
                    // Key alone cannot.
                    b.HasKey("Group", "Key");

                    // The table name under which these settings are stored;
                    // PreviewConfigurationSystems below repeats the same columns with an extra key
                    // part.
                    b.ToTable("ConfigurationSystems");

                    // Seed rows kept as part of the model. Each anonymous object supplies Group
                    // and Key, and EF Core rejects two seed rows with the same (Group, Key).
                    // Numeric settings such as RetentionPeriodDays "365",
                    // DefaultDocumentWarningPeriodDays "30", BuildingCapacity "100" and SmtpPort
                    // "465" are strings. Rows keyed by culture names, from ar-EG to zh-TW, hold a
                    // JSON object with value, name and date/time templates. Of those fifteen
                    // locale rows, only de-DE and en-US carry value "1". The JSON is stored as
                    // plain text and nothing at this level checks it.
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
                        });
                });

            // Describes per-language text for a setting. It uses the same Group and Key bounds as
            // ConfigurationSystem and adds a Language column, so one setting can have one text row
            // per language. No relationship ties it to ConfigurationSystem, so the database does
            // not require a matching setting row. No seed data is declared for this table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Bounded to 50 characters because Language is a key column. The three-part
                    // key takes at most (120 + 120 + 50) × 2 = 580 bytes.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // A non-nullable bit, so every text row is stored as either enabled or
                    // disabled. A row created without setting it is saved as false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // The text itself, unbounded. Unlike ConfigurationSystem, this table has no
                    // AdditionalValue column.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Each Group/Key/Language combination can hold only one text. A second insert
                    // for the same combination fails on the primary key.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Describes the email template table that this migration's Up and Down act on. Besides
            // its text columns, a template has an optional link to a File, and FileID is indexed.
            // The row Up inserts leaves that link and both copy columns null.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    // A GUID key, supplied on add when a new template is saved without one. The
                    // seeded rows instead carry fixed GUIDs so that migrations can address them.
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BindCarbonCopy and CarbonCopy are free text. No address format or list
                    // separator is enforced at the column level.
                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // A plain int with no foreign key. The seed rows use 0, 1 and 2, and Up adds
                    // the row with type 2.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // Nullable, so a template may have no attached file. The relationship block at
                    // the end makes this column a foreign key to File.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key. It is the column Down matches when it deletes the
                    // seeded row.
                    b.HasKey("EmailTemplateID");

                    // Indexes the foreign key column, which helps joins from File to templates. It
                    // also helps the database check for referencing templates when a File row is
                    // deleted.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // Seed rows for template types 0, 1 and 2. The third row matches Up's insert
                    // exactly in key, type and subject. If the seed data and the database ever
                    // differ for one of these rows, a later comparison of models produces an
                    // insert, update or delete to bring them back together. Properties left out of
                    // these objects (BindCarbonCopy, CarbonCopy and FileID) are null.
                    b.HasData(
                        new
                        {
                            EmailTemplateID = new Guid("cd9b4642-f91e-402c-9fa7-8fd5080dbda4"),
                            EmailTemplateTypeID = 0,
                            Subject = "Mobile Access invitation"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("531f78ee-7e72-4690-9e52-bdd591ef2efd"),
                            EmailTemplateTypeID = 1,
                            Subject = "Setup Access invitation"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("15272c06-3e0c-4ab5-9868-5050f3008090"),
                            EmailTemplateTypeID = 2,
                            Subject = "Visit invitation"
                        });
                });

            // Describes stored files, with the content held in the row (FileValue) alongside its
            // metadata. Several tables refer to File: EmailTemplate, VisitCard as Badge, Visitor
            // as Photo, and VisitorFile as File and as Signature. Of these links, only
            // VisitorFile.File cascades on delete.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Comment, ContentType and OriginalName are nullable text with no length
                    // limit.
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // datetimeoffset stores the UTC offset with the time, so values saved in
                    // different time zones still compare in the right order. Both CreationDate and
                    // ExpirationDate here are nullable.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // varbinary(max) keeps the whole content inside the row. Size is a separate
                    // int column next to the bytes, and as an int it can hold at most
                    // 2,147,483,647.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // An optional link to a LegalDocument. It is indexed below and made a foreign
                    // key in the relationship block at the end.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // Single-column primary key. Foreign keys in EmailTemplate, VisitCard, Visitor
                    // and VisitorFile point to it.
                    b.HasKey("FileID");

                    // Indexes the LegalDocument foreign key, which helps lookups of all files
                    // belonging to one legal document.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Describes a versioned legal document. Each row carries a type number, a version
            // string, an IsActiveVersion flag and its own copy of the content in FileValue,
            // separate from the Files table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Required here, unlike File's nullable dates. A row saved without setting it
                    // gets the DateTimeOffset default value.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Holds this document's content directly. File rows may additionally point to
                    // the document through LegalDocumentID.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // A non-nullable bit. A document saved without setting it is stored as not
                    // active.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // A plain int with no foreign key or range check in the model.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // Stored as text, so the database compares versions character by character:
                    // "10" sorts before "9". Any numeric ordering has to be done outside this
                    // column.
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    // The table name for legal documents; File.LegalDocumentID points to its key.
                    b.ToTable("LegalDocuments");
                });

            // Has the same columns as ConfigurationSystem, with PersonID added to the key. This
            // lets each person hold their own copy of any Group/Key setting. There is no foreign
            // key to ConfigurationSystem or to any person table, so the database does not check
            // these rows against them.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // A string rather than a GUID, bounded to 120 characters because it is part of
                    // the key. The three key columns total 120 × 3 × 2 = 720 bytes at most.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Group, Key and PersonID together identify a row. A person can therefore
                    // store only one value per setting.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Per-person, per-language text with the same columns as ConfigurationSystemText plus
            // PersonID.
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

                    // A non-nullable bit, as in ConfigurationSystemText. A row saved without
                    // setting it is stored as false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // A four-part key of at most (120 + 120 + 50 + 120) × 2 = 820 bytes, which is
                    // under the 900-byte clustered key limit. Widening these key columns by more
                    // than 40 characters in total would pass that limit.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Describes settings held as a GUID key and a binary value. The model says nothing
            // about the structure of the bytes.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // varbinary(max), so the value has no size bound at the column level and may
                    // be null.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // Describes one visit by a visitor. It records a required VisitorID, expected and
            // actual arrival and departure times, host and attendant data, approval and in/out
            // status, blacklist exemption, signing state and soft-delete fields. Deleting a
            // Visitor cascades to its visits. Deleting a visit cascades to its VisitCards and
            // VisitorFiles.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The host and the attendant are stored as external ID strings plus copied
                    // first and last names, not as foreign keys. No database rule links them to
                    // another table, so the copied names do not change if the source record does.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    // A required bit, stored as false when not set.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable and kept separate from ExpArrival and
                    // ExpDeparture. A visit can therefore be planned with no actual times recorded
                    // yet.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    // Records the time of the last card assignment. AssignmentLastCardUserID below
                    // records who made it, and the two are stored independently.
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

                    // The blacklist reason as stored on the visit itself. Visitor has its own
                    // BlacklistReason column, and the model does not link the two.
                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // Required, and the last key column of the status index below. This makes it
                    // usable for ordering or range filters once the earlier key columns are fixed.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    // DeletedDate and DeletedUserID go together with IsDelete. Rows marked deleted
                    // stay in the table, and IsDelete is the first column of both composite
                    // indexes below.
                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    // ExemptBlacklistDate and ExemptBlacklistedByUserID record the exemption set
                    // through IsExemptBlacklist.
                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // The expected times, included as non-key columns in the status index so that
                    // queries listing visits can read them from the index.
                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    // A required bit, stored as false when not set.
                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // A nullable bit, so three states are stored: true, false and not set.
                    // IsExemptBlacklist below works the same way.
                    b.Property<bool?>("IsCheckInWithoutCard")
                        .HasColumnType("bit");

                    // A required soft-delete flag. Both composite indexes on Visits start with it.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    // Approval status changes and in/out status changes each keep their own time
                    // and user ID pair, all nullable.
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

                    // NdaSigned and TermsOfUseSigned are required bits. Each has a nullable
                    // expiration time alongside it.
                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are plain ints with no foreign key or
                    // range check. Both are key columns of the status index.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("TermsOfUseSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // Required, and the last key column of the second composite index.
                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // A required GUID that is the foreign key to Visitor. The relationship at the
                    // end makes it cascade on delete.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // A required bit, stored as false when not set. It is a key column of the
                    // second composite index.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // A non-nullable int count or code with no range check in the model.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    // Single-column primary key. VisitCard.VisitID and VisitorFile.VisitID point
                    // to it.
                    b.HasKey("VisitID");

                    // Indexes the Visitor foreign key, which serves joins from a visitor to its
                    // visits and the cascade deletes that start at Visitor.
                    b.HasIndex("VisitorID");

                    // A composite index on IsDelete, StatusInOutID, StatusApproveID and
                    // CreationDate. The SqlServer:Include annotation also stores ExpArrival,
                    // ExpDeparture, VisitorID, Arrival and Departure in the index's leaf level
                    // without making them key columns. A query that filters on the key columns and
                    // reads only those five columns can then be answered from the index alone.
                    // Because key order matters, the index helps filters that begin with IsDelete.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Suits queries that fix IsDelete and VisitorID and then filter or sort by
                    // WasAppliedRetentionPolicy and UpdateDate. Unlike the index above, it has no
                    // included columns.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    b.ToTable("Visits");
                });

            // Describes the link between a Card and a Visit, with an optional badge File. Both
            // CardID and VisitID are required and cascade on delete, so removing either the card
            // or the visit removes the link.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Nullable, so a link may have no badge file. Deleting the File is not
                    // declared to cascade to this row.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is a required bit, so a visit can keep inactive card links
                    // alongside active ones.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    // Layout is unbounded text with no format checked at this level.
                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Single-column primary key. No other table refers to VisitCard.
                    b.HasKey("VisitCardID");

                    // Each of the three foreign key columns has its own index, which serves joins
                    // and the checks made when a referenced row is deleted.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Describes a visitor: personal and document data, blacklist state, soft-delete
            // fields, an optional photo File and an ActiveVisitID. Visits and VisitorFiles hang
            // off VisitorID and cascade when the visitor row is deleted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACELockoutID and ACEUpdateDate are stored as unbounded text. ACEUpdateDate
                    // holds text, not a date type.
                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // Bounded to 450 characters, unlike most text columns here, because it is a
                    // key column of the (IsDelete, ACEVisitorID) index and nvarchar(max) cannot
                    // be. 450 × 2 = 900 bytes.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // A nullable GUID with no relationship declared, so the database does not
                    // check it against Visits.
                    b.Property<Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    // The blacklist columns go together with IsBlacklist, and all of them are
                    // nullable.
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

                    // DateOfBirth and the document issue and expiry dates use datetime with no
                    // offset, unlike the datetimeoffset columns elsewhere. SQL Server's datetime
                    // type only accepts years 1753 through 9999.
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

                    // DocumentNumber and DocumentOtherName are unbounded text and are not indexed.
                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DocumentOtherName")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID and GenderID are nullable ints with no foreign key, so "not
                    // given" is stored as null rather than 0.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // A required bit, stored as false when not set. The nullable blacklist date,
                    // reason and user columns describe the entry.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // A required soft-delete flag, the first column of both Visitor indexes below.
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

                    // A nullable link to a File holding the photo. It is not declared to cascade.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // Bounded to 450 characters, like ACEVisitorID, so that it can be a key column
                    // of the (IsDelete, UniqueID) index.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key. Visit.VisitorID and VisitorFile.VisitorID point
                    // to it, both with cascade delete.
                    b.HasKey("VisitorID");

                    // Indexes the photo foreign key, which helps the check for referencing
                    // visitors when a File is deleted.
                    b.HasIndex("PhotoID");

                    // Lookups by ACEVisitorID among deleted or non-deleted visitors can seek on
                    // this index. It is not declared unique.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    // The same pattern as the index above, for UniqueID. It is also not declared
                    // unique.
                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Visitors");
                });

            // Describes a File attached to a visitor and a visit, with a type number and an
            // optional signature File. FileID, VisitID and VisitorID are required and cascade on
            // delete; SignatureID does not.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // A required link to the File that holds the attachment.
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // A nullable second link to File, kept separate from FileID.
                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // A plain int with no foreign key or range check in the model.
                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // Single-column primary key. No other table refers to VisitorFile.
                    b.HasKey("VisitorFileID");

                    // Each foreign key column has its own index, which serves joins and the checks
                    // made when a referenced row is deleted.
                    b.HasIndex("FileID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("VisitID");

                    b.HasIndex("VisitorID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared after all entities, each in an Entity block for the
            // dependent side. EmailTemplate.File is optional: FileID is nullable, and neither
            // IsRequired nor OnDelete is set. WithMany() takes no name, so File has no collection
            // of templates.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");
                });

            // An optional link from File to LegalDocument with no cascade declared. LegalDocument
            // has no collection navigation back to its files.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // IsRequired matches the non-nullable VisitorID. Cascade means deleting a Visitor row
            // deletes its Visit rows in the database. Those visits in turn delete their VisitCards
            // and VisitorFiles through the cascades declared below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Relationships for VisitCard: one optional link to a badge File and two required,
            // cascading links to Card and Visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Optional, with no OnDelete and no collection on File. This is the same
                    // pattern as EmailTemplate.File.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card deletes every VisitCard that refers to it. Card exposes
                    // those rows as VisitCards.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit deletes its VisitCards. Visit exposes them as VisitCards.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // An optional photo link with no cascade and no collection navigation on File.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            // Relationships for VisitorFile: three required, cascading links and one optional link
            // to a signature File.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File deletes every VisitorFile that uses it as its File. File
                    // exposes those rows as VisitorFiles.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The optional signature link does not cascade. It is a second, separate
                    // relationship to File, with no collection navigation.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // Cascades from Visit. WithMany() is empty, so Visit has no collection of its
                    // files, unlike Visitor.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Cascades from Visitor, which exposes these rows as VisitorFiles. A
                    // VisitorFile is therefore removed whether its visitor, its visit or its file
                    // is deleted.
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
