/*
 * Adds one configuration row to the ConfigurationSystems table as an Entity Framework Core
 * migration, and records the full model the database has once that row is in place. Up inserts the
 * row with group "visitor", key "VisitorNDAUseSignaturePad" and Value "1". Down deletes that same
 * row by its composite key, so reverting removes only what Up added. BuildTargetModel declares
 * every entity, column type, key, index and relationship, plus the seeded configuration rows, as
 * they stand after Up. The same row appears in that seed list, so the model and the data written
 * by Up agree.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to VMContext, so the migrations tooling applies
    /// it only when migrating that context. The Migration attribute supplies the ID that is
    /// recorded in the migrations history. IDs are ordered by comparing them as strings, so their
    /// leading digits decide where this migration runs relative to the others.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201125135724_AddCalloutTextForNDA")]
    public class AddCalloutTextForNDA : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration. It makes no schema
        /// change and only writes one data row. The ConfigurationSystems table and its (Group, Key)
        /// primary key must therefore already exist from an earlier migration.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Inserts a single row. Because (Group, Key) is the primary key, the insert fails with
            // a key violation if a row with group "visitor" and key "VisitorNDAUseSignaturePad" is
            // already present. AdditionalValue is written as NULL explicitly. Value is the string
            // "1" rather than a bit, which matches how every seeded flag in the model below is
            // stored.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "VisitorNDAUseSignaturePad", null, "1" });
        }

        /// <summary>
        /// Runs when the database is reverted to a migration before this one. It undoes only what
        /// Up did: it removes the single row and leaves every other configuration row and every
        /// table untouched.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Locates the row by both primary key columns. Matching on Key alone would not be
            // enough, since the same key text can appear under several groups. If the row is
            // missing, the DELETE matches nothing and no error is raised. Any Value that was
            // changed after Up ran is lost along with the row.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorNDAUseSignaturePad" });
        }

        /// <summary>
        /// Describes the whole model as it exists once Up has run; EF Core exposes this as the
        /// migration's TargetModel. Entities are named by full type-name strings rather than by CLR
        /// types, so the description stays fixed even if the model classes change later. Each
        /// entity that has relationships is declared twice. The first block gives its columns, keys
        /// and indexes. A second block near the end adds the relationships, after every entity has
        /// been declared.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // These are model-wide annotations for the SQL Server provider. MaxIdentifierLength
            // 128 is SQL Server's limit on identifier names, so generated names for keys, indexes
            // and constraints longer than that are shortened. IdentityColumn is the default
            // strategy for generating numeric key values. Every key in this model is a Guid or a
            // string, so that strategy does not apply to any key shown here.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card is referenced by VisitCard through CardID. The relationship block further down
            // gives Card a VisitCards collection and cascades deletes from a Card to its VisitCard
            // rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
            {
                // ValueGeneratedOnAdd on a Guid key means EF Core supplies the value when a new
                // Card is added, so callers need not set it before saving.
                b.Property<System.Guid>("CardID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // Both string columns are nullable nvarchar(max) with no index. SQL Server cannot
                // use nvarchar(max) as an index key column, so a lookup by either column scans the
                // table.
                b.Property<string>("ACECardID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Number")
                    .HasColumnType("nvarchar(max)");

                // A single Guid column is the primary key. Nothing in the schema makes the other
                // columns unique, so two Cards may share the same Number.
                b.HasKey("CardID");

                b.ToTable("Cards");
            });

            // ConfigurationSystem holds one configuration value per (Group, Key) pair. It also
            // carries the seed rows that EF Core keeps in step with the database from one
            // migration to the next.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
            {
                // Group and Key are capped at 120 characters because together they form the
                // primary key, and SQL Server cannot use nvarchar(max) in a key. HasMaxLength
                // records in the model the same limit that the column type declares.
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // AdditionalValue is nullable, and seed rows that omit it get NULL. Only a handful
                // of seed rows set it, and every one of them uses "1".
                b.Property<string>("AdditionalValue")
                    .HasColumnType("nvarchar(max)");

                // Value is free text of any length. In the seed data every entry is either "0" or
                // "1", stored as strings rather than in a bit column.
                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // This is a composite primary key, so the same Key text may appear once per Group.
                // For example, PersonalDataCapturePhoto exists under "receptionist" with Value
                // "1", under "host" with "0" and under "visitor" with "1", as three separate rows.
                b.HasKey("Group", "Key");

                // This table name must match the one used in the InsertData and DeleteData calls
                // in Up and Down. Those calls address the table by name and do not go through the
                // entity.
                b.ToTable("ConfigurationSystems");

                // HasData is the seed list EF Core compares between successive models, matching
                // rows by (Group, Key). A row added here produces an insert in the next migration,
                // a removed row produces a delete, and a changed Value produces an update.
                // Anonymous objects keep the seed independent of the entity class, and any
                // property left out, such as AdditionalValue on most rows, is seeded as NULL. The
                // seed uses four groups: "general", "receptionist", "host" and "visitor". The
                // "visitor"/"VisitorNDAUseSignaturePad" entry is the row Up inserts.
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
                    new { Group = "receptionist", Key = "BlacklistingReasonEnabled", AdditionalValue = "1", Value = "1" },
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
                    new { Group = "receptionist", Key = "PersonalDataLastName", AdditionalValue = "1", Value = "1" },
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
                    new { Group = "receptionist", Key = "VisitAccessProfile", AdditionalValue = "1", Value = "1" },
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
                    new { Group = "host", Key = "PersonalDataLastName", AdditionalValue = "1", Value = "1" },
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
                    new { Group = "host", Key = "VisitAccessProfile", AdditionalValue = "1", Value = "1" },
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
                    new { Group = "visitor", Key = "VisitorReceptionAdvAuthEnabled", AdditionalValue = "1", Value = "1" },
                    new { Group = "visitor", Key = "VisitorReceptionAdvAuthInfo", Value = "1" },
                    new { Group = "visitor", Key = "VisitorReceptionBlacklistEnabled", AdditionalValue = "1", Value = "1" },
                    new { Group = "visitor", Key = "VisitorReceptionBlacklistCallout", Value = "1" },
                    new { Group = "visitor", Key = "VisitorReceptionBlacklistInfo", Value = "1" },
                    new { Group = "visitor", Key = "VisitorReceptionVisitorEnabled", AdditionalValue = "1", Value = "1" },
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
                    new { Group = "visitor", Key = "PersonalDataLastName", AdditionalValue = "1", Value = "1" },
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
                    new { Group = "visitor", Key = "VisitorVisitDetailsArea", Value = "1" },
                    new { Group = "visitor", Key = "VisitorVisitDetailsAreaHeader", Value = "1" },
                    new { Group = "visitor", Key = "VisitReason", Value = "1" },
                    new { Group = "visitor", Key = "VisitBaggage", Value = "1" },
                    new { Group = "visitor", Key = "VisitExpectedDeparture", Value = "1" },
                    new { Group = "visitor", Key = "VisitAccessProfile", Value = "1" },
                    new { Group = "visitor", Key = "PersonalDataDocumentArea", Value = "1" }
                );
            });

            // ConfigurationSystemText holds a text value and an IsEnabled flag per (Group, Key,
            // Language). It has no seed rows and no relationships. Nothing links it to
            // ConfigurationSystem at the database level, even though both have Group and Key
            // columns.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
            {
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // Language is the third key column, so it is capped at 50 characters and can never
                // be NULL.
                b.Property<string>("Language")
                    .HasColumnType("nvarchar(50)")
                    .HasMaxLength(50);

                // IsEnabled is a non-nullable bit, so every text row holds true or false. A new
                // row that does not set it is stored as false.
                b.Property<bool>("IsEnabled")
                    .HasColumnType("bit");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // A single Group and Key can hold one row per language. For example, a key with
                // texts in two languages takes two rows that differ only in Language. A second row
                // with the same three values is rejected.
                b.HasKey("Group", "Key", "Language");

                b.ToTable("ConfigurationSystemTexts");
            });

            // File rows describe a file by its original name, path, content type, size and
            // optional dates. No column holds the file's bytes. Several other entities point at
            // File: Visit as Photo, VisitCard as Badge, and VisitorFile as File and as Signature.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
            {
                b.Property<System.Guid>("FileID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Comment")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ContentType")
                    .HasColumnType("nvarchar(max)");

                // CreationDate and ExpirationDate are nullable and use SQL Server datetime. That
                // type rounds to steps of roughly 3 ms and has a narrower range than .NET
                // DateTime, so values outside its range fail on save.
                b.Property<System.DateTime?>("CreationDate")
                    .HasColumnType("datetime");

                b.Property<System.DateTime?>("ExpirationDate")
                    .HasColumnType("datetime");

                // LegalDocumentID is an optional link to LegalDocument. The relationship block
                // below makes it a foreign key with no cascade configured, and the index declared
                // below supports joins on it.
                b.Property<System.Guid?>("LegalDocumentID")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("OriginalName")
                    .HasColumnType("nvarchar(max)");

                // PathName and OriginalName are separate nullable columns. Nothing in the schema
                // keeps them consistent with each other or checks that the path exists.
                b.Property<string>("PathName")
                    .HasColumnType("nvarchar(max)");

                // Size is a required 32-bit int, so it cannot hold values above 2,147,483,647. A
                // new File that does not set it stores 0.
                b.Property<int>("Size")
                    .HasColumnType("int");

                // The primary key is the generated Guid FileID, so two rows may describe the same
                // path or name without conflict.
                b.HasKey("FileID");

                b.HasIndex("LegalDocumentID");

                b.ToTable("Files");
            });

            // LegalDocument rows carry a VersionNumber string, an IsActiveVersion flag and an
            // integer LegalDocumentTypeID. That type ID is a plain column here, not a foreign key.
            // No unique index exists, so the database does not stop several rows of the same type
            // from being marked active at once.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
            {
                b.Property<System.Guid>("LegalDocumentID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // CreationDate is required here, unlike the nullable dates on File.
                b.Property<System.DateTime>("CreationDate")
                    .HasColumnType("datetime");

                b.Property<bool>("IsActiveVersion")
                    .HasColumnType("bit");

                b.Property<int>("LegalDocumentTypeID")
                    .HasColumnType("int");

                b.Property<string>("Name")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("PathName")
                    .HasColumnType("nvarchar(max)");

                // VersionNumber is text, so any ordering by this column compares strings. For
                // example, "10" sorts before "9".
                b.Property<string>("VersionNumber")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("LegalDocumentID");

                b.ToTable("LegalDocuments");
            });

            // PreviewConfigurationSystem has the same value columns as ConfigurationSystem, with
            // PersonID added to the key. Each PersonID can therefore hold its own copy of any
            // (Group, Key) value. No relationship ties these rows to ConfigurationSystem or to any
            // other table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
            {
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // PersonID is part of the key, so it is capped at 120 characters and can never be
                // NULL.
                b.Property<string>("PersonID")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("AdditionalValue")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // For example, ("visitor", "VisitorNDAUseSignaturePad", P1) and the same pair with
                // P2 are two distinct rows. A second row for P1 with that pair is rejected.
                b.HasKey("Group", "Key", "PersonID");

                b.ToTable("PreviewConfigurationSystems");
            });

            // PreviewConfigurationSystemText applies the same per-person copy to
            // ConfigurationSystemText. PersonID joins Group, Key and Language in a four-column
            // key, again with no relationships.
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

                // As in ConfigurationSystemText, IsEnabled is a required bit, so a preview text
                // row is never in an unknown enabled state.
                b.Property<bool>("IsEnabled")
                    .HasColumnType("bit");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("Group", "Key", "Language", "PersonID");

                b.ToTable("PreviewConfigurationSystemTexts");
            });

            // Visit holds the personal, document, host, attendant and status fields for one visit.
            // Through the required VisitorID it belongs to exactly one Visitor. Its own VisitID is
            // referenced by VisitCard and VisitorFile, and both of those cascade when a Visit is
            // deleted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
            {
                b.Property<System.Guid>("VisitID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // These person identifiers and the host and attendant name columns are free text,
                // not foreign keys. Nothing in the model checks that they refer to existing
                // records.
                b.Property<string>("ACEAttendantPersonID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ACEHostPersonID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("AdditionalLastName")
                    .HasColumnType("nvarchar(max)");

                // Non-nullable bit columns such as AdvancedAccessNeeded always hold true or false.
                // A new Visit leaves them false unless they are set.
                b.Property<bool>("AdvancedAccessNeeded")
                    .HasColumnType("bit");

                b.Property<System.DateTime?>("Arrival")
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

                // CreationDate and UpdateDate are the only required datetime columns in Visit.
                // Every other timestamp is nullable and stays NULL until set.
                b.Property<System.DateTime>("CreationDate")
                    .HasColumnType("datetime");

                b.Property<string>("CreatorUserID")
                    .HasColumnType("nvarchar(max)");

                b.Property<System.DateTime?>("DateOfBirth")
                    .HasColumnType("datetime");

                // DeletedDate, DeletedUserID and the IsDelete flag sit on the row itself. Setting
                // them does not remove the row; only an actual delete does, and that cascades as
                // described in the relationship blocks below.
                b.Property<System.DateTime?>("DeletedDate")
                    .HasColumnType("datetime");

                b.Property<string>("DeletedUserID")
                    .HasColumnType("nvarchar(max)");

                b.Property<System.DateTime?>("Departure")
                    .HasColumnType("datetime");

                b.Property<System.DateTime?>("DocumentDateOfExpiry")
                    .HasColumnType("datetime");

                b.Property<System.DateTime?>("DocumentDateOfIssue")
                    .HasColumnType("datetime");

                b.Property<string>("DocumentNumber")
                    .HasColumnType("nvarchar(max)");

                // DocumentTypeID and GenderID are nullable ints with no foreign key, so the
                // database accepts any integer or NULL.
                b.Property<int?>("DocumentTypeID")
                    .HasColumnType("int");

                b.Property<string>("Email")
                    .HasColumnType("nvarchar(max)");

                b.Property<System.DateTime?>("ExemptBlacklistDate")
                    .HasColumnType("datetime");

                b.Property<string>("ExemptBlacklistedByUserID")
                    .HasColumnType("nvarchar(max)");

                b.Property<System.DateTime?>("ExpArrival")
                    .HasColumnType("datetime");

                b.Property<System.DateTime?>("ExpDeparture")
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

                // IsExemptBlacklist is a nullable bit, so NULL is a third state distinct from
                // false. ExemptBlacklistDate and ExemptBlacklistedByUserID are separate nullable
                // columns that the schema does not tie to it.
                b.Property<bool?>("IsExemptBlacklist")
                    .HasColumnType("bit");

                b.Property<bool>("IsPreRegister")
                    .HasColumnType("bit");

                b.Property<string>("LastName")
                    .HasColumnType("nvarchar(max)");

                b.Property<System.DateTime?>("LastUpdateStatusApproveTime")
                    .HasColumnType("datetime");

                b.Property<string>("LastUpdateStatusApproveUserID")
                    .HasColumnType("nvarchar(max)");

                b.Property<System.DateTime?>("LastUpdateStatusInOutTime")
                    .HasColumnType("datetime");

                b.Property<string>("LastUpdateStatusInOutTimeUserID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Location")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("MaidenName")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Nationality")
                    .HasColumnType("nvarchar(max)");

                // NdaSigned and TermsOfUseSigned are required flags stored per visit. The model
                // does not tie them to the VisitorFile rows that link documents.
                b.Property<bool>("NdaSigned")
                    .HasColumnType("bit");

                b.Property<string>("Notes")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("PhoneMobile")
                    .HasColumnType("nvarchar(max)");

                // PhotoID is an optional link to a File. Deleting that File is not configured to
                // cascade, so the Visit is not removed with it.
                b.Property<System.Guid?>("PhotoID")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Reason")
                    .HasColumnType("nvarchar(max)");

                // StatusApproveID and StatusInOutID are required ints with no foreign key, so a
                // new Visit stores 0 unless they are set.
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

                b.Property<System.DateTime>("UpdateDate")
                    .HasColumnType("datetime");

                b.Property<string>("VisitorClassID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("VisitorClassName")
                    .HasColumnType("nvarchar(max)");

                // VisitorID is a non-nullable Guid and the required foreign key to Visitor, so
                // every Visit must point to an existing Visitor.
                b.Property<System.Guid>("VisitorID")
                    .HasColumnType("uniqueidentifier");

                b.Property<bool>("WasAppliedRetentionPolicy")
                    .HasColumnType("bit");

                b.Property<string>("ZipCode")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("VisitID");

                // CreationDate is the only indexed column in Visit that is not a foreign key, and
                // it serves queries that filter or sort visits by that column. PhotoID and
                // VisitorID are indexed as foreign key columns.
                b.HasIndex("CreationDate");

                b.HasIndex("PhotoID");

                b.HasIndex("VisitorID");

                b.ToTable("Visits");
            });

            // VisitCard links one Card to one Visit, with an optional Badge file and an IsActive
            // flag. Both CardID and VisitID are required, and neither has a unique index. The same
            // Card can therefore appear in many VisitCard rows, and a Visit can have many cards.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
            {
                b.Property<System.Guid>("VisitCardID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b.Property<System.Guid?>("BadgeID")
                    .HasColumnType("uniqueidentifier");

                b.Property<System.Guid>("CardID")
                    .HasColumnType("uniqueidentifier");

                b.Property<System.DateTime>("CreationDate")
                    .HasColumnType("datetime");

                // Nothing in the schema limits a Card to one active VisitCard at a time. That
                // rule, if wanted, rests with the code that sets IsActive.
                b.Property<bool>("IsActive")
                    .HasColumnType("bit");

                b.Property<string>("Layout")
                    .HasColumnType("nvarchar(max)");

                b.Property<System.Guid>("VisitID")
                    .HasColumnType("uniqueidentifier");

                b.HasKey("VisitCardID");

                b.HasIndex("BadgeID");

                b.HasIndex("CardID");

                b.HasIndex("VisitID");

                b.ToTable("VisitCards");
            });

            // Visitor is the record that Visits belong to. It carries blacklist and deletion
            // fields and is the target of three optional document links from VisitorFile.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
            {
                b.Property<System.Guid>("VisitorID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // The two indexed string columns are nvarchar(450) rather than nvarchar(max)
                // because SQL Server limits an index key to 900 bytes, and 450 characters at 2
                // bytes each is exactly 900. The indexes are not unique, so the database allows
                // two Visitors with the same value in either column.
                b.Property<string>("ACEVisitorID")
                    .HasColumnType("nvarchar(450)");

                b.Property<System.DateTime?>("BlacklistDate")
                    .HasColumnType("datetime");

                b.Property<string>("BlacklistReason")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("BlacklistedByUserFullName")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("BlacklistedByUserID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("DeletedUserID")
                    .HasColumnType("nvarchar(max)");

                // IsBlacklist is required. BlacklistDate, BlacklistReason and the blacklisting
                // user columns are nullable and independent of it, so nothing in the schema forces
                // them to be filled when the flag is true.
                b.Property<bool>("IsBlacklist")
                    .HasColumnType("bit");

                // Marking a Visitor with IsDelete keeps the row. An actual delete of the Visitor
                // cascades to all its Visits, and from there to their VisitCards and VisitorFiles.
                b.Property<bool>("IsDelete")
                    .HasColumnType("bit");

                b.Property<string>("Notes")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("UniqueID")
                    .HasColumnType("nvarchar(450)");

                b.HasKey("VisitorID");

                b.HasIndex("ACEVisitorID");

                b.HasIndex("UniqueID");

                b.ToTable("Visitors");
            });

            // VisitorFile attaches a File to a Visit. The required FileID and VisitID decide what
            // the row belongs to. The four optional Guid columns point either to a Visitor
            // (NonDisclosureAgreementID, OtherDocumentID, TermsOfUseID) or to a second File
            // (SignatureID).
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
            {
                b.Property<System.Guid>("VisitorFileID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // FileID and VisitID are both required and both cascade, so deleting either the
                // File or the Visit removes this row.
                b.Property<System.Guid>("FileID")
                    .HasColumnType("uniqueidentifier");

                // These optional columns have no cascade configured. Deleting the Visitor or File
                // they point to is therefore not set up to remove this row.
                b.Property<System.Guid?>("NonDisclosureAgreementID")
                    .HasColumnType("uniqueidentifier");

                b.Property<System.Guid?>("OtherDocumentID")
                    .HasColumnType("uniqueidentifier");

                b.Property<System.Guid?>("SignatureID")
                    .HasColumnType("uniqueidentifier");

                b.Property<System.Guid?>("TermsOfUseID")
                    .HasColumnType("uniqueidentifier");

                b.Property<System.Guid>("VisitID")
                    .HasColumnType("uniqueidentifier");

                b.HasKey("VisitorFileID");

                // Each of the six foreign key columns has its own index, so a lookup from any
                // related side can use an index instead of scanning.
                b.HasIndex("FileID");

                b.HasIndex("NonDisclosureAgreementID");

                b.HasIndex("OtherDocumentID");

                b.HasIndex("SignatureID");

                b.HasIndex("TermsOfUseID");

                b.HasIndex("VisitID");

                b.ToTable("VisitorFiles");
            });

            // This second File block adds only the relationship. WithMany() without a name means
            // LegalDocument has no collection of Files, so the link can be followed only from
            // File.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                    .WithMany()
                    .HasForeignKey("LegalDocumentID");
            });

            // Visit relationships: an optional Photo link to File with no cascade, and a required,
            // cascading link to Visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                    .WithMany()
                    .HasForeignKey("PhotoID");

                // WithMany("Visits") gives Visitor a Visits collection. With cascade and
                // IsRequired, deleting a Visitor deletes its Visits in the database, and a Visit
                // cannot be saved without a VisitorID that exists.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                    .WithMany("Visits")
                    .HasForeignKey("VisitorID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
            {
                // The Badge link is optional, and WithMany() leaves File without a collection for
                // it. A VisitCard may have no badge file at all.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                    .WithMany()
                    .HasForeignKey("BadgeID");

                // Deleting a Card removes every VisitCard that references it, but leaves the
                // Visits themselves in place.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                    .WithMany("VisitCards")
                    .HasForeignKey("CardID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Deleting a Visit removes its VisitCards. WithMany("VisitCards") gives Visit the
                // collection that this link fills.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                    .WithMany("VisitCards")
                    .HasForeignKey("VisitID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
            {
                // FileID is required and cascades, so removing a File deletes every VisitorFile
                // row that uses it as its main file.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                    .WithMany()
                    .HasForeignKey("FileID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // The three links to Visitor are separate relationships, each with its own
                // collection on Visitor: NonDisclosureAgreements, OtherDocuments and TermsOfUses.
                // A row may fill none, one or several of them.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                    .WithMany("NonDisclosureAgreements")
                    .HasForeignKey("NonDisclosureAgreementID");

                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                    .WithMany("OtherDocuments")
                    .HasForeignKey("OtherDocumentID");

                // Signature points to a File rather than a Visitor, and WithMany() leaves File
                // without a collection for it.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                    .WithMany()
                    .HasForeignKey("SignatureID");

                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                    .WithMany("TermsOfUses")
                    .HasForeignKey("TermsOfUseID");

                // Deleting a Visitor cascades to its Visits, and each deleted Visit cascades to
                // its VisitCards and to the VisitorFiles with that VisitID. VisitorFiles that
                // reference a Visitor only through the optional document columns are not cascaded
                // from that Visitor directly.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                    .WithMany()
                    .HasForeignKey("VisitID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });
        }
    }
}
