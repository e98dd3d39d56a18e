/*
 * Changes the SQL Server schema of the VMContext model by one step: Up adds a nullable DeletedDate
 * timestamp column to the Visitors table, and Down drops it again. Entity Framework Core finds
 * this class through its attributes and orders it among the other migrations by its ID. It records
 * that ID in its migrations history table once Up has run. BuildTargetModel describes the whole
 * model as it stands after this step, including seed rows, keys, indexes and relationships, and EF
 * exposes it as the migration's target model. Up and Down touch only the one column, so the seed
 * rows and the other tables listed in the target model are not written by this migration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds the migration to VMContext, so EF lists it only when migrating that context. The
    /// Migration attribute supplies the ID, and EF applies pending migrations in ascending ID
    /// order. The ID must therefore stay unique and keep its sortable numeric prefix, or this step
    /// could run before or after the wrong neighbours.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20210204160342_VisitorDeletedDate")]
    public class VisitorDeletedDate : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this ID. EF collects the operations
        /// added to migrationBuilder and turns them into SQL afterwards, so nothing reaches the
        /// database while this method runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Setting nullable to true means no default value is needed when the table already
            // holds rows. Every existing visitor gets NULL, which reads back as a null
            // DateTimeOffset?. On SQL Server the CLR type maps to datetimeoffset, which matches
            // the Visitor.DeletedDate property listed in the target model below.
            migrationBuilder.AddColumn<DateTimeOffset>(
                name: "DeletedDate",
                table: "Visitors",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up when the database is migrated back to an earlier ID. EF runs Down for each
        /// applied migration newer than the target, starting with the newest.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every DeletedDate already stored. Migrating up again
            // recreates the column empty, with NULL in each row, so the dropped values cannot be
            // recovered this way.
            migrationBuilder.DropColumn(
                name: "DeletedDate",
                table: "Visitors");
        }

        /// <summary>
        /// Builds the full model after this migration from entity and property names given as
        /// strings rather than from CLR types, so it does not depend on the model classes as they
        /// are now. EF exposes the result as this migration's TargetModel. Suppressing warnings
        /// CS0612 and CS0618 around the body hides obsolete-member warnings that such generated
        /// calls can raise.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The identifier limit of 128 matches SQL Server's maximum name length, so EF shortens
            // longer generated names of keys, indexes and constraints to fit. IdentityColumn is
            // the strategy EF would use for integer keys set to generate values. Every key below
            // that uses ValueGeneratedOnAdd is a GUID, so this model creates no identity column.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Cards is a standalone table with a GUID key and free-form text columns only.
            // VisitCard rows refer to it through CardID, so one card can be linked to many visits
            // over time.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // EF generates a GUID for a new Card whose key is still Guid.Empty when it is
                    // added. A key assigned beforehand is inserted unchanged.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // String properties are optional unless they are marked required, so this
                    // nvarchar(max) column accepts NULL. SQL Server cannot use nvarchar(max) as an
                    // index key column, so as long as it keeps this type it stays unindexed.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // CODEDATA and the three numbered columns after it share the same mapping:
                    // nullable, unbounded Unicode text, each stored independently, so any subset
                    // can be null.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // Number is stored as text, so leading zeros and any other characters are kept
                    // as entered. Sorting in SQL compares it as a string, so "10" comes before
                    // "9".
                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID alone is the primary key, and SQL Server makes a primary key
                    // clustered by default. Rows are therefore physically ordered by the GUID
                    // values.
                    b.HasKey("CardID");

                    // The table name is Cards, not the entity name Card, so raw SQL and any
                    // external reader must use Cards.
                    b.ToTable("Cards");
                });

            // Stores settings addressed by a Group and Key pair, plus the seed rows below. The
            // same Key can appear in several groups, such as PersonalDataPhoto under receptionist,
            // host and visitor, because only the pair has to be unique.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Key columns need a bounded length. At 120 characters an nvarchar column
                    // takes 240 bytes, so the two-part key is at most 480 bytes, under SQL
                    // Server's 900-byte limit for a clustered index key.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Key uses the same 120-character bound as Group. Both belong to the primary
                    // key, which SQL Server makes NOT NULL, so neither part can be null.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is optional. Seed rows that omit it store NULL, and only a
                    // few, such as BlacklistingReasonEnabled and VisitAccessProfile, set it.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Every setting keeps its Value as plain text, whether it is "0" or "1" or a
                    // count such as "365". Readers must parse it themselves, and a string that
                    // does not parse fails only at that point, not on insert.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key lists Group first, so a query for all keys of one group can seek on
                    // the leading column. A lookup by Key alone cannot seek into this index.
                    b.HasKey("Group", "Key");

                    // Maps to ConfigurationSystems. This is a separate table from
                    // ConfigurationSystemTexts below, which adds a Language to the same Group and
                    // Key pair.
                    b.ToTable("ConfigurationSystems");

                    // Seed rows are part of the model. When a later migration is scaffolded, EF
                    // compares them with the earlier model and emits insert, update or delete
                    // operations for rows that changed. Up above contains no such operations, so
                    // this migration writes no seed data. Each anonymous object must give the full
                    // key, and a repeated Group and Key pair makes EF reject the model. The same
                    // key can hold different values per group: for example,
                    // PersonalDataCapturePhoto is "1" for receptionist and visitor but "0" for
                    // host. Values such as RetentionPeriodDays "365",
                    // DefaultDocumentExpPeriodMonth "12" and BuildingCapacity "100" are strings as
                    // well.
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
                            Key = "DefaultDocumentExpPeriodMonth",
                            Value = "12"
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

            // Holds per-language texts for Group and Key pairs, one row per language. No
            // relationship to ConfigurationSystem is configured, so the database does not check
            // that a matching setting row exists.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Group and Key repeat the 120-character bound so the three-part key fits:
                    // (120 + 120 + 50) characters × 2 bytes = 580 bytes, within the 900-byte index
                    // key limit.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Key is the second part of the primary key. It pairs with Group as in
                    // ConfigurationSystems, but here it is only text with no foreign key behind
                    // it.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language completes the key and is capped at 50 characters. Each Group and
                    // Key pair can therefore hold one row per distinct Language value, and a
                    // second row with the same language violates the primary key.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // A non-nullable bool becomes bit NOT NULL. An entity saved without setting it
                    // stores false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // Value holds the text itself, unbounded and nullable, so a row with IsEnabled
                    // set can still have no text.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Because the key is ordered Group, Key, Language, a query for all languages
                    // of one setting can seek on the first two columns.
                    b.HasKey("Group", "Key", "Language");

                    // Rows live in ConfigurationSystemTexts, one per Group, Key and Language
                    // combination.
                    b.ToTable("ConfigurationSystemTexts");
                });

            // Keeps file content in the row itself as varbinary(max), together with its metadata.
            // Visitor photos, VisitCard badges and the file and signature of a VisitorFile all
            // point to File rows, and a File may point to a LegalDocument.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // EF generates a GUID for a new File whose key is still Guid.Empty, and keeps
                    // a key that was set beforehand.
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Comment is nullable, unbounded text that is stored only alongside the
                    // content.
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    // ContentType is free text, and nothing in the model limits it to a fixed set
                    // of values.
                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // datetimeoffset keeps the offset with the instant, so a value saved with
                    // +02:00 reads back with +02:00 instead of being converted. The column is
                    // nullable, so a File can have no creation time.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // ExpirationDate is nullable. In SQL a comparison with NULL is never true, so
                    // a filter such as ExpirationDate < cutoff skips rows that have no expiry.
                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // The content bytes are stored in the row as varbinary(max), which SQL Server
                    // caps at 2,147,483,647 bytes. Loading a full File entity reads all of the
                    // content, unless the query projects only other columns.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // LegalDocumentID is the optional foreign key configured near the end. Guid?
                    // lets a File exist with no LegalDocument.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    // OriginalName is kept apart from the GUID key, and nothing makes it unique,
                    // so several files can share one name.
                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is int NOT NULL, so it holds at most 2,147,483,647 and stores 0 when
                    // left unset. The model does not tie it to the actual length of FileValue.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // FileID is the sole primary key column.
                    b.HasKey("FileID");

                    // EF indexes foreign key columns by default. This index serves joins from
                    // LegalDocument to its files and the reference check SQL Server runs when a
                    // LegalDocument row is deleted.
                    b.HasIndex("LegalDocumentID");

                    // Files is the table name shared by every entity that links to a File.
                    b.ToTable("Files");
                });

            // Holds versioned document records together with their content bytes. Files refer to
            // them through File.LegalDocumentID, and since that relationship uses WithMany() with
            // no name, LegalDocument has no collection navigation back to its files.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    // EF generates a GUID for a new LegalDocument whose key is Guid.Empty.
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Unlike File's CreationDate this one is not nullable, so every row stores a
                    // value, and an unset property saves default(DateTimeOffset).
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // FileValue is nullable, so a LegalDocument row can exist without any content
                    // bytes.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // IsActiveVersion is a plain bit NOT NULL. No unique index covers it, so the
                    // database does not limit how many rows have it set.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // LegalDocumentTypeID is an int with no relationship configured, so its values
                    // are not checked against any table, and an unset value saves 0.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    // Name is nullable and not unique, so several versions can share one name.
                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is text, so SQL compares it as a string: "1.10" sorts before
                    // "1.9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    // The clustered primary key is LegalDocumentID alone.
                    b.HasKey("LegalDocumentID");

                    // Rows are stored in LegalDocuments, the table that File.LegalDocumentID
                    // references.
                    b.ToTable("LegalDocuments");
                });

            // Has the same shape as ConfigurationSystem plus PersonID in the key, so each PersonID
            // can hold its own value for every Group and Key pair. Unlike ConfigurationSystem, it
            // defines no seed rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    // The three key columns together take (120 + 120 + 120) × 2 = 720 bytes,
                    // within the 900-byte limit.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Key is the middle part of the key, bounded like Group.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is text capped at 120 characters. Because it is part of the primary
                    // key it cannot be null, and no foreign key links it to another table in this
                    // model.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is optional, mirroring the same column in
                    // ConfigurationSystems.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is unbounded, nullable text that callers parse.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key order Group, Key, PersonID lets a query for one setting across all
                    // persons seek on the first two columns. A query by PersonID alone cannot seek
                    // into this index.
                    b.HasKey("Group", "Key", "PersonID");

                    // Rows are stored in PreviewConfigurationSystems, separate from
                    // ConfigurationSystems, so rows here do not change the seeded values.
                    b.ToTable("PreviewConfigurationSystems");
                });

            // Adds PersonID to the per-language text key of ConfigurationSystemText, giving a
            // four-part primary key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
                {
                    // The four key columns take (120 + 120 + 50 + 120) × 2 = 820 bytes, under the
                    // 900-byte limit. Lengthening the key columns by more than 40 characters in
                    // total would push the key past it.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Key keeps the 120-character bound that the byte total above relies on.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is capped at 50 characters, the smallest of the four key parts.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // PersonID is the last key column. Queries that filter only on it cannot seek
                    // into the primary key.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // An unset IsEnabled saves as false, since the column is bit NOT NULL.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // The text is nullable and unbounded.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key order is Group, Key, Language, PersonID, so a row is unique per
                    // person for each language of each setting.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    // Rows are stored in PreviewConfigurationSystemTexts.
                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Stores opaque binary values under a GUID key. There is no group or name column, so a
            // row can only be found by its SettingID.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    // EF generates a GUID for a new Setting whose key is still Guid.Empty when it
                    // is added.
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Value is nullable varbinary(max), so its bytes are stored as given, and any
                    // decoding happens outside the model.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    // The primary key is SettingID alone.
                    b.HasKey("SettingID");

                    // Rows are stored in Settings.
                    b.ToTable("Settings");
                });

            // Each visit belongs to one visitor, whose deletion cascades to it, and carries
            // status, timing, host, attendant and blacklist fields. VisitCard rows and VisitorFile
            // rows hang off it through the relationships at the end.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // EF generates a GUID for a new Visit whose key is Guid.Empty.
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEAttendantPersonID and the host ID below are unbounded strings with no
                    // foreign key, so nothing in this database checks them.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    // HostFirstName and HostLastName are stored beside this ID as separate
                    // columns. Nothing keeps the names in step with the ID.
                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    // AdvancedAccessNeeded is bit NOT NULL, so an unset value stores false.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable, so a visit can be saved before either is
                    // known. Both are included columns of the covering index below.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    // The assignment time and the user ID that follows are independent columns.
                    // One can be null while the other is set, since the model does not link them.
                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    // AssignmentLastCardUserID is free text with no foreign key behind it.
                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // AttendantFirstName and AttendantLastName are nullable text copies kept on
                    // the visit row.
                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    // AttendantLastName is stored separately from AttendantFirstName, so either
                    // can be null on its own.
                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    // Baggage is free, unbounded text.
                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    // Visit has its own BlacklistReason column, separate from
                    // Visitor.BlacklistReason, and the model does not keep the two equal.
                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate is NOT NULL and is the last key column of the covering index. A
                    // date range on it therefore seeks only after equality on the three columns
                    // before it.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // CreatorUserID is an unbounded user ID with no foreign key.
                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    // Visit already has a nullable DeletedDate in this model, so Up adds the
                    // matching column only on Visitors.
                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    // DeletedUserID is nullable text, independent of DeletedDate and of the
                    // IsDelete bit.
                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    // Departure is nullable and copied into the covering index, like Arrival.
                    b.Property<DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    // ExemptBlacklistDate and ExemptBlacklistedByUserID are nullable.
                    // IsExemptBlacklist below is a separate nullable bit.
                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    // ExemptBlacklistedByUserID is free text, not checked against any table.
                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // ExpArrival and ExpDeparture are included columns of the covering index, so
                    // queries that read them after filtering on its keys need no table lookup.
                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    // ExpDeparture is nullable, so a visit can have no planned end.
                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    // ExtOpenTime is bit NOT NULL, and an unset value stores false.
                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    // HostFirstName is held on the visit itself, so changing a host elsewhere does
                    // not update it here.
                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    // HostLastName is nullable text, like HostFirstName.
                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // The IsDelete bit leads two of the Visit indexes, so queries that filter on
                    // it can seek into them. DeletedDate and DeletedUserID are separate columns,
                    // and the model does not keep them consistent with this bit.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // A bool? maps to a nullable bit with three states: true, false and NULL. In
                    // SQL a filter for false does not match NULL rows.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    // IsSelfRegister is bit NOT NULL and defaults to false when unset.
                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    // The approval update time and its user ID are separate nullable columns.
                    b.Property<DateTimeOffset?>("LastUpdateStatusApproveTime")
                        .HasColumnType("datetimeoffset");

                    // LastUpdateStatusApproveUserID is free text without a foreign key.
                    b.Property<string>("LastUpdateStatusApproveUserID")
                        .HasColumnType("nvarchar(max)");

                    // The in/out update time and its user ID follow the same pattern as the
                    // approval pair above.
                    b.Property<DateTimeOffset?>("LastUpdateStatusInOutTime")
                        .HasColumnType("datetimeoffset");

                    // LastUpdateStatusInOutTimeUserID is nullable text.
                    b.Property<string>("LastUpdateStatusInOutTimeUserID")
                        .HasColumnType("nvarchar(max)");

                    // Location is free text, not a reference to another table.
                    b.Property<string>("Location")
                        .HasColumnType("nvarchar(max)");

                    // NdaSigned is bit NOT NULL, so an unset value stores false.
                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    // Notes is unbounded and nullable.
                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Reason is free text. Nothing in the model restricts it to a list.
                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID is int NOT NULL with no relationship configured, so its
                    // values are not checked and an unset value saves 0. It is the third key
                    // column of the covering index.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    // StatusInOutID is the second key column of the covering index, after
                    // IsDelete. It is int NOT NULL and saves 0 when unset.
                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    // TermsOfUseSigned is bit NOT NULL, false when unset.
                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    // UpdateDate is NOT NULL and is the last key column of the index on IsDelete,
                    // VisitorID, WasAppliedRetentionPolicy and UpdateDate, where it serves range
                    // filters.
                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // VisitorClassID and VisitorClassName are plain text columns with no
                    // relationship.
                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    // VisitorClassName is stored beside VisitorClassID, so the two can disagree.
                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // VisitorID is a non-nullable Guid, which with the required relationship below
                    // makes every visit belong to a visitor. Inserting a visit whose visitor row
                    // does not exist fails on the foreign key.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // WasAppliedRetentionPolicy is bit NOT NULL and the third key column of the
                    // retention-related index.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // WrongFillData is int NOT NULL, so an unset value saves 0.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    // The clustered primary key is VisitID.
                    b.HasKey("VisitID");

                    // The single-column index on the foreign key VisitorID serves lookups of one
                    // visitor's visits and the cascade delete from Visitors.
                    b.HasIndex("VisitorID");

                    // This is a covering index. Its key columns are IsDelete, StatusInOutID,
                    // StatusApproveID and CreationDate in that order, and ExpArrival,
                    // ExpDeparture, VisitorID, Arrival and Departure are copied into its leaf
                    // level. A query that filters on a leading prefix of the keys and reads only
                    // those columns needs no lookup into the table. A filter on StatusInOutID
                    // alone cannot seek, because IsDelete comes first.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Take IsDelete = 0, one VisitorID, WasAppliedRetentionPolicy = 0 and
                    // UpdateDate before a cutoff: the three equalities seek into this index, and
                    // the UpdateDate condition becomes a range scan within that slice.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    // Rows are stored in Visits, the table that VisitCards and VisitorFiles
                    // reference through VisitID.
                    b.ToTable("Visits");
                });

            // Links a Visit to a Card, with an optional badge File and a layout string. IsActive
            // is a plain bit, and no unique index limits how many links of one visit have it set.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // EF generates a GUID for a new VisitCard whose key is Guid.Empty.
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is optional and points to File. Per the relationship below, deleting
                    // that File does not cascade to this row.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    // CardID is a required foreign key. Deleting the Card deletes this row through
                    // the cascade configured below.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    // CreationDate is NOT NULL, so an unset value saves default(DateTimeOffset).
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is bit NOT NULL, so it is false when unset.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    // Layout is unbounded, nullable text stored with the link.
                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    // VisitID is a required foreign key, and deleting its Visit also deletes this
                    // row.
                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // The primary key is VisitCardID alone, so the same Visit and Card pair may be
                    // linked more than once.
                    b.HasKey("VisitCardID");

                    // EF indexes each foreign key by default. This one serves lookups by badge
                    // file and the reference check when a File is deleted.
                    b.HasIndex("BadgeID");

                    // The index on CardID serves the cascade from Cards and queries for the visits
                    // that used one card.
                    b.HasIndex("CardID");

                    // The index on VisitID serves the cascade from Visits and the loading of one
                    // visit's cards.
                    b.HasIndex("VisitID");

                    // Rows are stored in VisitCards.
                    b.ToTable("VisitCards");
                });

            // Holds each visitor's personal, document, address and blacklist fields, with an
            // optional photo File. This is the table Up changes, and visits, visit cards and
            // visitor files all depend on its rows through cascading relationships.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    // EF generates a GUID for a new Visitor whose key is Guid.Empty.
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACELockoutID is unbounded text with no relationship configured.
                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // ACEUpdateDate is a string, not a date type, so any ordering in SQL compares
                    // it as text.
                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // nvarchar(450) is used instead of max because the column is part of an index.
                    // 450 characters × 2 bytes = 900 bytes, the length EF picks for indexed
                    // strings, and nvarchar(max) could not be an index key at all.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // ActiveVisitID is a nullable Guid with no relationship configured, so the
                    // database holds no foreign key for it, and it can name a visit that does not
                    // exist.
                    b.Property<Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    // BlacklistDate is nullable, stored apart from the IsBlacklist bit below.
                    b.Property<DateTimeOffset?>("BlacklistDate")
                        .HasColumnType("datetimeoffset");

                    // BlacklistReason on Visitor is independent of the column with the same name
                    // on Visit.
                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // BlacklistedByUserFullName keeps a copy of the user's name beside the ID that
                    // follows, so renaming that user elsewhere leaves this text unchanged.
                    b.Property<string>("BlacklistedByUserFullName")
                        .HasColumnType("nvarchar(max)");

                    // BlacklistedByUserID is free text without a foreign key.
                    b.Property<string>("BlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // The address and vehicle fields from here on are nullable, unbounded text
                    // with no format checks.
                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    // City is nullable text.
                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    // CompanyName is free text, not a link to another table.
                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    // Country is stored as plain text.
                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // DateOfBirth uses datetime, not datetimeoffset, so no offset is stored. The
                    // datetime range is narrower than DateTime, so DateTime.MinValue cannot be
                    // saved into it.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    // This is the column that Up creates: same name, datetimeoffset and nullable,
                    // so the model and the schema agree after Up. Down removes the column even
                    // though this target model lists it, because Down returns the database to the
                    // earlier model.
                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    // DeletedUserID is separate from DeletedDate and IsDelete, and each can be set
                    // without the others.
                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    // DocumentDateOfExpiry and DocumentDateOfIssue use datetime, with the same
                    // range limits as DateOfBirth.
                    b.Property<DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    // DocumentDateOfIssue is nullable, so a document can be recorded without it.
                    b.Property<DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    // DocumentNumber is unbounded text, and no index or uniqueness rule applies to
                    // it.
                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID is int? with no relationship configured, so NULL and any
                    // integer are accepted.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    // Email is stored as plain text with no format check in the model.
                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    // FirstName and LastName are nullable and unindexed.
                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    // GenderID is a nullable int with no table behind it.
                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist is bit NOT NULL and false when unset. The date, reason and user
                    // columns around it are set independently.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // The IsDelete bit leads both composite Visitor indexes, so lookups that
                    // include it can seek on it first.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // LastName is nullable text.
                    b.Property<string>("LastName")
                        .HasColumnType("nvarchar(max)");

                    // MaidenName is optional text.
                    b.Property<string>("MaidenName")
                        .HasColumnType("nvarchar(max)");

                    // Nationality is free text.
                    b.Property<string>("Nationality")
                        .HasColumnType("nvarchar(max)");

                    // Notes is unbounded and nullable.
                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Patronymic is optional text.
                    b.Property<string>("Patronymic")
                        .HasColumnType("nvarchar(max)");

                    // PhoneMobile is stored as text, so formatting characters are kept.
                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // PhotoID is an optional foreign key to File, configured near the end without
                    // cascade.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    // StreetHouseNo is one text column, not split into parts.
                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    // Title is optional text.
                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // UniqueID uses nvarchar(450) for the same reason as ACEVisitorID: it is part
                    // of an index, and 450 × 2 = 900 bytes.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    // ZipCode is text, so leading zeros survive.
                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // The clustered primary key is VisitorID.
                    b.HasKey("VisitorID");

                    // EF's default index on the PhotoID foreign key serves the reference check
                    // when a File is deleted.
                    b.HasIndex("PhotoID");

                    // This index on IsDelete then ACEVisitorID is not unique, so the database
                    // allows two visitors with the same ACEVisitorID. A lookup that filters on
                    // both columns seeks directly.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    // Like the index above, this one is not unique, so a UniqueID value may repeat
                    // across rows. A search that filters IsDelete and UniqueID together can seek.
                    b.HasIndex("IsDelete", "UniqueID");

                    // Visitors is the table whose name Up and Down pass to AddColumn and
                    // DropColumn.
                    b.ToTable("Visitors");
                });

            // Ties a File to both a Visitor and a Visit, with an optional signature File and an
            // integer type.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // EF generates a GUID for a new VisitorFile whose key is Guid.Empty.
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // FileID is required and cascades from File.
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // SignatureID is optional, and deleting the referenced File does not cascade
                    // here.
                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    // VisitID is required. The relationship below gives Visit no collection for
                    // these rows.
                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // VisitorFileTypeID is int NOT NULL with no relationship configured, so an
                    // unset value saves 0.
                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    // VisitorID is required and cascades from Visitor.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // The primary key is VisitorFileID alone, so the same file can be linked more
                    // than once.
                    b.HasKey("VisitorFileID");

                    // One default foreign-key index each on FileID, SignatureID, VisitID and
                    // VisitorID serves joins and the reference checks on deletes.
                    b.HasIndex("FileID");

                    // The index on SignatureID is used when a File row referenced as a signature
                    // is deleted.
                    b.HasIndex("SignatureID");

                    // The index on VisitID serves the cascade from Visits.
                    b.HasIndex("VisitID");

                    // The index on VisitorID serves the cascade from Visitors and queries for one
                    // visitor's files.
                    b.HasIndex("VisitorID");

                    // Rows are stored in VisitorFiles.
                    b.ToTable("VisitorFiles");
                });

            // Relationships are configured in a second pass over the entities declared above. Each
            // HasOne names the principal entity by string and the navigation on this side.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // This is an optional many-to-one with no OnDelete given, so EF Core uses
                    // ClientSetNull for this nullable key and the database gets no cascade.
                    // Deleting a LegalDocument that files still reference fails, unless EF is
                    // tracking those files and sets their LegalDocumentID to null first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // This block configures the Visit to Visitor relationship.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // This is a required many-to-one with cascade: deleting a Visitor row deletes
                    // its Visits, and through the VisitCard cascade below, their card links as
                    // well. WithMany("Visits") names the collection on Visitor.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitCard has three relationships here: an optional badge, a required card and a
            // required visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // The badge link is optional with no OnDelete, so ClientSetNull applies.
                    // Deleting a File used as a badge fails unless the tracked VisitCard rows have
                    // their BadgeID set to null first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card removes every VisitCard that uses it, but leaves the visits
                    // untouched. WithMany("VisitCards") names the collection on Card.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit removes its VisitCard rows. Card also exposes VisitCards,
                    // so each link appears in one collection on each side.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Visitor's link to its optional photo File is configured here.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    // The photo link is optional with no cascade. Deleting a File used as a photo
                    // fails unless tracked visitors have their PhotoID set to null first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            // VisitorFile has four relationships: file, signature, visit and visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File deletes the VisitorFile rows that use it as their File, but
                    // not rows that use it only as their Signature, because that link has no
                    // cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The signature link is optional with ClientSetNull, and File has no
                    // collection for it because WithMany() is given no name.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // WithMany() has no name, so Visit has no VisitorFiles collection in this
                    // model, yet the row is still deleted together with its visit.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // This is a required cascade to Visitor, exposed as Visitor.VisitorFiles. With
                    // FileID and VisitID also required, a VisitorFile row can only be saved when
                    // its file, visit and visitor rows all exist.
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
