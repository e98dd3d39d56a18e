/*
 * Adds seven settings rows in the "visitor" group to the ConfigurationSystems key/value table, and
 * on rollback deletes exactly those rows by their (Group, Key) primary key. Up and Down mirror
 * each other: each row inserted in Up has one matching DeleteData call in Down, so adding or
 * dropping a setting means editing both methods and the seed list in BuildTargetModel together.
 * BuildTargetModel describes the whole entity model as it stands once Up has run, including every
 * seeded configuration row. EF Core reads that description, not the live entity classes, when it
 * needs this migration's view of the schema. No table or column is created, altered or dropped
 * here; only data changes.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute ties the migration to VMContext, and the Migration attribute gives
    /// the ID EF Core records in its history table once Up succeeds. EF Core sorts migrations by
    /// that ID to decide which to apply and in what order.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201021125914_AddSelfREgistrationCheckInConfiguration")]
    public class AddSelfREgistrationCheckInConfiguration : Migration
    {
        /// <summary>
        /// Runs when the database is moved forward past this migration. It issues a single
        /// multi-row insert and touches nothing else, so rows already in ConfigurationSystems keep
        /// their values.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each inner row lines up by position with the columns array: Group, Key,
            // AdditionalValue, Value. All seven rows store Value "1" with a null AdditionalValue,
            // and the code treats these strings as opaque values. Because (Group, Key) is the
            // primary key, the insert fails if any of these pairs already exists. For example, a
            // second ("visitor", "VisitorCheckInEnabled") row is rejected and the migration does
            // not complete. Other "visitor" keys that appear in the seed list but not here, such
            // as VisitorAdvAuthEnabled, are neither inserted by Up nor removed by Down.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "visitor", "VisitorAdvAuthDialogEnabled", null, "1" },
                    { "visitor", "VisitorCheckInCounterEnabled", null, "1" },
                    { "visitor", "VisitorCheckInCounterInfo", null, "1" },
                    { "visitor", "VisitorCheckInEnabled", null, "1" },
                    { "visitor", "VisitorCheckInHeader", null, "1" },
                    { "visitor", "VisitorCheckInSelfEnabled", null, "1" },
                    { "visitor", "VisitorCheckInSelfInfo", null, "1" }
                });
        }

        /// <summary>
        /// Runs when the database is rolled back below this migration and undoes Up row by row. It
        /// issues one DeleteData per inserted pair rather than one bulk delete, each matched on the
        /// full composite key. Rows the application has edited since Up are still removed, because
        /// matching uses only Group and Key, never Value.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both key columns are needed to pick out a single row. Key alone is not unique in
            // this table: for example, CanAssignmentCard exists under both "receptionist" and
            // "host".
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthDialogEnabled" });

            // Deletes the second inserted row. The pairs in Down follow the same order as the rows
            // in Up, which makes it easy to check that the two lists still match.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCheckInCounterEnabled" });

            // Deletes the counter-info row. The row is matched only on its (Group, Key) pair, so
            // its stored Value plays no part in the match.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCheckInCounterInfo" });

            // Deletes the VisitorCheckInEnabled row inserted by Up. No other row is affected,
            // including VisitorRegistrationWithVisitorId in the same group.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCheckInEnabled" });

            // Deletes the VisitorCheckInHeader row. Matching uses the same two-column key as every
            // other delete in Down.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCheckInHeader" });

            // Deletes the VisitorCheckInSelfEnabled row. If a new self check-in setting is added
            // to Up, it needs its own call like this one.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCheckInSelfEnabled" });

            // Deletes the last of the seven pairs inserted by Up. After this call, the "visitor"
            // keys that were seeded outside this migration are all that remain in that group.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCheckInSelfInfo" });
        }

        /// <summary>
        /// Describes the full model as it stands after this migration: every entity, column type,
        /// key, index, relationship and seed row, referenced by type-name strings rather than CLR
        /// types. EF Core compares the HasData seed rows across successive model descriptions to
        /// decide which rows later migrations insert, update or delete. So this seed list has to
        /// include the seven rows that Up adds, which it does under the "visitor" group.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Sets model-wide annotations. An identifier limit of 128 characters matches SQL
            // Server's maximum name length. IdentityColumn is the value generation strategy used
            // for integer keys, although every generated key in this model is a Guid.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Maps cards to the Cards table. Each card is keyed by its own Guid, and VisitCard
            // rows point back to it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd means a new Card gets its key value when it is added to
                    // the context, without the caller having to set it.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // With a single Guid key, any number of cards may share the same Number or
                    // ACECardID text, because nothing in this mapping makes those columns unique.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Maps the ConfigurationSystems table that Up and Down write to. It is a flat store of
            // string settings, grouped by Group and addressed by Key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at nvarchar(120) rather than nvarchar(max) because
                    // they form the primary key, and SQL Server cannot use max-length columns as
                    // index key columns.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key permits the same Key under different groups, but only one
                    // row per (Group, Key) pair. This is what lets the seed list set
                    // PersonalDataCapturePhoto to "1" for "receptionist" and "0" for "host".
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows written as anonymous objects. Value holds "1" or "0" as text, and
                    // AdditionalValue is set to "1" on only a few rows, such as
                    // BlacklistingReasonEnabled, PersonalDataLastName and VisitAccessProfile;
                    // elsewhere it is null. Many keys are repeated for the "receptionist" and
                    // "host" groups with different values. For example, the host rows set
                    // PersonalDataScanDocument, PersonalDataDocumentArea,
                    // PersonalDataDocumentAreaHeader and the three Signed keys to "0", where the
                    // receptionist copies hold "1". Editing a value here without a matching
                    // migration leaves the snapshot and the database out of step.
                    b.HasData(
                        new { Group = "general", Key = "ReceptionistFirstSave", Value = "0" },
                        new { Group = "receptionist", Key = "CanAssignmentCard", Value = "1" },
                        new { Group = "host", Key = "CanAssignmentCard", Value = "0" },
                        new { Group = "receptionist", Key = "BlacklistingEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCalloutText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingExemptCalloutText", Value = "1" },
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
                        new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogModaleText", Value = "1" },
                        new { Group = "general", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "general", Key = "IxdalinLogo", Value = "1" },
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
                        new { Group = "receptionist", Key = "PersonalDataOtherDocsSigned", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataTermsOfUseSigned", Value = "1" },
                        new { Group = "receptionist", Key = "VisitCurrentVisitArea", Value = "1" },
                        new { Group = "receptionist", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1" },
                        new { Group = "receptionist", Key = "VisitHost", Value = "1" },
                        new { Group = "receptionist", Key = "VisitExpectedArrival", Value = "1" },
                        new { Group = "receptionist", Key = "VisitExpectedDeparture", Value = "1" },
                        new { Group = "receptionist", Key = "VisitLocation", Value = "1" },
                        new { Group = "receptionist", Key = "VisitBaggage", Value = "1" },
                        new { Group = "receptionist", Key = "VisitReason", Value = "1" },
                        new { Group = "receptionist", Key = "VisitExtendedDoorOpeningTimes", Value = "1" },
                        new { Group = "receptionist", Key = "VisitAttendant", Value = "1" },
                        new { Group = "receptionist", Key = "VisitArrival", Value = "1" },
                        new { Group = "receptionist", Key = "VisitDeparture", Value = "1" },
                        new { Group = "receptionist", Key = "VisitNotes", Value = "1" },
                        new { Group = "receptionist", Key = "VisitVisitorCardsArea", Value = "1" },
                        new { Group = "receptionist", Key = "VisitVisitorCardsAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "VisitShowAllVisits", Value = "1" },
                        new { Group = "receptionist", Key = "VisitShowListedCards", Value = "1" },
                        new { Group = "host", Key = "PersonalDataPhoto", Value = "1" },
                        new { Group = "host", Key = "PersonalDataUploadPhoto", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCapturePhoto", Value = "0" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
                        new { Group = "host", Key = "PersonalDataScanDocument", Value = "0" },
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
                        new { Group = "host", Key = "PersonalDataDocumentArea", Value = "0" },
                        new { Group = "host", Key = "PersonalDataDocumentAreaHeader", Value = "0" },
                        new { Group = "host", Key = "PersonalDataNdaSigned", Value = "0" },
                        new { Group = "host", Key = "PersonalDataOtherDocsSigned", Value = "0" },
                        new { Group = "host", Key = "PersonalDataTermsOfUseSigned", Value = "0" },
                        new { Group = "host", Key = "VisitCurrentVisitArea", Value = "1" },
                        new { Group = "host", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
                        new { Group = "host", Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1" },
                        new { Group = "host", Key = "VisitHost", Value = "1" },
                        new { Group = "host", Key = "VisitExpectedArrival", Value = "1" },
                        new { Group = "host", Key = "VisitExpectedDeparture", Value = "1" },
                        new { Group = "host", Key = "VisitLocation", Value = "1" },
                        new { Group = "host", Key = "VisitBaggage", Value = "1" },
                        new { Group = "host", Key = "VisitReason", Value = "1" },
                        new { Group = "host", Key = "VisitExtendedDoorOpeningTimes", Value = "1" },
                        new { Group = "host", Key = "HostDashboard", Value = "1" },
                        new { Group = "host", Key = "HostPreRegistrationWithVisitorId", Value = "1" },
                        new { Group = "host", Key = "HostPreRegistrationWithoutVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthDialogEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthQuestion", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteTitle", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithoutVisitorId", Value = "1" }
                    );
                });

            // Maps per-language texts for the same (Group, Key) pairs. Nothing here declares a
            // foreign key to ConfigurationSystems, so a text row can exist without a matching
            // settings row.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a non-nullable bit, so every text row carries an explicit
                    // on/off flag next to its Value.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Adding Language to the key allows one row per language for each setting. For
                    // example, ("visitor", "VisitorCheckInHeader") can have one row per Language
                    // value, while a second row for the same language is rejected.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Maps stored file metadata. Visit photos, visit-card badges and visitor documents all
            // point to rows in this table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetime columns. A file row
                    // may have neither date set, and SQL Server's datetime type rounds times to
                    // about 3 ms.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so the largest value it can hold is 2,147,483,647,
                    // just under 2 GiB if it counts bytes.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // Maps a per-person copy of the configuration settings. Its columns match
            // ConfigurationSystems, with PersonID added to the key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is also limited to nvarchar(120) because it is part of the primary
                    // key.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // With PersonID in the key, each person can hold their own Value for every
                    // (Group, Key) pair without touching the shared ConfigurationSystems rows.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Maps a per-person copy of the language texts, in the same way that the preview
            // settings mirror ConfigurationSystems.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Four-part key: one text per setting, per language, per person. For example,
                    // two people can each hold a different value for the same Key in the same
                    // Language.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Maps a single visit. Each visit holds a snapshot of the visitor's personal,
            // document, host and attendant details, alongside its own status and timing fields.
            // Every visit belongs to exactly one Visitor through VisitorID.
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

                    // Non-nullable bit columns such as AdvancedAccessNeeded, ExtOpenTime,
                    // IsPreRegister and NdaSigned always hold true or false, never an unknown
                    // state.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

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

                    // CreationDate and UpdateDate are non-nullable datetime columns. SQL Server's
                    // datetime type starts at 1753, so an unset DateTime, which is year 1, cannot
                    // be stored in them.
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

                    // IsDelete is a required flag, while DeletedDate and DeletedUserID are
                    // nullable, so a row can record that it is deleted without recording when or
                    // by whom.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is the one nullable bit on Visit, so it has three states:
                    // true, false and null.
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

                    // PhotoID is an optional link to a File row. Its foreign key is configured
                    // further down, together with the other Visit relationships.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are required ints with no relationship
                    // configured in this model, so the database does not check them against any
                    // other table. The same holds for DocumentTypeID and GenderID.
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

                    // VisitorID is a required Guid. Every Visit row must reference an existing
                    // Visitor once the relationship below is in place.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // The key is VisitID, but extra indexes are declared on CreationDate and on
                    // both foreign-key columns. None of them is marked unique, so many visits can
                    // share a visitor, a photo or a creation time.
                    b.HasKey("VisitID");

                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // Maps the link between a visit and a physical card. Each link records when it was
            // created, whether it is active, a Layout string and an optional badge file.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is nullable, so a visit card can exist without a badge file. CardID
                    // and VisitID are non-nullable and must always be set.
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

                    // Its own Guid key means the same Card and Visit pair may be linked more than
                    // once. Nothing here makes (CardID, VisitID) unique.
                    b.HasKey("VisitCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Maps visitors. A visitor is the long-lived person record that visits, and the three
            // kinds of signed-document file links, hang off. It also carries blacklist details and
            // its own IsDelete flag.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEVisitorID and UniqueID use nvarchar(450) rather than max because they are
                    // indexed. SQL Server allows at most 900 bytes in an index key, and nvarchar
                    // takes 2 bytes per character, so 450 characters is the largest length that
                    // fits.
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

                    // UniqueID is indexed but not marked unique, so the database itself accepts
                    // two visitors with the same UniqueID.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // Maps the link between files and visits or visitors. Each row must point to one File
            // and one Visit, and can also point to a Visitor through up to three optional columns.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // Which of the three nullable Visitor columns is set decides which collection
                    // on Visitor the file shows up in: NonDisclosureAgreements, OtherDocuments or
                    // TermsOfUses. Nothing here stops more than one of them, or none of them,
                    // being set.
                    b.Property<Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // This second Entity block for Visit adds only its relationships. It is kept apart
            // from the property block above so that every entity type is declared before any
            // foreign key refers to it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // WithMany() with no argument means File has no navigation back to visits. No
                    // cascade is declared for this optional key, so deleting a File does not
                    // delete the Visit that uses it as a photo.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Required with cascade delete: deleting a Visitor deletes all of that
                    // visitor's Visits. The delete then carries on through the cascades on
                    // VisitCard.VisitID and VisitorFile.VisitID below. For example, removing one
                    // visitor with two visits and three visit cards removes all five rows.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Relationships for VisitCard, linking it to its badge file, its card and its visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card cascades to every VisitCard that references it. The Card's
                    // VisitCards collection is the inverse side of this link.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit cascades to its VisitCards, so no visit-card row can
                    // outlive its visit.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Relationships for VisitorFile. It has two required links with cascade delete and
            // three optional links to Visitor without cascade.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File cascades to the VisitorFile rows that point to it, so a
                    // removed file leaves no link rows behind.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Three separate optional relationships to the same Visitor table, each with
                    // its own foreign-key column and its own inverse collection. None of them
                    // declares a cascade, so these links alone do not delete VisitorFile rows when
                    // a visitor is removed.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Required link to Visit with cascade delete and no inverse navigation. This
                    // cascade is the route by which deleting a visitor, through its visits, also
                    // removes the related VisitorFile rows.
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
