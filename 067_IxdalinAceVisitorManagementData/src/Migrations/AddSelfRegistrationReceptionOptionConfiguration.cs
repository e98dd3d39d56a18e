/*
 * Adds three settings rows to the ConfigurationSystems table and records the full model the
 * context has once they exist. Up inserts rows in Group "visitor" with the Keys
 * VisitorReceptionAdvAuthEnabled, VisitorReceptionBlacklistEnabled and
 * VisitorReceptionVisitorEnabled, each with Value and AdditionalValue set to "1". Down deletes the
 * same three rows by their Group and Key. BuildTargetModel sends no SQL to the database. It
 * rebuilds the entity types, keys, indexes, relationships and seed rows as they stand after Up,
 * and EF Core reads that model from the migration rather than from the current entity classes. The
 * three inserted rows also appear among the HasData rows of ConfigurationSystem with the same
 * values, so what Up writes matches what the recorded model says the table holds.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds the migration to VMContext, so it is listed and applied only for that context. The ID
    /// string is what EF Core writes to its migrations history table once Up has run. Its numeric
    /// prefix sorts it among the context's other migrations, and that order decides which
    /// migrations run and in what sequence.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201026123254_AddSelfRegistrationReceptionOptionConfiguration")]
    public class AddSelfRegistrationReceptionOptionConfiguration : Migration
    {
        /// <summary>
        /// Runs when the database moves forward past this migration. Each InsertData call becomes
        /// one INSERT of a single row. No row depends on another, so the three calls can run in any
        /// order. ConfigurationSystems has (Group, Key) as its primary key. If any of these three
        /// pairs is already present, that insert fails with a key violation and the migration stops
        /// at that point.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The columns array and the values array are matched by position. Here Group gets
            // "visitor", Key gets "VisitorReceptionAdvAuthEnabled", AdditionalValue gets "1" and
            // Value gets "1". Reordering one array without the other would write values into the
            // wrong columns. If the two arrays differ in length, EF Core raises an error when it
            // builds the SQL.
            migrationBuilder.InsertData(
                 table: "ConfigurationSystems",
                 columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                 values: new object[] { "visitor", "VisitorReceptionAdvAuthEnabled", "1", "1" });

            // Same shape as the row above, with Key VisitorReceptionBlacklistEnabled. Value and
            // AdditionalValue are written as the text "1", not as numbers, because both columns
            // are nvarchar(max) in the target model below.
            migrationBuilder.InsertData(
                  table: "ConfigurationSystems",
                  columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                  values: new object[] { "visitor", "VisitorReceptionBlacklistEnabled", "1", "1" });

            // Third row, with Key VisitorReceptionVisitorEnabled. Its values equal the seed entry
            // for the same Group and Key in BuildTargetModel. If one is changed without the other,
            // the database and the recorded model disagree about this row.
            migrationBuilder.InsertData(
                  table: "ConfigurationSystems",
                  columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                  values: new object[] { "visitor", "VisitorReceptionVisitorEnabled", "1", "1" });
        }

        /// <summary>
        /// Undoes Up when the database moves back to the previous migration. Each DeleteData call
        /// filters on the full primary key (Group, Key), so it matches at most the one row Up
        /// inserted and leaves every other visitor-group row alone. Value and AdditionalValue are
        /// not part of the filter, so a row whose Value was edited after Up is still removed.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // keyColumns and keyValues pair up by position, as in InsertData: Group = "visitor"
            // and Key = "VisitorReceptionAdvAuthEnabled". Both columns are needed because the same
            // Key text can exist under another Group. For example, receptionist and host each have
            // their own CanAssignmentCard row.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorReceptionAdvAuthEnabled" });

            // Removes the blacklist row. No table in this model has a foreign key into
            // ConfigurationSystems, so these deletes can run in any order and never cascade.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorReceptionBlacklistEnabled" });

            // Removes the last of the three rows. After Down, the visitor group holds none of the
            // keys that Up added, and the rest of the seeded rows are unchanged.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorReceptionVisitorEnabled" });
        }

        /// <summary>
        /// Describes the model and issues no SQL. Entities are named by string rather than by CLR
        /// type, so this description does not change when the entity classes change. The first set
        /// of Entity calls declares columns, keys, indexes, table names and seed data. A second set
        /// near the end declares the relationships between those entities, which is why File,
        /// Visit, VisitCard and VisitorFile each appear twice.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide annotations. ProductVersion names the EF Core version these annotations
            // follow. MaxIdentifierLength 128 is the SQL Server limit on the names of tables,
            // columns, keys and indexes. IdentityColumn is the default strategy for numeric keys
            // generated on add. Every key in this model is a Guid or a string, so that default
            // only takes effect if a numeric generated key is added.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Cards table: one row per card, with a Guid key and two nullable text columns.
            // VisitCard rows point at a card through CardID. The relationship section below makes
            // that reference required and cascading, so deleting a Card row also deletes every
            // VisitCard row for it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key makes EF Core supply a new Guid when a
                    // Card is added with CardID still at Guid.Empty. A non-empty CardID set before
                    // saving is kept as given.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Stored as nvarchar(max), which SQL Server cannot use as an index key column.
                    // Indexing this column would first need a length limit, like the nvarchar(450)
                    // used on Visitor below.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // Number is text, not an integer, so leading zeros and non-digit characters
                    // are kept as entered. No unique index is declared, so two cards may hold the
                    // same Number.
                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID alone is the primary key. On SQL Server a primary key is clustered
                    // unless stated otherwise, so rows are ordered by this Guid.
                    b.HasKey("CardID");

                    // Table name that the VisitCards foreign key on CardID refers to.
                    b.ToTable("Cards");
                });

            // Settings stored as one row per (Group, Key), each with a string Value and an
            // optional AdditionalValue. The seed rows use the groups general, receptionist, host
            // and visitor, and every seeded Value is "0" or "1". Many keys repeat across groups
            // with different values, so a lookup must use Group and Key together. For example,
            // PersonalDataCapturePhoto is "1" under receptionist but "0" under host.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group is capped at 120 characters because it is part of the primary key, and
                    // SQL Server cannot use nvarchar(max) as a key column. Two nvarchar(120) key
                    // columns take at most 2 × 120 × 2 = 480 bytes, well under SQL Server's
                    // 900-byte limit for a clustered key.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key has the same 120-character cap. SQL Server rejects a longer string on
                    // insert with a truncation error rather than cutting it short.
                    // PersonalDataDeleteWarningDialogModaleText, one of the longest seeded keys,
                    // has 41 characters.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is nullable and unbounded. Seed rows that leave it out store
                    // NULL. Only a few rows set it to "1", among them PersonalDataLastName in each
                    // of receptionist, host and visitor, and the three visitor rows that Up
                    // inserts.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value holds each setting as text, so code reading it has to interpret the
                    // string. Every seeded value is "0" or "1", but nothing in the column type
                    // limits it to those two strings.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key allows each Key name once per Group. Two HasData entries
                    // with the same Group and Key make model building fail, so a new seed row
                    // needs a pair that is not yet listed.
                    b.HasKey("Group", "Key");

                    // Table name used by the InsertData and DeleteData calls in Up and Down.
                    b.ToTable("ConfigurationSystems");

                    // Seed rows that EF Core treats as part of the model. Each anonymous object
                    // sets properties by name, and any property left out, usually AdditionalValue,
                    // is NULL. When seed rows differ between one recorded model and the next, the
                    // migration between them carries matching InsertData, UpdateData or DeleteData
                    // operations. The three visitor rows inserted in Up correspond to entries with
                    // the same keys here. Host differs from receptionist by several "0" values,
                    // such as CanAssignmentCard, PersonalDataScanDocument and
                    // PersonalDataNdaSigned.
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
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthNoteHelpText",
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
                            Key = "VisitorCheckDataHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorVisitDetailsArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorVisitDetailsAreaHeader",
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
                            Key = "VisitDeparture",
                            Value = "1"
                        });
                });

            // Text stored per configuration Group, Key and Language, with an IsEnabled flag next
            // to it. This table has no seed rows and no declared relationship to
            // ConfigurationSystems. A text row can therefore exist for a Group and Key that has no
            // settings row, and the reverse.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Same 120-character Group width as ConfigurationSystem, so any Group value
                    // stored there also fits here without truncation.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Same 120-character width as ConfigurationSystem.Key, so any settings Key can
                    // be used here without truncation.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters and completes the key, so one Group and
                    // Key can hold one text per Language. The key width is (120 + 120 + 50) × 2 =
                    // 580 bytes, within SQL Server's 900-byte clustered key limit.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bit, so every row holds an explicit true or
                    // false. A row saved with the property unset stores false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // The text itself, unbounded and nullable.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-part primary key. Inserting a second row with the same Group, Key and
                    // Language fails with a key violation instead of adding a second text.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Metadata for a stored file: a Guid key, original name, content type, path, size,
            // dates, a comment and an optional link to a LegalDocument. Visit (Photo), VisitCard
            // (Badge) and VisitorFile (File) all refer to File rows. Only the VisitorFile
            // reference is cascading, so deleting a File deletes the VisitorFile rows that use it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // A Guid is supplied on add when FileID is still Guid.Empty, as on Card.
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable SQL Server datetime values.
                    // That type covers years 1753 to 9999 and rounds times to steps of about 3
                    // milliseconds (.000, .003, .007). A DateTime before 1753, including
                    // DateTime.MinValue, cannot be stored.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    // Nullable foreign key to LegalDocuments. The relationship section below makes
                    // it optional, so a File need not belong to any legal document.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // PathName is free text with no uniqueness rule, so two File rows may name the
                    // same path.
                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so the largest value it can hold is 2,147,483,647.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // Non-unique index on LegalDocumentID. Many files may share one document, and
                    // rows with NULL in this column are indexed as well.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Legal documents, each with a type number, name, path, version string, creation date
            // and an active flag. IsActiveVersion is a plain bit, and this model declares no
            // constraint tying it to LegalDocumentTypeID or VersionNumber.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    // Guid key supplied on add. File.LegalDocumentID refers to it.
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Unlike File.CreationDate, this CreationDate is required. Every row must
                    // carry a date inside datetime's range of 1753 to 9999.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // A required int with no relationship declared, so the database accepts any
                    // integer here.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is text, so sorting on this column compares strings character
                    // by character: "10" sorts before "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Same columns as ConfigurationSystem, with PersonID added to the key, so each
            // PersonID can hold its own set of Group and Key values. No seed rows are recorded, so
            // the table starts empty. No relationship links it to ConfigurationSystems.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // PersonID has the same 120-character cap as Group and Key. The three key
                    // columns together take (120 + 120 + 120) × 2 = 720 bytes.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key order is Group, Key, PersonID. The clustered index therefore stores
                    // all persons' rows for one setting next to each other, rather than all
                    // settings of one person.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Per-person version of ConfigurationSystemText: the same Group, Key, Language,
            // IsEnabled and Value columns, with PersonID added to the key.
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

                    // The four key columns take (120 + 120 + 50 + 120) × 2 = 820 bytes, the widest
                    // key in this model. That leaves 80 bytes, or 40 characters, under SQL
                    // Server's 900-byte clustered key limit. Widening them by more than 40
                    // characters in total would let a row's key go past that limit.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Four-part key: one row per Group, Key, Language and PersonID.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // One visit by a visitor. It stores the personal data captured for that visit, host
            // and attendant names, expected and actual times, identity document details,
            // signed-document flags, status numbers and deletion columns. The required VisitorID
            // ties each visit to exactly one Visitor. Deleting that Visitor deletes its visits,
            // and the cascades on VisitID then delete the VisitCard and VisitorFile rows linked to
            // those visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Host and attendant are each held twice: as person ID strings here and as
                    // first and last names further down. The model declares no link between the
                    // two forms, so each is stored as given.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AdditionalLastName")
                        .HasColumnType("nvarchar(max)");

                    // AdvancedAccessNeeded is a non-nullable bit. A new Visit saved without
                    // setting it stores false.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable, so a visit row can exist before either
                    // time is known. ExpArrival and ExpDeparture hold the expected times in
                    // separate columns.
                    b.Property<DateTime?>("Arrival")
                        .HasColumnType("datetime");

                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate is required and has an index below, so queries that filter or
                    // sort visits by creation time can use that index. Like every datetime column
                    // here, it must fall between 1753 and 9999.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    // DeletedDate, DeletedUserID and the IsDelete bit are ordinary columns.
                    // Setting them leaves the row and its linked VisitCard and VisitorFile rows in
                    // place. Only an actual delete of the row triggers those cascades.
                    b.Property<DateTime?>("DeletedDate")
                        .HasColumnType("datetime");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("Departure")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID and GenderID are nullable ints with no relationship declared,
                    // so the database accepts any integer or NULL.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("ExemptBlacklistDate")
                        .HasColumnType("datetime");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("ExpArrival")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpDeparture")
                        .HasColumnType("datetime");

                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is a nullable bit with three states: NULL, false and true.
                    // Code reading it must treat NULL separately from false.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsPreRegister")
                        .HasColumnType("bit");

                    b.Property<string>("LastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("LastUpdateStatusApproveTime")
                        .HasColumnType("datetime");

                    b.Property<string>("LastUpdateStatusApproveUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("LastUpdateStatusInOutTime")
                        .HasColumnType("datetime");

                    b.Property<string>("LastUpdateStatusInOutTimeUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Location")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MaidenName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Nationality")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // Optional foreign key to Files for the photo, with an index below. The
                    // relationship section sets how deleting that File affects this column.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are required ints with no related table
                    // declared. A new Visit stores 0 in each unless they are set.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // UpdateDate is required. Left at the DateTime default (year 1), it falls
                    // outside datetime's range and the insert fails.
                    b.Property<DateTime>("UpdateDate")
                        .HasColumnType("datetime");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // Required foreign key to Visitors. Inserting a Guid that matches no Visitor
                    // row breaks the constraint and fails.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // A non-nullable bit that stores false unless set.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // VisitID alone is the key. The three indexes below are non-unique, so many
                    // visits may share a VisitorID, a PhotoID or a CreationDate.
                    b.HasKey("VisitID");

                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // Links a Visit to a Card through its own Guid key, so one visit can have several
            // cards and one card can appear in several visits. IsActive, CreationDate and Layout
            // are stored on each link. No uniqueness on (VisitID, CardID) is declared, so the same
            // pair may appear in more than one row.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID optionally points at a File. It is nullable, indexed and not
                    // cascaded.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    // CardID and VisitID are both required foreign keys with cascade delete, so
                    // deleting either the Card or the Visit removes this row.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    // Unbounded text stored on each link.
                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // VisitCardID alone is the key. The three indexes below cover each foreign key
                    // column and are non-unique.
                    b.HasKey("VisitCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // One visitor across any number of visits. It holds two string identifiers, blacklist
            // state with date, reason and who set it, a delete flag and notes. Visits refer back
            // through their required VisitorID. VisitorFile refers to a Visitor through three
            // separate optional keys, one for each document role.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The two indexed string columns are nvarchar(450), not nvarchar(max). 450
                    // characters × 2 bytes = 900 bytes, the most a SQL Server index key can hold,
                    // while nvarchar(max) cannot be indexed at all.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // IsBlacklist is a required bit, while BlacklistDate, BlacklistReason and the
                    // two BlacklistedBy columns are nullable. The model does not require these
                    // columns to be set together.
                    b.Property<DateTime?>("BlacklistDate")
                        .HasColumnType("datetime");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserFullName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // No unique constraint is declared on this column. The index below is
                    // non-unique, so two visitors may hold the same value, and NULL is allowed.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    // Non-unique indexes on the two nvarchar(450) identifiers, so lookups by
                    // either one can use an index.
                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // Attaches a File to a Visit and, optionally, to a Visitor in one of three roles,
            // depending on which of NonDisclosureAgreementID, OtherDocumentID or TermsOfUseID is
            // set. The model does not require exactly one of the three to be set. None, one or
            // several may be non-null.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // FileID and VisitID are required, and both relationships cascade, so removing
                    // the File or the Visit removes this row.
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // The three role columns are nullable Guids that refer to Visitors, not to
                    // Files or LegalDocuments. Each has its own index below.
                    b.Property<Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // VisitorFileID alone is the key. The indexes below cover each of the five
                    // foreign key columns and are all non-unique.
                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationship section. File to LegalDocument is optional, and WithMany() has no name,
            // so LegalDocument has no collection of its files. No OnDelete is recorded, so the
            // default for optional relationships applies: the database takes no action, and EF
            // Core sets LegalDocumentID to NULL only on files it is tracking. Deleting a
            // LegalDocument still referenced by untracked files therefore fails the foreign key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Visit's two outgoing references: an optional photo File and the required owning
            // Visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Photo is optional and uses the same default delete behavior as above.
                    // Deleting a File still used as a photo fails in the database, unless the
                    // visits using it are tracked and EF Core first sets their PhotoID to NULL.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Visitor is required and cascading, and Visitor.Visits is the inverse
                    // collection. Deleting a Visitor deletes its Visits. Each deleted Visit then
                    // deletes its VisitCard and VisitorFile rows through their own VisitID
                    // cascades.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitCard's three references: an optional badge File, and the required Card and
            // Visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge is optional and not cascaded, and File has no collection of badges.
                    // Deleting a File used as a badge follows the same default behavior as Photo.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Card is required and cascading, with Card.VisitCards as the inverse
                    // collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Visit is required and cascading, with Visit.VisitCards as the inverse
                    // collection. With both cascades in place, a VisitCard row is deleted when
                    // either its Card or its Visit is deleted.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitorFile's five references: the required File and Visit, and three optional
            // Visitors.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // File is required and cascading, so deleting a File removes its VisitorFile
                    // rows. The Photo and Badge references from Visit and VisitCard do not
                    // cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The first of three optional relationships to Visitor, told apart by
                    // navigation name and by the Visitor collections NonDisclosureAgreements,
                    // OtherDocuments and TermsOfUses. None of them cascades, so deleting a Visitor
                    // removes VisitorFile rows only where they belong to one of that visitor's
                    // deleted visits.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    // Same pattern for the OtherDocuments role: optional and not cascaded.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // Same pattern for the TermsOfUses role: optional and not cascaded.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Visit is required and cascading, but WithMany() has no name, so Visit has no
                    // collection of its files. A visit's files are found by querying VisitorFiles
                    // on VisitID, which has its own index.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
