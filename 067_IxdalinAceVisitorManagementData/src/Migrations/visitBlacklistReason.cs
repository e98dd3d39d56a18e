/*
 * Adds a nullable free-text BlacklistReason column to the Visits table, and removes it again when
 * the migration is rolled back. EF Core runs Up when the database moves forward past this
 * migration and Down when it moves back below it. The two must stay exact inverses, so that
 * applying and then reverting leaves the schema as it was, apart from any reason text lost on the
 * way back. BuildTargetModel runs no SQL. It describes each table, key, index, seed row and
 * relationship as EF Core should see them once Up has been applied.
 */
using System;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds this migration to VMContext. EF Core orders migrations by the identifier in the
    /// Migration attribute and writes that identifier to the migrations history table once Up has
    /// run. A database whose history already holds it skips this migration. If the string were
    /// changed, such a database would treat the migration as new and try to add the column a second
    /// time.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201209121156_visitBlacklistReason")]
    public class visitBlacklistReason : Migration
    {
        /// <summary>
        /// Moves the schema forward by adding one column only. It does not fill the column for
        /// existing visits, and it does not touch the Visitors table, which already has a
        /// BlacklistReason of its own in the model below. Rows that exist when this runs read NULL
        /// in the new column.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No type or maxLength is passed, so on SQL Server the string becomes nvarchar(max),
            // matching the BlacklistReason property of Visit in the target model. Because the
            // column is nullable, existing rows can simply hold NULL and no default value has to
            // be supplied for them.
            migrationBuilder.AddColumn<string>(
                name: "BlacklistReason",
                table: "Visits",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up and must undo exactly what Up did, nothing more, so that migrating back to
        /// the previous migration restores the earlier Visits schema.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column deletes every reason stored on a visit. Running Up again
            // recreates the column empty, so the text cannot be brought back by migrating forward.
            // The BlacklistReason column on Visitors is left untouched.
            migrationBuilder.DropColumn(
                name: "BlacklistReason",
                table: "Visits");
        }

        /// <summary>
        /// Describes the whole model as it stands after this migration, including tables that Up
        /// never touches. EF Core reads this description through the migration's TargetModel.
        /// Editing it alters no table; it only changes what EF Core believes the schema to be at
        /// this point in the history.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // IdentityColumn is the SQL Server value generation strategy for integer keys
            // generated on add. Every key in this model is either a Guid or a composite of
            // strings, so no IDENTITY column results from it here. MaxIdentifierLength 128 is SQL
            // Server's limit on object names, and EF Core keeps the constraint and index names it
            // builds within that limit.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card is the principal of the VisitCard relationship configured in the relationship
            // section further down. Deleting a Card cascades to its VisitCard rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // A Guid key marked ValueGeneratedOnAdd is filled in by EF Core when an entity
                    // is added with an empty Guid, so callers need not set it. A key that is
                    // already set is kept as it is.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Strings with no length limit map to nvarchar(max). SQL Server does not
                    // accept that type as an index key column, so none of these three columns
                    // could be indexed without first being given a length.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // Only CardID identifies a card. Number and the other strings are not unique
                    // in the database, so two cards may share a Number.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Holds one configuration entry per Group and Key pair. Value and AdditionalValue are
            // stored as text, so a reader has to parse the string itself. The seed below uses only
            // "0" or "1" for Value, and only "1" where it sets AdditionalValue.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key form the primary key and are each capped at 120 characters.
                    // nvarchar takes two bytes per character, so the key is at most 2 × 120 + 2 ×
                    // 120 = 480 bytes, well inside SQL Server's 900-byte limit for a clustered
                    // key.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // A Key longer than 120 characters fails at the database with a truncation
                    // error when it is saved. EF Core does not shorten the string itself.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is nullable and has no default. Seed rows that leave it out
                    // are stored with NULL, not with an empty string.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Because the key is composite, the same Key may appear once in each Group, as
                    // CanAssignmentCard does for both receptionist and host below. It can never
                    // appear twice within one Group.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows are anonymous objects matched to properties by name, and EF Core
                    // rejects a seed property that does not exist on the entity. Each Group and
                    // Key pair must be distinct, since EF Core refuses seed data with duplicate
                    // keys. When a later model adds, removes or edits one of these rows, EF Core
                    // emits an insert, delete or update for that row, keyed by Group and Key.
                    // Renaming a Key therefore deletes the old row and inserts a new one, and any
                    // value changed at runtime under the old key is lost.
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
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteTitle", Value = "0" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteHelpText", Value = "0" },
                        new { Group = "visitor", Key = "VisitorScanOptionEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionTitle", Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionScanBtnHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionManualEnterHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionVisitorEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionCheckInCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionCheckInInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeBadgeReception", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeGoodDay", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbye", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyePrintoutReception", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoNextButtonHover", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCapturePhoto", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDADialogEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeaderHelp", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANextButtonHover", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteTitle", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDASigningHeaderHelp", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeaderLink", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDASignature", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAUseSignaturePad", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithoutVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorWelcome", Value = "1" },
                        new { Group = "visitor", Key = "VisitorEnterYourVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNeedHelp", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataScanDocument", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocument", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocumentNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataAcceptTermsOfUse", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataNationality", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfIssue", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfExpiry", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGeneralInformationArea", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataTitle", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGender", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataFirstName", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "PersonalDataCompany", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfBirth", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataLicensePlateNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataStreetAndNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataZipCode", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCity", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCountry", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataContactInformationArea", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataContactInformationAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataPhoneNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataEmail", Value = "1" },
                        new { Group = "visitor", Key = "VisitCurrentVisitArea", Value = "1" },
                        new { Group = "visitor", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitReason", Value = "1" },
                        new { Group = "visitor", Key = "VisitBaggage", Value = "1" },
                        new { Group = "visitor", Key = "VisitExpectedDeparture", Value = "1" },
                        new { Group = "visitor", Key = "VisitAccessProfile", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocumentArea", Value = "1" });
                });

            // Holds per-language text for configuration entries, keyed by Group, Key and Language,
            // so one Group and Key pair can carry one text per language. No foreign key links it
            // to ConfigurationSystem. A text row may therefore exist without a matching
            // configuration row, and deleting one does not remove the other.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is limited to 50 characters. Together with Group and Key, the key
                    // is at most (120 + 120 + 50) × 2 = 580 bytes.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a non-nullable bit, so a new row that leaves it unset is stored
                    // as false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // No column holds a file's bytes. The row keeps PathName beside the name, content
            // type, size and dates. File is referenced from several places below: as a Visit's
            // Photo, a VisitCard's Badge, and a VisitorFile's File and Signature.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable here, unlike the non-nullable
                    // CreationDate on LegalDocument and Visit. The datetime type covers a narrower
                    // range than DateTime and rounds to steps of about three milliseconds, so a
                    // value read back may differ slightly from the one saved.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    // LegalDocumentID is the optional foreign key set up in the relationship
                    // section. The index declared further down covers it, so finding the files of
                    // one legal document does not scan the table.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int and can record at most 2,147,483,647; a larger value
                    // cannot be stored in this column.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocument has no collection of files in this model. File points to it, but that
            // relationship is declared with WithMany() and no navigation name on this side.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    // IsActiveVersion is a plain bit. Nothing here stops several rows with the
                    // same LegalDocumentTypeID from all being marked active. LegalDocumentTypeID
                    // itself has no foreign key or index, and VersionNumber is free text.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Mirrors ConfigurationSystem with PersonID added to the key, so each PersonID value
            // gets its own copy of any entry. The seed data on ConfigurationSystem is not repeated
            // here, so this table starts empty.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is a string part of the key, not a foreign key. Three 120-character
                    // parts make a key of at most 720 bytes.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Per-person counterpart of ConfigurationSystemText. Its four-part key is at most (120
            // + 120 + 50 + 120) × 2 = 820 bytes, still inside the 900-byte clustered key limit.
            // Widening the parts by more than 40 characters in total would let a full-length key
            // pass that limit.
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

                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Setting rows carry only a Guid key and an opaque binary Value. Nothing in this model
            // describes how the bytes are laid out, so the code that writes them and the code that
            // reads them must agree on the format.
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

            // One row per visit. It holds personal data fields together with host, attendant,
            // timing, status and blacklist fields. It depends on Visitor through the required
            // VisitorID and, optionally, on File through PhotoID.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The host and the attendant are each stored as a person ID string plus first
                    // and last names on the row itself, with no foreign key to any person table in
                    // this model.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AdditionalLastName")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable bool columns, namely AdvancedAccessNeeded, ExtOpenTime,
                    // IsDelete, IsSelfRegister, NdaSigned, TermsOfUseSigned and
                    // WasAppliedRetentionPolicy, are saved as false when not set.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure accept NULL, unlike CreationDate and UpdateDate, so a
                    // visit can be saved before either of them is known. ExpArrival and
                    // ExpDeparture further down are separate nullable columns.
                    b.Property<DateTime?>("Arrival")
                        .HasColumnType("datetime");

                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    // This is the column that Up adds. It sits beside the BlacklistReason on
                    // Visitor, so a reason can be kept on each visit as well as on the visitor.
                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate is non-nullable and is indexed further down, which supports
                    // filtering and sorting visits by creation time. DateTime's default value lies
                    // below the range of the datetime type, so an insert that leaves CreationDate
                    // or UpdateDate unset fails at SQL Server rather than storing a placeholder.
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

                    // DocumentTypeID and GenderID are nullable ints with no foreign key, so the
                    // database accepts any int or NULL in them.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    // ExemptBlacklistDate and ExemptBlacklistedByUserID go with IsExemptBlacklist
                    // further down. The database does not require the three to be set together.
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

                    // Setting IsDelete does not remove the row. It stays in the table, with
                    // DeletedDate and DeletedUserID beside it.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is a nullable bit, so it has three states: NULL, false and
                    // true. Code that wants NULL treated as false must handle that explicitly.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsSelfRegister")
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

                    // PhotoID is the optional foreign key to File configured in the relationship
                    // section. A NULL value means the visit refers to no File row.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are non-nullable ints with no foreign key,
                    // so a new visit saved without setting them stores 0 in each. The
                    // LastUpdateStatus time and user columns above are not kept in step with them
                    // by the database.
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

                    // VisitorID is required, so each visit belongs to exactly one Visitor. The
                    // relationship further down cascades deletes from that visitor.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // WrongFillData is a non-nullable int and is saved as 0 when not set.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // Three non-unique indexes follow, on CreationDate and on the two foreign keys
                    // PhotoID and VisitorID. Loading a visitor's visits, or the visits that use a
                    // given photo, can therefore use an index.
                    b.HasKey("VisitID");

                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    // Visits is the table that Up and Down alter.
                    b.ToTable("Visits");
                });

            // Links a Visit to a Card and optionally points BadgeID at a File. A card can appear
            // in many VisitCard rows and a visit can hold several. IsActive marks rows, but the
            // database does not limit a card to one active row.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is optional and has no OnDelete in the relationship section, unlike
                    // CardID and VisitID, which are required and cascade.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    // Layout is unbounded text, and the database enforces no structure on it.
                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    // Each of the three foreign keys gets its own non-unique index, so the same
                    // Card and Visit pair may appear in several rows.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // One row per visitor, holding the blacklist state and the visitor-level
            // BlacklistReason. Visits attach to it through Visit.VisitorID, and its
            // NonDisclosureAgreements, OtherDocuments and TermsOfUses collections are filled from
            // VisitorFile.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The two indexed string columns use nvarchar(450) rather than nvarchar(max).
                    // At 450 × 2 = 900 bytes they fit SQL Server's index key size limit, whereas
                    // nvarchar(max) columns cannot be index keys at all.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // BlacklistDate, BlacklistReason, BlacklistedByUserID and
                    // BlacklistedByUserFullName sit beside IsBlacklist. The database neither
                    // requires them to be filled when IsBlacklist is true nor clears them when it
                    // is false.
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

                    // IsDelete marks the row and keeps it, with DeletedUserID beside it. Unlike
                    // Visit, this entity has no DeletedDate column.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    // The indexes on the two string columns are not unique, so the database
                    // accepts two visitors with the same value in either column. Both columns also
                    // allow NULL.
                    b.HasKey("VisitorID");

                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // Ties a File to a Visit. Optionally it also ties the row to a Visitor under one of
            // three roles, and to a second File as a signature. FileID and VisitID are required
            // and cascade; the other four links are optional.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // NonDisclosureAgreementID, OtherDocumentID and TermsOfUseID are foreign keys
                    // to Visitor, not to File or LegalDocument, as the relationship section shows.
                    // A non-null value places this row in that visitor's matching collection.
                    b.Property<Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    // SignatureID is the one optional link that points to File, so a VisitorFile
                    // can reference two files: its main FileID and a signature.
                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Every foreign key column has its own non-unique index, so each navigation
                    // can be loaded without scanning the table.
                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared after all entity types. Calling Entity again with a name
            // already in use reopens the same entity type instead of adding a new one.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // This is an optional many-to-one from File to LegalDocument with no inverse
                    // collection. No OnDelete is given, so it keeps EF Core's default for optional
                    // relationships, which does not cascade deletes.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Photo is optional and, like the link above, does not cascade. Several visits
                    // may point at the same File, because the inverse is WithMany().
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Deleting a Visitor deletes its Visits in the database. Through the cascades
                    // on VisitCard and VisitorFile, that also removes their card links and file
                    // links, but not the Card or File rows themselves.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // A badge File may be shared by several VisitCard rows, and deleting such a
                    // File does not cascade to them.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card removes every VisitCard row that refers to it, whichever
                    // visit that row belongs to.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit removes its VisitCard rows, while the Card rows remain.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File removes each VisitorFile row whose FileID points to it. Rows
                    // that use that File only as their SignatureID are not removed.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // These are three optional links to the same Visitor type under different
                    // navigation names. One VisitorFile row can set any, all or none of them, so a
                    // file may belong to several of a visitor's collections at once.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // Signature is optional and has no inverse collection on File.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Deleting a Visit removes its VisitorFile rows, while the File rows
                    // themselves remain. Visit has no collection of VisitorFile rows in this
                    // model, so they are reached by querying VisitorFile on VisitID.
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
