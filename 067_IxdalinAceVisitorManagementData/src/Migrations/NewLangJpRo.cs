/*
 * Adds Japanese and Romanian language entries to the ConfigurationSystems table as an Entity
 * Framework Core migration, and removes them again when the migration is reverted. Up inserts both
 * rows under the "general" group, with the culture name as the key. Down deletes exactly those two
 * rows by the same composite key, so Up followed by Down leaves the table as it was.
 * BuildTargetModel describes the whole model as it stands once this migration has been applied,
 * including every seeded configuration row, and EF Core exposes that description as the
 * migration's TargetModel. The migration tooling calls Up or Down; application code does not call
 * them directly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to VMContext, so the tools apply it only when
    /// migrating that context. The Migration attribute's ID places it in the ordered list of
    /// migrations. The same ID is written to the migrations history table after Up succeeds, and
    /// that record is what stops the migration from running twice.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20220314183344_NewLangJpRo")]
    public class NewLangJpRo : Migration
    {

        /// <summary>
        /// Runs when the database is migrated forward past this migration. It only inserts data and
        /// changes no schema, so it relies on an earlier migration having already created
        /// ConfigurationSystems with the Group, Key, AdditionalValue and Value columns.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row of the two-dimensional array becomes one inserted row, and its values line
            // up with the column-name array in order: Group, Key, AdditionalValue, Value. The
            // primary key is (Group, Key), so if a ("general", "ja-JP") or ("general", "ro-RO")
            // row already exists the insert fails with a key violation, and the migration is not
            // recorded as applied. Value holds a JSON string whose "value" member is "0" for both
            // new languages, as it is for most seeded languages; de-DE and en-US carry "1". The
            // date templates differ by language: "yyyy/MM/dd" puts a four-digit year first with
            // slashes, while "dd.MM.yyyy" puts a two-digit day first with dots.
            migrationBuilder.InsertData("ConfigurationSystems", new[] { "Group", "Key", "AdditionalValue", "Value" }, new object[,] {
                {"general", "ja-JP", null, "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"},
                {"general", "ro-RO", null, "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"}
                });
        }

        /// <summary>
        /// Runs when the database is reverted to the migration before this one. It undoes only the
        /// two inserts from Up and leaves every other configuration row alone, including rows
        /// seeded by other migrations.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // DeleteData matches rows on the named key columns, here Group = "general" and Key =
            // "ja-JP". Because (Group, Key) is the primary key, at most one row can match.
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "general", "ja-JP" });
            // This delete is independent of the one above, since the two rows share no key and
            // nothing references them, so the order of the two calls does not matter.
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "general", "ro-RO" });
        }

        /// <summary>
        /// Builds the full model as it stands after this migration, not only the parts Up touches.
        /// That is why it repeats every entity, index, relationship and seed row. The HasData block
        /// for ConfigurationSystem already lists ja-JP and ro-RO, which keeps this description
        /// consistent with the rows Up inserts. If a seed row in the model and the data in the
        /// migrations ever drifted apart, EF Core's next generated migration would emit insert,
        /// update or delete operations to reconcile them.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The ProductVersion annotation records which EF Core version produced this model.
            // Relational:MaxIdentifierLength 128 caps table, column and index names at SQL
            // Server's 128-character identifier limit, so longer generated names are shortened.
            // The IdentityColumn strategy applies only to value-generated integer keys; every key
            // in this model is a Guid or a string, so no identity column results from it.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Entity types are named by their full type-name string rather than by CLR type. This
            // lets the model description stand on its own even if the entity classes are later
            // changed or removed.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd means EF Core supplies the Guid when a Card is added
                    // with an empty CardID, so callers do not have to set one before saving.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACECardID and the fields that follow are unbounded nullable strings. Because
                    // they are nvarchar(max), none of them can serve as an index key column in SQL
                    // Server, and no index is declared on them.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    // CODEDATA through CODEDATA4 are four separate nullable columns with no
                    // constraint linking them. Any of them can be null independently of the
                    // others.
                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID alone is the primary key. VisitCard refers to a Card through its own
                    // CardID column.
                    b.HasKey("CardID");

                    // Maps the entity to the Cards table. This table is the principal side of the
                    // required, cascading VisitCard relationship set up near the end of this
                    // method, so deleting a Card deletes its VisitCard rows.
                    b.ToTable("Cards");
                });

            // Key-value configuration store: each row is one setting, identified by a group name
            // and a key. The Up and Down methods of this migration read and write this table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are limited to 120 characters because they form the primary
                    // key, and SQL Server cannot use nvarchar(max) columns as key columns.
                    // Together they take at most 240 characters, that is 480 bytes, which keeps
                    // the key under SQL Server's 900-byte limit for a clustered index key.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is nullable and left null by most seed rows below. Only a
                    // few rows, such as BlacklistingReasonEnabled, PersonalDataLastName and
                    // VisitAccessProfile, set it to "1".
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is free text. Most seed rows store "0" or "1" in it, some store a
                    // number such as "365", "30" or "100", and the language rows store a JSON
                    // document, so any reader has to interpret Value according to its key.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Because the key is the pair (Group, Key), the same Key can appear once per
                    // group. For example, CanAssignmentCard is "1" under receptionist and "0"
                    // under host. A second row with the same group and key would violate the
                    // primary key.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows that EF Core keeps in step with the database through migrations.
                    // Anonymous objects are used so the data does not depend on the entity class.
                    // Properties left out, usually AdditionalValue, are seeded as null. Editing,
                    // adding or removing a row here and generating a new migration yields the
                    // matching update, insert or delete operation for that row. The language rows
                    // use the culture name as Key under the general group; the ja-JP and ro-RO
                    // rows match exactly what Up inserts.
                    b.HasData(
                        new {
                            Group = "general",Key = "ReceptionistFirstSave", Value = "0"
                        },
                        new {
                            Group = "receptionist",Key = "CanAssignmentCard", Value = "1"
                        },
                        new {
                            Group = "host",Key = "CanAssignmentCard", Value = "0"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingEnabled", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingCalloutText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingExemptCalloutText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingBlacklistedBy", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingCanRemove", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingCanExempt", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingReasonEnabled", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingReasonDialogEnabled", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingReasonDialogHintText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingReasonDialogLableText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingReasonDialogModaleText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingReasonDialogTextField", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingSuccessDialogEnabled", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingSuccessDialogModaleText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingWarningDialogEnabled", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "BlacklistingWarningDialogModaleText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDeleteSuccessDialogEnabled", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDeleteSuccessDialogModaleText", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDeleteWarningDialogEnabled", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDeleteWarningDialogModaleText", Value = "1"
                        },
                        new {
                            Group = "general",Key = "IxdalinSupergraphic", Value = "1"
                        },
                        new {
                            Group = "general",Key = "IxdalinLogo", Value = "1"
                        },
                        new {
                            Group = "general",Key = "RetentionPeriodDays", Value = "365"
                        },
                        new {
                            Group = "general",Key = "DefaultDocumentExpPeriodDays", Value = "365"
                        },
                        new {
                            Group = "general",Key = "DefaultDocumentWarningPeriodDays", Value = "30"
                        },
                        new {
                            Group = "general",Key = "BuildingCapacity", Value = "100"
                        },
                        new {
                            Group = "general",Key = "DocumentUploadMode", Value = "1"
                        },
                        new {
                            Group = "general",Key = "ar-EG", Value = "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
                        },
                        new {
                            Group = "general",Key = "de-DE", Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "en-US", Value = "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}"
                        },
                        new {
                            Group = "general",Key = "es-AR", Value = "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        },
                        new {
                            Group = "general",Key = "fr-FR", Value = "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        },
                        new {
                            Group = "general",Key = "hu-HU", Value = "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "ja-JP", Value = "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "nl-NL", Value = "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "pl-PL", Value = "{\"value\": \"0\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "pt-BR", Value = "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "ro-RO", Value = "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "ru-RU", Value = "{\"value\": \"0\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "tr-TR", Value = "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "zh-CN", Value = "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "general",Key = "zh-TW", Value = "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataPhoto", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataUploadPhoto", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataCapturePhoto", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataIdentityDocumentArea", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataScanDocument", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDocument", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDocumentNumber", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataNationality", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDateOfIssue", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDateOfExpiry", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataGeneralInformationArea", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataGeneralInformationAreaHeader", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataTitle", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataGender", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataVisitorId", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataFirstName", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataPatronymic", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataCompany", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDateOfBirth", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataLicensePlateNumber", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataStreetAndNumber", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataZipCode", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataCity", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataCountry", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataPhoneNumber", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataEmail", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataNotes", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDocumentArea", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataDocumentAreaHeader", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataNdaSigned", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataOtherDocsSigned", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "PersonalDataTermsOfUseSigned", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitCurrentVisitArea", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitCurrentVisitAreaHeader", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitHost", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitExpectedArrival", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitExpectedDeparture", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitLocation", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitBaggage", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitReason", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitExtendedDoorOpeningTimes", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitAttendant", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitArrival", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitDeparture", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitNotes", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitVisitorCardsArea", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitVisitorCardsAreaHeader", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitShowAllVisits", Value = "1"
                        },
                        new {
                            Group = "receptionist",Key = "VisitShowListedCards", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataPhoto", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataUploadPhoto", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataCapturePhoto", Value = "0"
                        },
                        new {
                            Group = "host",Key = "PersonalDataIdentityDocumentArea", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataScanDocument", Value = "0"
                        },
                        new {
                            Group = "host",Key = "PersonalDataDocument", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataDocumentNumber", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataNationality", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataDateOfIssue", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataDateOfExpiry", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataGeneralInformationArea", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataGeneralInformationAreaHeader", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataTitle", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataGender", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataVisitorId", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataFirstName", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataPatronymic", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataCompany", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataDateOfBirth", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataLicensePlateNumber", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataStreetAndNumber", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataZipCode", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataCity", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataCountry", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataPhoneNumber", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataEmail", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataNotes", Value = "1"
                        },
                        new {
                            Group = "host",Key = "PersonalDataDocumentArea", Value = "0"
                        },
                        new {
                            Group = "host",Key = "PersonalDataDocumentAreaHeader", Value = "0"
                        },
                        new {
                            Group = "host",Key = "PersonalDataNdaSigned", Value = "0"
                        },
                        new {
                            Group = "host",Key = "PersonalDataOtherDocsSigned", Value = "0"
                        },
                        new {
                            Group = "host",Key = "PersonalDataTermsOfUseSigned", Value = "0"
                        },
                        new {
                            Group = "host",Key = "VisitCurrentVisitArea", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitCurrentVisitAreaHeader", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "host",Key = "VisitHost", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitExpectedArrival", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitExpectedDeparture", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitLocation", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitBaggage", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitReason", Value = "1"
                        },
                        new {
                            Group = "host",Key = "VisitExtendedDoorOpeningTimes", Value = "1"
                        },
                        new {
                            Group = "host",Key = "HostDashboard", Value = "1"
                        },
                        new {
                            Group = "host",Key = "HostPreRegistrationWithVisitorId", Value = "1"
                        },
                        new {
                            Group = "host",Key = "HostPreRegistrationWithoutVisitorId", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorAdvAuthDialogEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorAdvAuthEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorAdvAuthQuestion", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorAdvAuthNoteTitle", Value = "0"
                        },
                        new {
                            Group = "visitor",Key = "VisitorAdvAuthNoteHelpText", Value = "0"
                        },
                        new {
                            Group = "visitor",Key = "VisitorScanOptionEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorScanOptionTitle", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorScanOptionScanBtnHelpText", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorScanOptionManualEnterHelpText", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCheckInCounterEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCheckInCounterInfo", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCheckInEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCheckInHeader", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCheckInSelfEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCheckInSelfInfo", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionAdvAuthCallout", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionAdvAuthEnabled", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionAdvAuthInfo", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionBlacklistEnabled", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionBlacklistCallout", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionBlacklistInfo", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionVisitorEnabled", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionCheckInCallout", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionCheckInInfo", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorReceptionEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorGoodbyeEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorGoodbyeCallout", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorGoodbyeBadgeReception", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorGoodbyeGoodDay", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorGoodbyeInfo", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorGoodbye", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorGoodbyePrintoutReception", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCapturePhotoEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCapturePhotoHeader", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorCapturePhotoNextButtonHover", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataCapturePhoto", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDAEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDADialogEnabled", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDAHeaderHelp", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDAHeader", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDANextButtonHover", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDANoteHelpText", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDANoteTitle", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDASigningHeaderHelp", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDAHeaderLink", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDASignature", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNDAUseSignaturePad", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorRegistrationWithVisitorId", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorRegistrationWithoutVisitorId", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorWelcome", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorEnterYourVisitorId", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitorNeedHelp", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataIdentityDocumentArea", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataScanDocument", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataDocument", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataDocumentNumber", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataAcceptTermsOfUse", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataNationality", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataDateOfIssue", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataDateOfExpiry", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataGeneralInformationArea", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataGeneralInformationAreaHeader", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataTitle", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataGender", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataVisitorId", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataFirstName", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataPatronymic", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataCompany", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataDateOfBirth", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataLicensePlateNumber", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataStreetAndNumber", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataZipCode", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataCity", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataCountry", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataContactInformationArea", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataContactInformationAreaHeader", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataPhoneNumber", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataEmail", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitCurrentVisitArea", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitCurrentVisitAreaHeader", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitReason", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitBaggage", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitExpectedDeparture", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "VisitAccessProfile", Value = "1"
                        },
                        new {
                            Group = "visitor",Key = "PersonalDataDocumentArea", Value = "1"
                        }
                    );
                });

            // Per-language text store. Each row belongs to a (Group, Key) pair like those in
            // ConfigurationSystems and adds a Language. No foreign key joins this table to
            // ConfigurationSystems, so the database does not require a matching configuration row
            // to exist.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters because it is part of the primary key.
                    // Culture names such as "ja-JP" fit easily within that limit.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bit, so every text row is explicitly on or off.
                    // A row inserted without setting it takes the CLR default of false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // With the three-part key, one Group and Key pair can have one text row per
                    // language. The key spans up to 120 + 120 + 50 = 290 characters, or 580 bytes.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Stores uploaded binary content together with its metadata. Visitor photos, visit
            // card badges and visitor files all refer to rows in this table through the
            // relationships configured below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetimeoffset columns. A File
                    // may carry no dates at all, and when it does, the stored values keep their
                    // UTC offset.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // The file bytes are stored inline in the row as varbinary(max), so loading a
                    // File entity brings its whole content along unless the query projects only
                    // the needed columns.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // LegalDocumentID is an optional foreign key; null means the File is not tied
                    // to a legal document. The index on this column, declared just below, supports
                    // lookups and joins on it.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so the largest value it can record is 2,147,483,647.
                    // Nothing in the model checks that Size matches the actual length of
                    // FileValue.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Versioned legal documents. Each row holds a name, a version string, the document
            // bytes and a flag marking whether it is the active version.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Unlike File, this CreationDate is non-nullable, so every legal document must
                    // carry a creation time.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // IsActiveVersion is a plain bit with no unique index or filter. The database
                    // therefore allows any number of rows to be flagged active at once, including
                    // several of the same type.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // LegalDocumentTypeID is an int with no relationship declared in this model.
                    // The database does not check it against any other table.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is stored as text, so sorting by it compares strings; for
                    // example, "10" sorts before "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Same shape as ConfigurationSystem, with PersonID added, so a separate set of
            // configuration rows can exist for each PersonID value.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // PersonID is limited to 120 characters for the same reason as Group and Key:
                    // it is part of the primary key.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key (Group, Key, PersonID) allows one row per setting per person. It
                    // spans up to 360 characters, or 720 bytes. No seed data is defined for this
                    // table.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Same shape as ConfigurationSystemText, with PersonID added to the key, so
            // per-language texts can also be held separately for each PersonID value.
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

                    // This is the widest key in the model: 120 + 120 + 50 + 120 = 410 characters,
                    // or 820 bytes. That stays under the 900-byte clustered key limit with only 80
                    // bytes to spare, which matters if any of these lengths is ever increased.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Each setting is only an id and an opaque byte array. Nothing in the model says how
            // Value is encoded, so only the code that writes a setting can read it back.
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

            // One visit by a visitor, with planned and actual times, host and attendant details,
            // approval and in/out status, document signing flags and soft-delete fields.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // These person IDs are stored as unbounded strings with no relationship
                    // declared, unlike VisitorID. The database does not check them against any
                    // table.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable bit columns such as AdvancedAccessNeeded and ExtOpenTime always
                    // hold true or false. A row saved without setting them gets false.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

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

                    // CreationDate and UpdateDate are required, while the arrival, departure and
                    // status-change times are nullable, so a visit can exist before any of those
                    // events has happened.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    // DeletedDate and DeletedUserID sit alongside the IsDelete flag at the line
                    // marked 1013. Deletion is recorded in the row rather than by removing it,
                    // which is why every index below begins with IsDelete.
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

                    // ExtOpenTime is a non-nullable bit like AdvancedAccessNeeded, so it defaults
                    // to false when unset.
                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is a nullable bit, so it has three states: null, false and
                    // true. Code that reads it must handle the null case separately from false.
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

                    // Each signing flag has a matching nullable expiration date. The model does
                    // not tie the two together, so a row can have NdaSigned true with no
                    // expiration date, or the other way round.
                    b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are plain ints with no lookup table or
                    // check constraint, so the database accepts any integer in them.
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

                    // VisitorID is a required foreign key to Visitor, configured near the end of
                    // this method. A visit cannot be saved without an existing visitor.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // WrongFillData is a non-nullable int, so it defaults to 0 when unset.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    b.HasKey("VisitID");

                    // The index on VisitorID serves the Visitor relationship. Without it, finding
                    // a visitor's visits and cascading a visitor delete would scan the whole
                    // table.
                    b.HasIndex("VisitorID");

                    // Composite index in the order IsDelete, StatusInOutID, StatusApproveID,
                    // CreationDate, with ExpArrival, ExpDeparture, VisitorID, Arrival and
                    // Departure added as included columns through the SqlServer:Include
                    // annotation. A query that filters on the leading columns and reads only these
                    // values can be answered from the index alone. A query that does not filter on
                    // IsDelete cannot seek on this index, because IsDelete is the first column.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Second composite index. It fits queries that fix IsDelete, VisitorID and
                    // WasAppliedRetentionPolicy and then filter or sort by UpdateDate.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    b.ToTable("Visits");
                });

            // Link row between a Visit and a Card, with an optional Badge file, a layout string
            // and an active flag. This lets one visit hold several cards over time.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is nullable, so a visit card may exist without a badge file. The
                    // relationship to File is configured below.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is a plain bit with no unique constraint. The database itself does
                    // not limit how many cards per visit are active.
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

            // Visitor record with identity document details, contact and address fields, blacklist
            // state and soft-delete fields. Visits, visitor files and the photo hang off this
            // entity.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // ACEVisitorID is nvarchar(450) rather than nvarchar(max) because it is used
                    // in an index. 450 characters at 2 bytes each is exactly 900 bytes, SQL
                    // Server's maximum for an index key.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // ActiveVisitID is a nullable Guid with no relationship declared in this
                    // model. The database does not check that it names an existing Visit, and it
                    // is not cleared if that visit is deleted.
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

                    // The birth and document dates use SQL Server datetime, not datetimeoffset, so
                    // no offset is kept. That type cannot store dates before the year 1753, which
                    // means DateTime.MinValue fails on save.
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

                    // DocumentTypeID and GenderID are nullable ints with no lookup relationship,
                    // so any integer or null is accepted.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist is required, while BlacklistDate, BlacklistReason and the
                    // blacklisted-by fields are nullable. The model does not require those details
                    // to be filled when the flag is true.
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

                    // PhotoID is an optional foreign key to File, configured below, and is indexed
                    // by the HasIndex call that follows.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // UniqueID, like ACEVisitorID, is capped at 450 characters so it can sit in an
                    // index within the 900-byte key limit.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitorID");

                    b.HasIndex("PhotoID");

                    // These two composite indexes are not unique. The database allows several
                    // visitors with the same ACEVisitorID or UniqueID, deleted or not, and lookups
                    // must cope with more than one match.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Visitors");
                });

            // Links a stored File to both a Visitor and a Visit, with an optional signature file
            // and a type number. Every foreign key column here is indexed below.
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

                    // VisitorFileTypeID is a plain int with no lookup relationship, so the
                    // database accepts any value.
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

            // Relationships are declared after all entity types because both ends must already
            // exist. This second Entity call for File adds to the entity configured above rather
            // than replacing it. LegalDocument to File is optional: the foreign key is nullable
            // and no cascade is configured, so deleting a legal document does not delete its
            // files, and LegalDocument has no navigation back to them.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Visitor to Visit is required and cascading: deleting a Visitor row deletes all its
            // Visit rows in the database, and through the cascades further below, their VisitCard
            // and VisitorFile rows too. Visitor exposes them through its Visits collection.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitCard depends on three principals. Only Card and Visit are required and
            // cascading; Badge is optional.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge is optional with no cascade, and File has no navigation back. Deleting
                    // a badge file is not allowed to remove the visit card.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Card to VisitCard cascades, so deleting a Card removes every VisitCard that
                    // uses it, across all visits.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Visit to VisitCard cascades, so deleting a Visit removes its card links. The
                    // cards themselves remain, because the cascade runs only from principal to
                    // dependent.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Photo is an optional link from Visitor to File. File has no navigation back, and
            // deleting the visitor does not delete the photo file.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            // VisitorFile has two links to File (File and Signature), plus links to Visit and
            // Visitor. Each link needs its own navigation name so EF Core can tell them apart.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // The File link is required and cascading: deleting a File removes the
                    // VisitorFile rows that point at it. File reaches them through its
                    // VisitorFiles collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Signature is optional with no cascade, so a VisitorFile can exist without a
                    // signature file, and File has no navigation back for this link.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // Visit to VisitorFile is required and cascading. Visit gets no collection
                    // navigation for it because WithMany is called without a name.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Visitor to VisitorFile is also required and cascading, and Visitor reaches
                    // these rows through its VisitorFiles collection. A VisitorFile therefore
                    // depends on a Visitor directly as well as through its Visit.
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
