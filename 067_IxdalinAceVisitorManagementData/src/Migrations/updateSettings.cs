/*
 * Moves seed rows in the ConfigurationSystems table forward and back as one Entity Framework Core
 * migration. Up deletes the row keyed ("visitor", "VisitDeparture") and inserts two "visitor" rows
 * keyed "PersonalDataCapturePhoto" and "VisitExpectedDeparture", and Down undoes exactly those
 * three changes. BuildTargetModel describes the whole model, seed data included, as it stands once
 * Up has run. The migrator calls Up when applying and Down when reverting. The migrator reads the
 * target model to find column types for the data operations, so the seed rows in it must agree
 * with what Up produces. None of the three methods keeps state between calls.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds the migration to VMContext so the tools list it only for that context. The Migration
    /// attribute gives the ID string, and Entity Framework sorts migrations by ordinal comparison
    /// of these IDs to decide which ones to apply. Renaming the ID makes an already-applied
    /// database see this as a new, unapplied migration, because the history table stores the ID.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201106104639_updateSettings")]
    public class updateSettings : Migration
    {
        /// <summary>
        /// Runs three data operations against the composite primary key (Group, Key) declared
        /// further down. The deleted key and the two inserted keys differ, so their order does not
        /// change the result. Each insert fails with a primary-key violation if a row with that
        /// Group and Key already exists, for example one added by hand before this migration ran.
        /// Nothing here touches the "receptionist" or "host" rows that share these Key values,
        /// because Group is part of the key.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // keyColumns and keyValues pair up by position, so "visitor" is matched against Group
            // and "VisitDeparture" against Key. The delete removes one row at most, because the
            // pair forms the primary key. The same Key under "receptionist" stays, as the seed
            // data below shows.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitDeparture" });

            // columns and values also pair by position: Group = "visitor", Key =
            // "PersonalDataCapturePhoto", AdditionalValue = null, Value = "1". AdditionalValue is
            // nvarchar(max) with no required flag, so the null is accepted. The Value is stored as
            // text, not as a number or bit.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "PersonalDataCapturePhoto", null, "1" });

            // Adds the "visitor" copy of a Key that already exists under "receptionist" and
            // "host". The seed list in BuildTargetModel ends with this same row, so the model and
            // the database agree after Up.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "VisitExpectedDeparture", null, "1" });
        }

        /// <summary>
        /// Reverses Up by removing the two inserted rows and then putting back the deleted one. Any
        /// Value or AdditionalValue edited at runtime on the two inserted rows is lost. The
        /// restored row gets the fixed Value "1" and a null AdditionalValue, not whatever it held
        /// before Up ran.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Deletes by the full (Group, Key) pair, so only the "visitor" row goes; the
            // "receptionist" and "host" rows with Key "PersonalDataCapturePhoto" remain.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "PersonalDataCapturePhoto" });

            // Same pattern for the second row added by Up; "receptionist" and "host" keep their
            // "VisitExpectedDeparture" rows.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitExpectedDeparture" });

            // Reinserts the row that Up removed, with the values hard-coded here. The insert fails
            // on the primary key if a ("visitor", "VisitDeparture") row was created again after Up
            // ran.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "VisitDeparture", null, "1" });
        }

        /// <summary>
        /// Describes every entity, key, index, relationship and seed row of the model after this
        /// migration. Entity Framework builds the migration's TargetModel from it. When SQL is
        /// generated for Up, the column types of the untyped InsertData and DeleteData calls are
        /// taken from this model, for example nvarchar(120) for Group and Key. For Down, the
        /// previous migration's target model is used instead.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide annotations. MaxIdentifierLength 128 makes generated names for keys,
            // indexes and foreign keys fit SQL Server's 128-character identifier limit. The
            // IdentityColumn strategy applies to integer keys generated on add; every generated
            // key in this model is a Guid, so it does not change any column here.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card has a Guid key generated on add and two nvarchar(max) text columns. Neither
            // text column is indexed; an nvarchar(max) column cannot be an index key column in SQL
            // Server.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // A Guid key with ValueGeneratedOnAdd gets its value from Entity Framework
                    // when the entity is added, unless the caller sets one; the column has no
                    // database default.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // Single-column primary key. Other tables point at it through
                    // VisitCard.CardID, which is declared at the end of this method.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // ConfigurationSystem holds one setting per (Group, Key) pair, with text columns Value
            // and AdditionalValue. This is the table that Up and Down change.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are nvarchar(120), so the two-column key is at most 2 × 120 ×
                    // 2 bytes = 480 bytes. That is within SQL Server's index key size limit, which
                    // nvarchar(max) would not be.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue has no IsRequired call and is a reference type, so it is
                    // nullable. Most seed rows leave it null, and a few set it to "1".
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Composite primary key: the same Key may appear once under each Group. For
                    // example, "PersonalDataCapturePhoto" exists under "receptionist", "host" and
                    // "visitor" as three separate rows.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows that Entity Framework owns. A later migration compares this list
                    // with its own and emits InsertData, UpdateData or DeleteData for each row
                    // that differs; that is how Up above came to hold one delete and two inserts.
                    // Each row is an anonymous object whose property names must match the
                    // entity's. AdditionalValue is written as (string)null because C# cannot infer
                    // an anonymous-type member's type from a bare null. Values are the strings "1"
                    // or "0", stored as text.
                    b.HasData(
                        new { Group = "general", Key = "ReceptionistFirstSave", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "receptionist", Key = "CanAssignmentCard", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "CanAssignmentCard", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "receptionist", Key = "BlacklistingEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCalloutText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingExemptCalloutText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingBlacklistedBy", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCanRemove", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCanExempt", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonEnabled", AdditionalValue = "1", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogHintText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogLableText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogModaleText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogTextField", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingSuccessDialogEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingSuccessDialogModaleText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingWarningDialogEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingWarningDialogModaleText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogModaleText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogModaleText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "general", Key = "IxdalinSupergraphic", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "general", Key = "IxdalinLogo", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataPhoto", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataUploadPhoto", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCapturePhoto", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataIdentityDocumentArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataIdentityDocumentAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataScanDocument", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocument", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNationality", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfIssue", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfExpiry", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGeneralInformationArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGeneralInformationAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataTitle", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGender", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataFirstName", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataLastName", AdditionalValue = "1", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCompany", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfBirth", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataLicensePlateNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataStreetAndNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataZipCode", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCity", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCountry", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataPhoneNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataEmail", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNotes", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNdaSigned", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataOtherDocsSigned", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataTermsOfUseSigned", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitCurrentVisitArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitCurrentVisitAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitAccessProfile", AdditionalValue = "1", Value = "1" },
                        new { Group = "receptionist", Key = "VisitHost", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitExpectedArrival", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitExpectedDeparture", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitLocation", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitBaggage", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitReason", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitExtendedDoorOpeningTimes", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitAttendant", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitArrival", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitDeparture", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitNotes", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitVisitorCardsArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitVisitorCardsAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitShowAllVisits", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "receptionist", Key = "VisitShowListedCards", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataPhoto", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataUploadPhoto", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataCapturePhoto", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataScanDocument", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "host", Key = "PersonalDataDocument", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocumentNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataNationality", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfIssue", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfExpiry", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataGeneralInformationArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataGeneralInformationAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataTitle", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataGender", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataFirstName", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataLastName", AdditionalValue = "1", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCompany", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfBirth", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataLicensePlateNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataStreetAndNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataZipCode", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataCity", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataCountry", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataPhoneNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataEmail", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataNotes", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocumentArea", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "host", Key = "PersonalDataDocumentAreaHeader", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "host", Key = "PersonalDataNdaSigned", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "host", Key = "PersonalDataOtherDocsSigned", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "host", Key = "PersonalDataTermsOfUseSigned", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "host", Key = "VisitCurrentVisitArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitCurrentVisitAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitAccessProfile", AdditionalValue = "1", Value = "1" },
                        new { Group = "host", Key = "VisitHost", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitExpectedArrival", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitExpectedDeparture", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitLocation", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitBaggage", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitReason", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "VisitExtendedDoorOpeningTimes", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "HostDashboard", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "HostPreRegistrationWithVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "host", Key = "HostPreRegistrationWithoutVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthDialogEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthQuestion", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteTitle", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteHelpText", AdditionalValue = (string)null, Value = "0" },
                        new { Group = "visitor", Key = "VisitorScanOptionEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionTitle", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionScanBtnHelpText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionManualEnterHelpText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterInfo", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfInfo", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthCallout", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthEnabled", AdditionalValue = "1", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthInfo", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistEnabled", AdditionalValue = "1", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistCallout", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistInfo", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionVisitorEnabled", AdditionalValue = "1", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionCheckInCallout", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionCheckInInfo", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeCallout", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeBadgeReception", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeGoodDay", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeInfo", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbye", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyePrintoutReception", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoNextButtonHover", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCapturePhoto", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDADialogEnabled", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeaderHelp", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANextButtonHover", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteHelpText", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteTitle", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDASigningHeaderHelp", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeaderLink", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDASignature", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithoutVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorWelcome", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorEnterYourVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorNeedHelp", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataIdentityDocumentArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataIdentityDocumentAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataScanDocument", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocument", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocumentNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataAcceptTermsOfUse", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataNationality", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfIssue", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfExpiry", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGeneralInformationArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGeneralInformationAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataTitle", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGender", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataVisitorId", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataFirstName", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataLastName", AdditionalValue = "1", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCompany", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfBirth", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataLicensePlateNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataStreetAndNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataZipCode", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCity", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCountry", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataContactInformationArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataContactInformationAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataPhoneNumber", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataEmail", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorVisitDetailsArea", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitorVisitDetailsAreaHeader", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitReason", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitBaggage", AdditionalValue = (string)null, Value = "1" },
                        new { Group = "visitor", Key = "VisitExpectedDeparture", AdditionalValue = (string)null, Value = "1" }
                    );
                });

            // ConfigurationSystemText keys a text row by Group, Key and Language, so each setting
            // can carry one text per language. It has no seed data, and no foreign key to
            // ConfigurationSystems is declared, so the database does not force a matching setting
            // row to exist.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is limited to 50 characters. With Group and Key at 120 each, the
                    // three-part key is at most (120 + 120 + 50) × 2 = 580 bytes.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // A non-nullable bool maps to a NOT NULL bit column, so every row must state
                    // IsEnabled, unlike the nullable text Value.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-part primary key: adding a second row for the same Group, Key and
                    // Language fails.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // File stores metadata for an item: content type, original name, path, size and dates.
            // It may point at a LegalDocument through a nullable foreign key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate use SQL Server datetime, which rounds times
                    // to increments of .000, .003 or .007 seconds. A DateTime read back can
                    // therefore differ slightly from the one written.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    // Nullable, so a File can exist without a LegalDocument; the relationship is
                    // configured in the block near the end.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit signed int, so the largest storable value is 2,147,483,647.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // Index on the foreign key column, which Entity Framework creates by
                    // convention for each foreign key.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocument holds a named, versioned document with a type number and an
            // active-version flag. Files refer to it; it refers to nothing.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Non-nullable here, unlike File.CreationDate, so every LegalDocument row must
                    // carry a creation time.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // LegalDocumentTypeID is a plain NOT NULL int with no foreign key, so the
                    // database accepts any integer.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is text, so versions compare as strings in queries: "10" sorts
                    // before "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // PreviewConfigurationSystem has the same columns as ConfigurationSystem plus PersonID
            // in the key, so each PersonID can hold its own row for any (Group, Key). No seed data
            // or foreign key ties it to ConfigurationSystems.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is part of the primary key, so it is NOT NULL and limited to 120
                    // characters like Group and Key. The three-part key is at most 720 bytes.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // A row is identified only by all three parts; the same (Group, Key) can exist
                    // once for each PersonID.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // PreviewConfigurationSystemText mirrors ConfigurationSystemText with PersonID added.
            // Its four-part key allows one text per Group, Key, Language and PersonID.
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

                    // Four-part key of at most (120 + 120 + 50 + 120) × 2 = 820 bytes. That is
                    // within SQL Server's 900-byte limit for clustered index keys, which a primary
                    // key gets by default.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Visit is the widest table. It holds personal, document, host, attendant, timing,
            // status and audit columns for one visit and refers to one Visitor and to an optional
            // photo File. Most text columns are nvarchar(max) and nullable. Only the columns
            // mapped from non-nullable value types are NOT NULL: bools, DateTimes, ints and Guids.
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

                    // Non-nullable bools such as AdvancedAccessNeeded, ExtOpenTime, IsDelete,
                    // NdaSigned and TermsOfUseSigned must be given a value on every insert.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable, so a visit row can exist before either
                    // time is set. ExpArrival and ExpDeparture follow the same rule.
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

                    // CreationDate and UpdateDate are NOT NULL datetimes; CreationDate is also
                    // indexed below for range or ordering queries.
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

                    // GenderID and DocumentTypeID are nullable ints with no foreign key, so the
                    // database allows null or any integer.
                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // IsDelete is a NOT NULL flag stored alongside DeletedDate and DeletedUserID,
                    // which are nullable; setting the flag does not remove the row.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is a nullable bool, so it has three states (null, false,
                    // true), unlike the two-state IsDelete above.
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

                    // PhotoID is nullable and refers to a File through the "Photo" relationship
                    // declared near the end; a Visit may have no photo.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are NOT NULL ints with no foreign key, so
                    // the allowed status numbers are not checked by the database.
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

                    // VisitorID is a NOT NULL Guid. The required relationship below makes it a
                    // foreign key to Visitors with cascade delete.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // WasAppliedRetentionPolicy is a NOT NULL bit; it is stored per visit, not per
                    // visitor.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // Primary key plus three non-unique indexes: CreationDate for lookups by time,
                    // and PhotoID and VisitorID for the two foreign keys.
                    b.HasKey("VisitID");

                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // VisitCard links one Visit to one Card and may also refer to a badge File.
            // CreationDate, IsActive and Layout are stored on the link itself.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is nullable, so a VisitCard can exist without a badge File. CardID
                    // and VisitID are NOT NULL and required below.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    // IsActive is a NOT NULL bit; no unique index stops one Card from having
                    // several active VisitCard rows.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    // One index for each foreign key column: BadgeID, CardID and VisitID.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Visitor holds identity and blacklist data for one person and is the parent of Visits
            // and of three optional VisitorFile links. Its two lookup columns are indexed.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEVisitorID and UniqueID are nvarchar(450) rather than nvarchar(max) so
                    // they can be index keys. 450 characters × 2 bytes = 900 bytes, which is SQL
                    // Server's clustered index key limit.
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

                    // IsBlacklist is a NOT NULL flag. BlacklistDate, BlacklistReason and the two
                    // blacklisted-by columns are nullable and can be empty whichever way the flag
                    // is set; the database does not tie them together.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    // Both indexes are non-unique (no IsUnique call), so two Visitor rows may
                    // share an ACEVisitorID or a UniqueID.
                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // VisitorFile attaches a File to a Visit and may also point at a Visitor through any
            // of three nullable columns. Each column maps to a different collection on Visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // FileID and VisitID are NOT NULL and required with cascade delete below. The
                    // three Visitor references are nullable and have no OnDelete.
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Primary key and one index for each of the five foreign key columns.
                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared after all entities so both ends exist when each foreign
            // key is set up. This is an optional link from File to LegalDocument with no inverse
            // collection. No OnDelete is given, so Entity Framework uses its default for optional
            // relationships, ClientSetNull: the database constraint does not cascade, and Entity
            // Framework sets LegalDocumentID to null only on tracked Files when a LegalDocument is
            // deleted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Visit has two foreign keys: an optional "Photo" File with no inverse, and a required
            // "Visitor" that lists its Visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Optional with no OnDelete, so deleting a File that is some Visit's photo is
                    // blocked by the database unless those Visits are tracked and Entity Framework
                    // first sets PhotoID to null.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Required and cascading. Deleting a Visitor deletes its Visits, and through
                    // the cascades declared below their VisitCards and VisitorFiles go too, in the
                    // chain Visitor → Visit → VisitCard and Visitor → Visit → VisitorFile.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitCard refers to an optional badge File, a required Card and a required Visit.
            // Only the two required relationships cascade.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Optional with no inverse and no OnDelete, so removing a badge File does not
                    // remove the VisitCard. The database blocks the File delete while a row still
                    // points at it, unless Entity Framework nulls BadgeID on tracked rows first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card deletes every VisitCard that uses it; Card exposes them as
                    // its VisitCards collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit deletes its VisitCards. Together with the Visitor cascade
                    // above, a Visitor delete removes its VisitCards through their Visits; the
                    // Cards themselves stay.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitorFile has two required, cascading parents, File and Visit, and three optional
            // Visitor parents that do not cascade.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Required with cascade and no inverse collection on File: deleting a File
                    // deletes each VisitorFile that uses it, but the deleted rows' Visits and
                    // Visitors stay.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // One of three separate relationships from VisitorFile to Visitor. Each uses
                    // its own foreign key column and its own inverse collection name on Visitor:
                    // NonDisclosureAgreements, OtherDocuments and TermsOfUses. A single
                    // VisitorFile row can fill any, all or none of the three columns.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    // Optional with no OnDelete, like the one above, so the ClientSetNull default
                    // applies.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // Third optional Visitor link; a Visitor lists these rows in TermsOfUses.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Required and cascading, with no inverse collection on Visit. Deleting a
                    // Visit deletes its VisitorFile rows, but the Files they refer to stay.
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
