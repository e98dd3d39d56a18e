/*
 * Renames two host-group configuration keys and adds a third in the ConfigurationSystems table,
 * and records the entity model the visitor management context has once that change is applied. Up
 * deletes the rows keyed ("host", "VisitDepature") and ("host", "VisitDepatureTime") and inserts
 * rows under "VisitDeparture", "VisitDepartureTime" and "VisitExtendedDoorOpeningTimes", each with
 * Value "1" and a null AdditionalValue. Down undoes exactly those row changes. BuildTargetModel
 * declares the tables, keys, indexes, seed rows and relationships that EF Core treats as this
 * migration's target model. The methods share no state; EF Core calls Up when migrating forward
 * past this migration and Down when migrating back before it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to VMContext, so it only runs for that context.
    /// The Migration attribute supplies the id that EF Core sorts migrations by and records in its
    /// history table once Up has run, so that id must stay unique and unchanged after deployment.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20200922121230_AddVisitExtendedDoorOpeningTimes")]
    public class AddVisitExtendedDoorOpeningTimes : Migration
    {
        /// <summary>
        /// Performs only data changes, with no schema changes. The ConfigurationSystems table is
        /// keyed on Group plus Key, so each row is addressed by that pair throughout.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Removes the row stored under the key spelled "VisitDepature". Both key columns are
            // given, so only the "host" row with that key is touched; rows with the same Key in
            // other groups stay.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDepature" });

            // Same as above for the time setting, so no row under the old "VisitDepatureTime"
            // spelling is left alongside its replacement.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDepatureTime" });

            // Adds the replacement for the deleted departure row. Any value the old row held is
            // not carried over: the new row always starts at "1". Because Group and Key form the
            // primary key, this insert fails if a ("host", "VisitDeparture") row is already
            // present.
            migrationBuilder.InsertData(
                 table: "ConfigurationSystems",
                 columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                 values: new object[] { "host", "VisitDeparture", null, "1" });

            // Replacement for the deleted time row, again reset to "1" rather than copied from the
            // row removed above.
            migrationBuilder.InsertData(
                 table: "ConfigurationSystems",
                 columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                 values: new object[] { "host", "VisitDepartureTime", null, "1" });

            // The one setting this migration adds rather than renames. AdditionalValue is
            // explicitly null, matching the seed rows below that leave AdditionalValue out.
            migrationBuilder.InsertData(
                 table: "ConfigurationSystems",
                 columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                 values: new object[] { "host", "VisitExtendedDoorOpeningTimes", null, "1" });
        }

        /// <summary>
        /// Mirrors Up in reverse: the three rows Up inserted are removed, then the two rows Up
        /// deleted are put back. Values the renamed rows held while this migration was applied are
        /// lost; the restored rows come back with "1".
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {

            // Removes the renamed departure row inserted by Up; if it was already deleted, the
            // DELETE simply matches nothing.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDeparture" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDepartureTime" });

            // Removes the new extended-door-opening setting, which has no counterpart before this
            // migration.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitExtendedDoorOpeningTimes" });

            // Restores the departure row under its earlier "VisitDepature" spelling so code
            // reading that key after a rollback finds it again.
            migrationBuilder.InsertData(
                 table: "ConfigurationSystems",
                 columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                 values: new object[] { "host", "VisitDepature", null, "1" });

            // Restores the time row under the earlier "VisitDepatureTime" spelling, with the same
            // fixed "1" value.
            migrationBuilder.InsertData(
                 table: "ConfigurationSystems",
                 columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                 values: new object[] { "host", "VisitDepatureTime", null, "1" });
        }

        /// <summary>
        /// Describes the full model after Up. Entity types are named by string rather than by CLR
        /// type, so this description stays as it is even if the model classes are later renamed or
        /// changed.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The identifier limit of 128 is SQL Server's maximum name length. The IdentityColumn
            // strategy only matters for integer keys; every key declared here is a Guid or a
            // string.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Cards stores a card number and an external card id as unbounded strings; VisitCards
            // links each card to visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd means EF Core supplies the Guid when a Card is added
                    // without one; the SQL Server provider does this on the client with sequential
                    // Guids.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Key/value settings grouped by audience ("receptionist", "host", "visitor"). The seed
            // data here must match what Up leaves in the table, or the next model change would
            // produce further insert or delete steps.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Both key columns are capped at 120 characters so they can form an index key:
                    // 240 characters at 2 bytes each is 480 bytes, inside SQL Server's 900-byte
                    // key limit.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Nullable and unbounded; among the seed rows only a few set it, the rest
                    // store null.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Composite key: the same Key may appear once per Group, as "IxdalinLogo" and
                    // "PersonalDataPhoto" do for several groups.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Anonymous objects must give both key properties; properties they leave out,
                    // here AdditionalValue on most rows, are seeded as null. The last "host"
                    // entries include the two renamed keys and the new extended-door-opening key
                    // that Up inserts.
                    b.HasData(
                        new { Group = "receptionist", Key = "ReceptionistFirstSave", Value = "0" },
                        new { Group = "receptionist", Key = "BlacklistingEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCalloutText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingBlacklistedBy", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCanRemove", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCanExempt", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogHintText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogLableText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogTextField", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingSuccessDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingSuccessDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingWarningDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingWarningDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "host", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "visitor", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "receptionist", Key = "IxdalinLogo", Value = "1" },
                        new { Group = "host", Key = "IxdalinLogo", Value = "1" },
                        new { Group = "visitor", Key = "IxdalinLogo", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataPhoto", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataUploadPhoto", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCapturePhoto", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataScanDocument", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocument", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNationality", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfIssue", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfExpiry", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGeneralInformationArea", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataTitle", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGender", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataVisitorId", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataFirstName", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCompany", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfBirth", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataLicensePlateNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataStreetAndNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataZipCode", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCity", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCountry", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataPhoneNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataEmail", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNotes", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentArea", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNdaSigned", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataTermsOfUseSigned", Value = "1" },
                        new { Group = "host", Key = "PersonalDataPhoto", Value = "1" },
                        new { Group = "host", Key = "PersonalDataUploadPhoto", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCapturePhoto", Value = "1" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
                        new { Group = "host", Key = "PersonalDataScanDocument", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocument", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocumentNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataNationality", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfIssue", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfExpiry", Value = "1" },
                        new { Group = "host", Key = "PersonalDataGeneralInformationArea", Value = "1" },
                        new { Group = "host", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
                        new { Group = "host", Key = "PersonalDataTitle", Value = "1" },
                        new { Group = "host", Key = "PersonalDataGender", Value = "1" },
                        new { Group = "host", Key = "PersonalDataVisitorId", Value = "1" },
                        new { Group = "host", Key = "PersonalDataFirstName", Value = "1" },
                        new { Group = "host", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
                        new { Group = "host", Key = "PersonalDataCompany", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfBirth", Value = "1" },
                        new { Group = "host", Key = "PersonalDataLicensePlateNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataStreetAndNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataZipCode", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCity", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCountry", Value = "1" },
                        new { Group = "host", Key = "PersonalDataPhoneNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataEmail", Value = "1" },
                        new { Group = "host", Key = "PersonalDataNotes", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocumentArea", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocumentAreaHeader", Value = "1" },
                        new { Group = "host", Key = "PersonalDataNdaSigned", Value = "1" },
                        new { Group = "host", Key = "PersonalDataTermsOfUseSigned", Value = "1" },
                        new { Group = "host", Key = "VisitVisitDetailArea", Value = "1" },
                        new { Group = "host", Key = "Visit_VisitDetailAreaHeader", Value = "1" },
                        new { Group = "host", Key = "VisitAccessProfile", Value = "1" },
                        new { Group = "host", Key = "VisitHost", Value = "1" },
                        new { Group = "host", Key = "VisitExpectedArrival", Value = "1" },
                        new { Group = "host", Key = "VisitDeparture", Value = "1" },
                        new { Group = "host", Key = "VisitExpectedArrivalTime", Value = "1" },
                        new { Group = "host", Key = "VisitDepartureTime", Value = "1" },
                        new { Group = "host", Key = "VisitLocation", Value = "1" },
                        new { Group = "host", Key = "VisitBaggage", Value = "1" },
                        new { Group = "host", Key = "VisitReason", Value = "1" },
                        new { Group = "host", Key = "VisitExtendedDoorOpeningTimes", Value = "1" }
                     );
                });

            // Per-language texts for the same Group/Key settings. It has no foreign key to
            // ConfigurationSystems, so a text row can exist without a matching setting.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language completes the key, so each setting can hold one text per language:
                    // 120 + 120 + 50 = 290 characters, or 580 bytes, for the key.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // A non-nullable bool, so a row that does not set it is stored as false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Stored file metadata. Visits use it as a photo, VisitCards as a badge, and
            // VisitorFiles as an attached document.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // Uses SQL Server datetime, not datetime2, which has a narrower range and
                    // rounds to about 3 milliseconds; the same holds for every date column in this
                    // model.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // A 32-bit int, so a size above int.MaxValue (2,147,483,647) cannot be stored
                    // in this column.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // One visit per row, holding the visitor's personal data as entered for that visit
            // together with host, attendant, schedule, status and soft-delete fields.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AdditionalLastName")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable bools such as this one, NdaSigned and TermsOfUseSigned get
                    // false when not set, so "not answered" cannot be told apart from "no".
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable, so a visit can exist before either is
                    // recorded; ExpArrival and ExpDeparture hold the planned times separately.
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

                    // Required and indexed, so filtering or sorting visits by creation time can
                    // use the index on this column.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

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

                    // Document type and gender are stored as plain nullable ints with no foreign
                    // key declared in this model.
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

                    // Stored as a non-nullable bit, so it defaults to false.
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

                    // Soft-delete flag together with DeletedDate and DeletedUserID; the row itself
                    // stays in the table.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // Nullable bool, so null, false and true are three distinct states.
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

                    // Optional link to a Files row; it is indexed and has a relationship declared
                    // further below.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // Approval and in/out statuses are required ints without declared lookup
                    // tables, so unset values are stored as 0.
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

                    b.Property<DateTime>("UpdateDate")
                        .HasColumnType("datetime");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // Required foreign key to Visitors; because of the cascade declared below,
                    // deleting a visitor removes their visits.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // The three indexes below cover the creation-time column and both foreign
                    // keys, PhotoID and VisitorID.
                    b.HasKey("VisitID");

                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // Join rows between Visits and Cards, with an optional badge file, a layout string and
            // an active flag.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Optional, unlike CardID and VisitID which are required Guids.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Each join row has its own Guid key, so the same card and visit pair can
                    // appear in more than one row; no unique index prevents it.
                    b.HasKey("VisitCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // The person across visits, with blacklist fields and external identifiers.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Bounded to 450 characters, unlike the other strings, because it is indexed:
                    // 450 characters at 2 bytes each is exactly SQL Server's 900-byte index key
                    // limit, and nvarchar(max) cannot be an index key.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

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

                    // Same 450-character bound for the same reason; the index on it is not unique,
                    // so duplicate values are allowed.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // Links a file to a visit and, through one of three optional foreign keys, to a
            // visitor as a non-disclosure agreement, terms of use or other document.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // These three nullable Guids each point to Visitors; a row normally sets the
                    // one that names its document kind, but nothing in the model stops several or
                    // none from being set.
                    b.Property<Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Every foreign key column of this table is indexed in the lines below.
                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared in a separate block after all entities, so every entity
            // they reference has already been defined.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Optional many-to-one to Files with no navigation back from File; no delete
                    // behavior is set here.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Required and cascading: deleting a Visitor deletes its Visits, which in turn
                    // cascades to their VisitCards and VisitorFiles.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Optional badge file, with no collection on File pointing back.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card deletes every VisitCard that uses it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit deletes its VisitCards; together with the Visitor cascade
                    // above, removing a visitor reaches these rows through two steps.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Required and cascading, so deleting a Files row removes the VisitorFile rows
                    // that reference it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Optional link to Visitor exposed on the visitor side as
                    // NonDisclosureAgreements; the next two follow the same pattern with their own
                    // collections.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Required and cascading with no navigation on Visit, so a visit's files are
                    // found by querying VisitorFiles on VisitID.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
