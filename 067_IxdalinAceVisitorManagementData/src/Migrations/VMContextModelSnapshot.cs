/*
 * Describes, for Entity Framework Core's migrations tooling, the SQL Server schema that the data
 * context is expected to match: fifteen entity types with their column types, keys, indexes and
 * relationships, plus the rows seeded into the configuration, email-template and notification
 * tables. BuildModel first sets model-wide annotations. It then declares each entity's scalar
 * properties, key, indexes and seed data. Only after that does it wire foreign keys and reference
 * navigations between entities already declared, and it ends by attaching the collection
 * navigations on the principal side. When a new migration is added, the tooling compares the live
 * model with this snapshot and writes only the differences, so any edit here changes what the next
 * migration contains.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    [DbContext(typeof(VMContext))]
    partial class VMContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Receives an empty ModelBuilder and spells out the whole model explicitly, with entities
        /// named by full type-name strings rather than generic type arguments. The order inside is
        /// significant. Each relationship block further down names foreign-key properties such as
        /// FileID or VisitorID, and those properties must already have been declared with their
        /// column types in the entity blocks above. The closing navigation-only blocks can only
        /// name collections that some relationship has already introduced through WithMany.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // ProductVersion records the EF Core version stamped into the snapshot.
            // MaxIdentifierLength 128 matches SQL Server's identifier limit, and EF Core shortens
            // generated constraint and index names that would exceed it. For example, the
            // convention name for the four-column index on Visits,
            // IX_Visits_IsDelete_StatusInOutID_StatusApproveID_CreationDate, is 61 characters
            // long, so it is used as is.
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.8")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes SQL Server IDENTITY the default generation strategy for integer keys. Every
            // key declared below is either a uniqueidentifier or a composite of strings, so this
            // setting currently produces no identity column. An integer key would pick it up
            // without further configuration.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Card: one row per card, keyed by a GUID. Apart from the int CardTypeID, every column
            // is a nullable nvarchar(max), so the database enforces neither presence nor length on
            // the number, the four CODEDATA columns or the two mobile columns. Because
            // nvarchar(max) cannot be an index key column, none of these columns is indexed. A
            // lookup by Number or ACECardID therefore scans the table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // A Guid key with ValueGeneratedOnAdd lets EF Core supply the value when a new
                    // Card is added with its key left unset. On SQL Server it generates sequential
                    // GUIDs on the client, which keeps inserts into the clustered primary key
                    // roughly in order. A caller that assigns CardID itself keeps its own value.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Plain nullable text with no index and no uniqueness rule, so several cards
                    // may carry the same ACECardID.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // The four CODEDATA columns are independent nullable strings. Nothing in the
                    // model ties them together, orders them or requires any of them to be filled.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable int with no relationship declared, so the database accepts any
                    // integer. A Card added without setting it stores the CLR default, 0.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    // MobileEmail and MobileInvite are unconstrained nullable text. No format or
                    // length check exists at the database level.
                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    // Number is unindexed nvarchar(max), so the database allows duplicate numbers
                    // across cards.
                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key on CardID. Since the model sets no clustering
                    // option, SQL Server makes this primary key the table's clustered index by
                    // default.
                    b.HasKey("CardID");

                    // Table name "Cards". If it disagrees with the table the migrations created,
                    // the next comparison would produce a rename or a drop-and-create.
                    b.ToTable("Cards");
                });

            // ConfigurationSystem: a string key/value store addressed by the pair (Group, Key).
            // Values are untyped text, so seeded numbers such as "365" or "100" and flags such as
            // "0" and "1" must be parsed by whatever reads them; the database accepts any string.
            // No relationship links this table to the text or preview tables.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group is capped at 120 characters because it is part of the primary key. SQL
                    // Server cannot use nvarchar(max) as an index key, and 120 plus 120 characters
                    // at two bytes each comes to 480 bytes, within the 900-byte limit for a
                    // clustered key.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key shares the 120-character cap. A longer value is rejected by SQL Server
                    // with a truncation error rather than being cut short silently.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is nullable, and most seed rows omit it, which leaves it
                    // null. Where it is seeded it carries a second value beside Value. For
                    // example, the Dashboard rows pair a numeric Value with a group name such as
                    // "primaryActions", and SmtpPort pairs Value "1" with AdditionalValue "465".
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is nullable too. The SmtpPassword seed row sets neither Value nor
                    // AdditionalValue, so both columns start out null for that row, unlike rows
                    // that seed a string.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Composite primary key, so the same Key may appear under several groups. For
                    // example, ("receptionist", "CanAssignmentCard") is seeded with "1" and
                    // ("host", "CanAssignmentCard") with "0", and both rows coexist. Only an exact
                    // repeat of a (Group, Key) pair is rejected.
                    b.HasKey("Group", "Key");

                    // Table name "ConfigurationSystems".
                    b.ToTable("ConfigurationSystems");

                    // Seeds the defaults under the groups "general", "receptionist", "host" and
                    // "visitor". Migrations issue inserts, updates or deletes wherever this list
                    // differs from the previous snapshot, matching rows by (Group, Key), so a
                    // changed seed value overwrites the stored value. A repeated (Group, Key) pair
                    // makes model building throw. Locale rows such as "en-US" hold JSON in Value
                    // with "value", "name" and "templates" (dateTemplate, timeTemplate). Only
                    // "de-DE" and "en-US" have "value" "1"; the others have "0". Dashboard Value
                    // numbers restart at 0 within each AdditionalValue group: primaryActions runs
                    // 0 to 3, secondaryActions 0 to 1, and hiddenActions has 0.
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
                            Key = "SmtpSender",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpPassword"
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
                            Key = "EmailTemplateAttachCalendar",
                            Value = "0"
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
                            Key = "PersonalDataVisitorPassArea",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataVisitorBadgeArea",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DashboardApprove",
                            Value = "0",
                            AdditionalValue = "primaryActions"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DashboardDeny",
                            Value = "1",
                            AdditionalValue = "primaryActions"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DashboardAssignCard",
                            Value = "2",
                            AdditionalValue = "primaryActions"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DashboardAdd",
                            Value = "3",
                            AdditionalValue = "primaryActions"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DashboardEdit",
                            Value = "0",
                            AdditionalValue = "hiddenActions"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DashboardAssignMobileAccess",
                            Value = "0",
                            AdditionalValue = "secondaryActions"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DashboardVisitorPass",
                            Value = "1",
                            AdditionalValue = "secondaryActions"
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
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitSentEmailToHostAboutCheckIn",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "DefaultVisitDuration",
                            Value = "8"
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
                            Key = "VisitSentEmailToVisitor",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitSentEmailToHostAboutCheckIn",
                            Value = "0"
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
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitVisitorHost",
                            Value = "0"
                        },
                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_BackendUrl",
                            Value = "1",
                            AdditionalValue = ""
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
                        });
                });

            // ConfigurationSystemText: settings text keyed additionally by Language, so one
            // (Group, Key) pair can hold a separate row per language. For example, ("visitor",
            // "VisitorWelcome", "en-US") and ("visitor", "VisitorWelcome", "de-DE") can coexist.
            // No rows are seeded here. No foreign key ties a text row to a ConfigurationSystem
            // row, so either can exist without the other.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Group keeps the same 120-character cap as in ConfigurationSystem. Values
                    // that fit one table therefore fit the other.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters so it can be part of the key. The full
                    // key is 120 + 120 + 50 = 290 characters, or 580 bytes.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Non-nullable bit, so each row carries an explicit state. A row inserted
                    // without setting it stores false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // The text itself is unbounded nullable nvarchar(max).
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-part primary key. Inserting a second row with the same Group, Key and
                    // Language fails with a key violation.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // EmailTemplate: one row per template, each carrying a subject, carbon-copy text and
            // an optional link to a stored File. Five rows are seeded, one for each
            // EmailTemplateTypeID from 0 to 4.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    // GUID key generated on add. Seeded rows still need literal keys, because
                    // HasData cannot rely on generated values.
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BindCarbonCopy and CarbonCopy are free text. The database does not validate
                    // any address list they may hold.
                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // Plain int with no lookup table, no foreign key and no unique index. The
                    // database therefore allows two templates of the same type, and a type number
                    // outside 0 to 4.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // Nullable foreign key to File, wired as an optional relationship further
                    // down. Null means the template has no attached file.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // Subject is nullable text. The seed rows fill it, but rows added later may
                    // leave it null.
                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    // Primary key EmailTemplateID.
                    b.HasKey("EmailTemplateID");

                    // Index on the foreign-key column. EF Core creates one by convention for every
                    // foreign key, so joins from File and the checks made when a File is deleted
                    // can seek rather than scan.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // Each seeded row has a fixed GUID. Changing a GUID here makes the next
                    // migration delete the old row and insert a new one instead of updating it.
                    // FileID, CarbonCopy and BindCarbonCopy are omitted, so they start out null.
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
                        },
                        new
                        {
                            EmailTemplateID = new Guid("753bd024-72f8-4551-abe9-2a15081d6fe1"),
                            EmailTemplateTypeID = 3,
                            Subject = "Visitor arrival"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("0cda9f4a-5794-41e0-87a5-c32eeb7e27ea"),
                            EmailTemplateTypeID = 4,
                            Subject = "Visitor card overdue"
                        });
                });

            // File: a stored binary blob (FileValue) with descriptive columns. Several entities
            // point at it: EmailTemplate through FileID, Visitor through PhotoID, VisitCard
            // through BadgeID, and VisitorFile through both FileID and SignatureID. Only the
            // VisitorFile.FileID link is required and cascades on delete; the others are optional.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // GUID key generated on add, as for the other GUID-keyed entities.
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Comment, ContentType and OriginalName are free nullable text. The database
                    // places no constraint on the content-type format.
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate here is nullable, unlike the non-nullable CreationDate on
                    // LegalDocument, Visit, TempCard and VisitCard. Code reading it must handle
                    // null.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Nullable datetimeoffset, so the stored value keeps its UTC offset. Comparing
                    // two values compares the instants, not the local clock readings.
                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // varbinary(max) keeps the whole content in the row's storage, up to SQL
                    // Server's 2 GB limit for max types. Loading a File entity reads these bytes
                    // unless the query projects them out.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // Nullable foreign key to LegalDocument, wired as an optional relationship
                    // further down.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable int, so it holds at most 2,147,483,647 and stores 0 when left
                    // unset. Nothing ties it to the actual length of FileValue.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // Primary key FileID.
                    b.HasKey("FileID");

                    // Convention index backing the LegalDocumentID foreign key.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocument: a versioned document holding its own bytes, a type number, a
            // free-text version and an active-version flag. Nothing in the model makes
            // IsActiveVersion unique per LegalDocumentTypeID, so the database itself allows more
            // than one active row for the same type.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Non-nullable datetimeoffset. If left unset it stores the default
                    // DateTimeOffset (year 1, offset zero), not the time of insertion, because no
                    // database default is configured.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Same varbinary(max) layout as File.FileValue.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // Non-nullable bit, false when unset.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // Type number with no lookup table and no foreign key.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // Text, not a number, so ordering by it compares strings. For example, "10"
                    // sorts before "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    // Primary key LegalDocumentID.
                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Notification: holds recipient text, trigger text, an on/off flag and the time of the
            // last successful send. One row is seeded.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Notification", b =>
                {
                    b.Property<Guid>("NotificationID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Emails and TriggerTimes are free nvarchar(max) text. Whatever structure they
                    // carry is not checked by the database.
                    b.Property<string>("Emails")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable bit, seeded as false for the single default row.
                    b.Property<bool>("IsEnable")
                        .HasColumnType("bit");

                    // Nullable, so a row that has never recorded a send holds null rather than a
                    // sentinel date.
                    b.Property<DateTimeOffset?>("LastSuccessfulSend")
                        .HasColumnType("datetimeoffset");

                    // TriggerTimes shares the unvalidated nvarchar(max) format described for
                    // Emails.
                    b.Property<string>("TriggerTimes")
                        .HasColumnType("nvarchar(max)");

                    // Primary key NotificationID.
                    b.HasKey("NotificationID");

                    b.ToTable("Notifications");

                    // Seeds one row with a fixed GUID and IsEnable false. Emails, TriggerTimes and
                    // LastSuccessfulSend are omitted, so they start out null. Changing the GUID
                    // would make the next migration replace the row instead of updating it.
                    b.HasData(
                        new
                        {
                            NotificationID = new Guid("4f1a025c-eddb-4512-82e1-73795cd9fe57"),
                            IsEnable = false
                        });
                });

            // PreviewConfigurationSystem: the same columns as ConfigurationSystem, with PersonID
            // added to the key. Each PersonID can therefore hold its own row for a (Group, Key)
            // pair. For example, ("general", "BuildingCapacity", "p1") and ("general",
            // "BuildingCapacity", "p2") are distinct rows. No seed data and no foreign keys are
            // declared.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    // Group and Key keep the same 120-character caps as ConfigurationSystem, so
                    // any configuration key can be copied across unchanged.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // PersonID is capped at 120 characters as part of the key. The full key is 120
                    // × 3 = 360 characters, or 720 bytes.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue and Value are nullable text, as in ConfigurationSystem.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-part primary key. A second row with the same Group, Key and PersonID
                    // is rejected.
                    b.HasKey("Group", "Key", "PersonID");

                    // Table name "PreviewConfigurationSystems".
                    b.ToTable("PreviewConfigurationSystems");
                });

            // PreviewConfigurationSystemText: the text table keyed additionally by PersonID. Its
            // four key columns total 120 + 120 + 50 + 120 = 410 characters, or 820 bytes, which
            // still fits SQL Server's 900-byte clustered key limit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language keeps the 50-character cap used in ConfigurationSystemText.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // PersonID keeps the 120-character cap used in PreviewConfigurationSystem.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Non-nullable bit, false when unset.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Four-part primary key. Only a repeat of all four values is rejected.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    // Table name "PreviewConfigurationSystemTexts".
                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Setting: GUID-keyed binary values with no name column. Rows can be told apart only
            // by SettingID.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // varbinary(max) is nullable, so a Setting row may exist without a value.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    // Primary key SettingID.
                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // TempCard: records that a Card was linked to a Visit, with a creation time. Both
            // foreign keys are required and cascade, so the row disappears when either its Card or
            // its Visit is deleted. Nothing prevents the same (CardID, VisitID) pair from being
            // stored twice.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.TempCard", b =>
                {
                    b.Property<Guid>("TempCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Non-nullable Guid foreign key. It must match an existing Card when saved, or
                    // the insert fails the foreign-key check.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    // Non-nullable datetimeoffset with no database default.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Non-nullable Guid foreign key to Visit, with the same existence rule as
                    // CardID.
                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Primary key TempCardID.
                    b.HasKey("TempCardID");

                    // Convention index for the CardID foreign key, used when a Card's cascade
                    // delete locates its TempCards.
                    b.HasIndex("CardID");

                    // Convention index for the VisitID foreign key. It also backs loading
                    // Visit.TempCards.
                    b.HasIndex("VisitID");

                    b.ToTable("TempCards");
                });

            // Visit: the widest table. It holds planned times (ExpArrival, ExpDeparture), actual
            // times (Arrival, Departure), noted times, host and attendant details, approval and
            // in/out status numbers, blacklist and deletion records, and signing flags. Each visit
            // belongs to exactly one Visitor through a required, cascading foreign key. The
            // ...UserID columns are plain text with no foreign key, so the database never checks
            // them against a user table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEAttendantPersonID and ACEHostPersonID are unindexed free text with no
                    // foreign key.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable bit. Like the other non-nullable bools here, it stores false
                    // when unset.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable. Null means no time has been recorded
                    // yet, which a reader must treat differently from any real instant.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    // AssignmentLastCardTime and AssignmentLastCardUserID are a time/user pair.
                    // The database does not require that they are set together.
                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // AttendantFirstName and AttendantLastName are stored as text on the visit
                    // itself, separate from ACEAttendantPersonID.
                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    // AuthFrom and AuthUntil are nullable datetimeoffsets. No check constraint
                    // keeps AuthFrom before AuthUntil.
                    b.Property<DateTimeOffset?>("AuthFrom")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("AuthUntil")
                        .HasColumnType("datetimeoffset");

                    // Baggage is free nullable text.
                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    // The visit has its own BlacklistReason column, separate from
                    // Visitor.BlacklistReason. Writing one does not update the other.
                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable datetimeoffset with no database default. It is the last key
                    // column of the status index below, so range filters on it can seek after the
                    // three equality columns.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    // DeletedDate and DeletedUserID are nullable companions to IsDelete. The
                    // database does not force them to be set when IsDelete becomes true.
                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    // ExemptBlacklistDate and ExemptBlacklistedByUserID record the exemption that
                    // IsExemptBlacklist flags.
                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // ExpArrival and ExpDeparture are not key columns of any index here, but both
                    // are INCLUDE columns of the status index. Reading them after a status filter
                    // needs no lookup into the clustered index.
                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    // ExtOpenTime is a non-nullable bit.
                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    // HideVisitorHostIndication is non-nullable and defaults to false.
                    b.Property<bool>("HideVisitorHostIndication")
                        .HasColumnType("bit");

                    // HostEmail, HostFirstName and HostLastName are copies kept on the visit,
                    // separate from ACEHostPersonID, with no format checks.
                    b.Property<string>("HostEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // Nullable bit, so it has three states: null, false and true. In EF Core, a
                    // filter such as IsCheckInWithoutCard == false becomes SQL "= 0" and does not
                    // match rows holding null.
                    b.Property<bool?>("IsCheckInWithoutCard")
                        .HasColumnType("bit");

                    // Non-nullable bit and the leading column of both composite indexes on this
                    // table. Queries that fix IsDelete can seek into them.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // Nullable bit with the same three-state behaviour as IsCheckInWithoutCard.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    // IsSelfRegister is a non-nullable bit, false when unset.
                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    // LastUpdateStatusApproveTime and its UserID pair record the last change to
                    // StatusApproveID. The in/out pair below does the same for StatusInOutID.
                    b.Property<DateTimeOffset?>("LastUpdateStatusApproveTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusApproveUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("LastUpdateStatusInOutTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusInOutTimeUserID")
                        .HasColumnType("nvarchar(max)");

                    // Location is free nullable text.
                    b.Property<string>("Location")
                        .HasColumnType("nvarchar(max)");

                    // NdaSigned is a non-nullable bit, and NdaSignedExpirationDate is an optional
                    // expiry beside it. TermsOfUseSigned is paired the same way with its own
                    // expiration date.
                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // NotedArrival and NotedDeparture are nullable times kept separately from
                    // Arrival and Departure. Neither pair is derived from the other in the
                    // database.
                    b.Property<DateTimeOffset?>("NotedArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("NotedDeparture")
                        .HasColumnType("datetimeoffset");

                    // Notes and Reason are free nullable text.
                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // SentEmailToHostAboutCheckIn is a non-nullable bit, false when unset.
                    b.Property<bool>("SentEmailToHostAboutCheckIn")
                        .HasColumnType("bit");

                    // StatusApproveID and StatusInOutID are plain ints with no lookup table, and
                    // both store 0 when unset. In the status index, StatusInOutID comes before
                    // StatusApproveID, so a filter on StatusApproveID without StatusInOutID cannot
                    // seek beyond IsDelete.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("TermsOfUseSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // Non-nullable datetimeoffset with no database default. It is the last column
                    // of the retention index, which orders rows by it within each (IsDelete,
                    // VisitorID, WasAppliedRetentionPolicy) group.
                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // VisitorClassID and VisitorClassName are text copies with no foreign key.
                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // VisitorHost is free text, independent of the Host... columns.
                    b.Property<string>("VisitorHost")
                        .HasColumnType("nvarchar(max)");

                    // Required Guid foreign key to Visitor. It must reference an existing row, or
                    // the insert fails.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // Non-nullable bit and the third key column of the retention index.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // Stored as an int, not a bit, so it can hold any integer count or code. It
                    // defaults to 0.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    // Primary key VisitID.
                    b.HasKey("VisitID");

                    // Single-column index on VisitorID. It backs the foreign key and cascade
                    // deletes. The retention index cannot replace it because that index leads with
                    // IsDelete, so a lookup by VisitorID alone cannot seek into it.
                    b.HasIndex("VisitorID");

                    // Composite index for queries that fix IsDelete, StatusInOutID and
                    // StatusApproveID and then filter or sort by CreationDate. For example,
                    // IsDelete = 0, StatusInOutID = 1, StatusApproveID = 2 and a CreationDate
                    // range resolve to one contiguous index range.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate");

                    // HasIndex on the identical property list returns the index just defined, so
                    // this call adds INCLUDE columns to it instead of creating a second index.
                    // ExpArrival, ExpDeparture, VisitorID, Arrival and Departure are stored in the
                    // index leaf rows. A query filtered on the key columns that reads only these
                    // columns is answered from the index alone.
                    SqlServerIndexBuilderExtensions.IncludeProperties(b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate"), new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Non-unique composite index for queries that fix IsDelete, VisitorID and
                    // WasAppliedRetentionPolicy and then range over or sort by UpdateDate.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    // Table name "Visits".
                    b.ToTable("Visits");
                });

            // VisitCard: assigns a Card to a Visit, with an active flag, a free-text Layout and an
            // optional Badge file. Card and Visit are required, cascading foreign keys, so
            // deleting either removes the assignment. Deleting a File used as a Badge follows the
            // optional-relationship rule described below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // GUID key generated on add.
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Nullable foreign key to File, exposed as the Badge navigation.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    // Required Guid foreign key to Card. It has no database default, so it must be
                    // set before saving.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Non-nullable bit with no unique constraint. The database allows several
                    // active VisitCards for the same Visit or the same Card at once.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    // Layout is free nullable text.
                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    // Required Guid foreign key to Visit.
                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Primary key VisitCardID.
                    b.HasKey("VisitCardID");

                    // Convention index backing the BadgeID foreign key.
                    b.HasIndex("BadgeID");

                    // Convention index backing the CardID foreign key. It also serves loading
                    // Card.VisitCards.
                    b.HasIndex("CardID");

                    // Convention index backing the VisitID foreign key. It also serves loading
                    // Visit.VisitCards.
                    b.HasIndex("VisitID");

                    // Table name "VisitCards".
                    b.ToTable("VisitCards");
                });

            // Visitor: the person record, with identity-document fields, contact details,
            // blacklist state, deletion fields and an optional Photo file. It is the principal of
            // Visit and VisitorFile, and both of those relationships cascade, so deleting a
            // Visitor removes its visits and files, and through each visit its VisitCards and
            // TempCards.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACELockoutID and ACEUpdateDate are free text. ACEUpdateDate is
                    // nvarchar(max), not a date type, so date comparisons on it are string
                    // comparisons.
                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // nvarchar(450) rather than max because it is an index column. 450 characters
                    // at two bytes each is 900 bytes, which is EF Core's standard width for
                    // indexed strings on SQL Server.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // Nullable Guid with no relationship declared in the model. The database does
                    // not check it against Visits, and it is not cleared when the referenced visit
                    // is deleted.
                    b.Property<Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    // BlacklistDate, BlacklistReason, BlacklistedByUserFullName and
                    // BlacklistedByUserID are nullable companions to IsBlacklist. No constraint
                    // makes them consistent with the flag.
                    b.Property<DateTimeOffset?>("BlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserFullName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // CarLicenceNumber, City, CompanyName and Country are free nullable text with
                    // no indexes.
                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // Uses SQL Server datetime, not datetimeoffset, so no offset is kept. The
                    // range starts on 1 January 1753, so saving an earlier DateTime fails, and
                    // times are rounded to 0, 3 or 7 milliseconds. The two document dates share
                    // this type.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    // DeletedDate and DeletedUserID are nullable companions to IsDelete, as on
                    // Visit.
                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    // DocumentDateOfExpiry and DocumentDateOfIssue use datetime, with the same
                    // range and rounding as DateOfBirth.
                    b.Property<DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    // DocumentNumber is unindexed nvarchar(max), so lookups by it scan the table.
                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DocumentOtherName")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID and GenderID are nullable ints with no lookup table. Null and
                    // 0 are distinct stored states.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    // Email, FirstName and LastName are free nullable text with no indexes.
                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // Non-nullable bit, false when unset.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // Non-nullable bit that leads both composite indexes on this table.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<string>("LastName")
                        .HasColumnType("nvarchar(max)");

                    // MaidenName, Nationality, Notes, Patronymic and PhoneMobile are free nullable
                    // text.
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

                    // Nullable foreign key to File, exposed as Photo.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    // StreetHouseNo, Title and ZipCode are free nullable text.
                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // nvarchar(450) so it can be an index column. The index on it is not declared
                    // unique, so the database accepts repeated UniqueID values.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // Primary key VisitorID.
                    b.HasKey("VisitorID");

                    // Convention index backing the PhotoID foreign key.
                    b.HasIndex("PhotoID");

                    // Non-unique index for lookups that fix IsDelete and ACEVisitorID. A search on
                    // ACEVisitorID without IsDelete cannot seek into it.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    // Non-unique index for lookups that fix IsDelete and UniqueID. It has the same
                    // leading-column rule as the index above.
                    b.HasIndex("IsDelete", "UniqueID");

                    // Table name "Visitors".
                    b.ToTable("Visitors");
                });

            // VisitorFile: ties a stored File to both a Visitor and a Visit, with a type number
            // and an optional Signature file. Its File, Visit and Visitor links are required and
            // cascade, and each of its four foreign keys has its own convention index.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Required foreign key to File, which cascades on delete.
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // Optional second link to File, exposed as Signature.
                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    // Required foreign key to Visit, which cascades on delete.
                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Type number with no lookup table and no foreign key. It stores 0 when unset.
                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    // Required foreign key to Visitor, which cascades on delete. The database does
                    // not check that the Visit referenced by VisitID belongs to this same Visitor.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // Primary key VisitorFileID.
                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("VisitID");

                    b.HasIndex("VisitorID");

                    b.ToTable("VisitorFiles");
                });

            // Relationship blocks start here and reuse entities declared above. EmailTemplate
            // links optionally to File, with no collection on File (WithMany()). Because no
            // OnDelete is given, the default for an optional link applies: the database foreign
            // key takes no action, and EF Core nulls FileID only on templates it is tracking.
            // Deleting a File that untracked templates still reference fails with a foreign-key
            // error.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");

                    // Registers File as a reference navigation on EmailTemplate, matching the
                    // HasOne call above.
                    b.Navigation("File");
                });

            // File links optionally to LegalDocument, with no collection on LegalDocument. It
            // follows the same default delete behaviour as the EmailTemplate link.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");

                    // Registers the LegalDocument reference navigation on File.
                    b.Navigation("LegalDocument");
                });

            // TempCard links to its Card and Visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.TempCard", b =>
                {
                    // Required and cascading, with no collection on Card (WithMany()). Deleting a
                    // Card deletes every TempCard pointing at it. From a Card, these rows can only
                    // be reached by querying TempCards.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany()
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required and cascading, with the collection named "TempCards" on Visit. That
                    // name must match the collection navigation declared for Visit in the closing
                    // blocks.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("TempCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers the Card and Visit reference navigations on TempCard.
                    b.Navigation("Card");

                    b.Navigation("Visit");
                });

            // Each Visit belongs to one Visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Required and cascading, with the collection "Visits" on Visitor. Deleting a
                    // Visitor deletes each of its Visits, and those deletions cascade on to the
                    // Visits' VisitCards, TempCards and VisitorFiles.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers the Visitor reference navigation on Visit.
                    b.Navigation("Visitor");
                });

            // VisitCard links to an optional Badge file and to its required Card and Visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Optional, with no collection on File. The default delete behaviour for
                    // optional links applies, as described for EmailTemplate.File.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Required and cascading, with the collection "VisitCards" on Card. Deleting a
                    // Card removes its VisitCards.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required and cascading, with the collection "VisitCards" on Visit. A
                    // VisitCard is therefore reachable from both its Card and its Visit.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers the Badge, Card and Visit reference navigations on VisitCard.
                    b.Navigation("Badge");

                    b.Navigation("Card");

                    b.Navigation("Visit");
                });

            // Visitor links optionally to a Photo in File, with no collection on File. Deleting
            // the File follows the default behaviour for optional links.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Registers the Photo reference navigation on Visitor.
                    b.Navigation("Photo");
                });

            // VisitorFile has four links. A Visitor reaches its VisitorFiles both directly and
            // through its Visits, and both paths are set to cascade.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Required and cascading, and it claims the File.VisitorFiles collection. From
                    // a File, that collection holds only the rows that use it as their main
                    // FileID.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // A second relationship between the same two entity types, told apart by
                    // SignatureID. It takes no collection (WithMany()), so rows that use a File as
                    // their signature are not listed in File.VisitorFiles. It is optional and uses
                    // the default delete behaviour.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // Required and cascading, with no collection on Visit. Visit has no
                    // VisitorFiles navigation, so a visit's files are reached by querying
                    // VisitorFiles by VisitID or through the Visitor.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required and cascading, with the collection "VisitorFiles" on Visitor.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Registers all four reference navigations on VisitorFile. File and Signature
                    // are separate properties even though both point at File.
                    b.Navigation("File");

                    b.Navigation("Signature");

                    b.Navigation("Visit");

                    b.Navigation("Visitor");
                });

            // These closing blocks only attach collection navigations to principals, naming the
            // collections introduced by the WithMany calls above. A collection named here must
            // have a matching relationship.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // Card.VisitCards is the inverse of VisitCard.Card. Card has no TempCards
                    // collection.
                    b.Navigation("VisitCards");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // File.VisitorFiles is the inverse of VisitorFile.File only, not of
                    // VisitorFile.Signature.
                    b.Navigation("VisitorFiles");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Visit.TempCards is the inverse of TempCard.Visit.
                    b.Navigation("TempCards");

                    // Visit.VisitCards is the inverse of VisitCard.Visit.
                    b.Navigation("VisitCards");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    // Visitor.VisitorFiles is the inverse of VisitorFile.Visitor.
                    b.Navigation("VisitorFiles");

                    // Visitor.Visits is the inverse of Visit.Visitor, the collection through which
                    // a Visitor's cascade delete reaches its visits.
                    b.Navigation("Visits");
                });
#pragma warning restore 612, 618
        }
    }
}
