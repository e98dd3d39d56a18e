/*
 * Adds one configuration row to the database and records the entity model as it stands once that
 * row exists. Up inserts a row keyed by group "visitor" and key "VisitorNDADialogEnabled" into
 * ConfigurationSystems. Down deletes the row with that same composite key, so the two undo each
 * other as long as nothing else has changed the row. BuildTargetModel rebuilds the tables, keys,
 * indexes, relationships and ConfigurationSystem seed data of the model through string-named
 * entities rather than the model classes. That seed data lists the same row, so the recorded model
 * agrees with what Up leaves in the table. EF Core's migrator calls these methods, and none of
 * them calls another.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds this migration to VMContext. The migrations tooling only lists and applies it for that
    /// context type, so another context in the same assembly does not pick it up.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201104141032_AddSelfRegistrationSignNdaEnabled")]
    public class AddSelfRegistrationSignNdaEnabled : Migration
    {
        /// <summary>
        /// Runs when the database is moved forward past this migration. Only one row is added and
        /// no schema changes are made. If a row with the same Group and Key already exists, the
        /// insert violates the composite primary key of ConfigurationSystems and the migration
        /// stops; the existing row is not overwritten.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Values are matched to columns by position: Group gets "visitor", Key gets
            // "VisitorNDADialogEnabled", AdditionalValue gets null and Value gets "1". Reordering
            // one array without the other shifts values into the wrong columns, for example "1"
            // into AdditionalValue and null into Value. Both key strings fit within the
            // 120-character limit of the key columns.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] {"visitor", "VisitorNDADialogEnabled", null, "1" });
        }

        /// <summary>
        /// Runs when the database is moved back below this migration, and removes the row that Up
        /// inserted.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        { 
            // The row is found by the two primary key columns alone, so it is deleted whatever its
            // Value or AdditionalValue is at that moment. A setting changed after Up ran is lost,
            // and running Up again brings back Value "1". At most one row can match, since Group
            // and Key together form the primary key.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorNDADialogEnabled" });
        }

        /// <summary>
        /// Describes the model as it stands after this migration, and EF Core reads it through the
        /// migration's TargetModel. Entity types are named by string, so this description does not
        /// depend on the current model classes. Later model changes belong in a new migration
        /// rather than in edits here.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide settings. Identifiers are limited to 128 characters, and numeric keys
            // generated on add would use IDENTITY columns. Every key in this model is a Guid or a
            // string, so the identity strategy does not come into play for any table below.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card maps to the Cards table and has no foreign keys of its own. VisitCards point at
            // it through CardID, and the relationship block near the end gives Card the VisitCards
            // collection.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // A Guid key marked ValueGeneratedOnAdd is filled in by EF Core when a Card is
                    // added without one, so callers need not create IDs. Every Guid primary key in
                    // this model follows the same pattern.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACECardID and Number are nullable nvarchar(max). Being unbounded, neither
                    // could serve as an SQL Server index key without first being given a length.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // ConfigurationSystem maps to ConfigurationSystems, the table that Up and Down write
            // to. Each row is one setting addressed by a Group and a Key, with a string Value and
            // an optional AdditionalValue.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at 120 characters, which lets them form the primary
                    // key together. 2 columns × 120 characters × 2 bytes per nvarchar character
                    // comes to 480 bytes, inside SQL Server's 900-byte limit for a clustered key.
                    // The database rejects a longer value on insert or update.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is nullable. Most seed rows leave it out, which stores null,
                    // and Up likewise passes null for it.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is stored as text even though every seeded value is "0" or "1", so
                    // code reading it has to parse the string.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key makes each (Group, Key) pair unique, so the same Key may
                    // appear once per Group. PersonalDataPhoto, for example, is seeded under both
                    // receptionist and host. Down relies on this pair to find exactly one row.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows for this table as recorded in the model. Each anonymous object
                    // supplies Group, Key and Value, and a few also supply AdditionalValue;
                    // omitted properties are seeded as null. The row Up inserts,
                    // visitor/VisitorNDADialogEnabled with Value "1", is in this list, so the
                    // recorded seed data matches the table after Up. A repeated Group and Key pair
                    // here would make the model invalid, since seed rows must have distinct keys.
                    // Some keys carry different values per group: PersonalDataCapturePhoto is "1"
                    // for receptionist and "0" for host.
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
                        new { Group = "visitor", Key = "VisitorNDAEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDADialogEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeaderHelp", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANextButtonHover", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteTitle", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDASigningHeaderHelp", Value = "1" },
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
                        new { Group = "visitor", Key = "VisitorVisitDetailsArea", Value = "1" },
                        new { Group = "visitor", Key = "VisitorVisitDetailsAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitReason", Value = "1" },
                        new { Group = "visitor", Key = "VisitBaggage", Value = "1" },
                        new { Group = "visitor", Key = "VisitDeparture", Value = "1" }
                    );
                });

            // ConfigurationSystemText maps to ConfigurationSystemTexts. It holds one text Value
            // per Group, Key and Language, each with its own IsEnabled flag. This table has no
            // seed data in the model, and no relationship to ConfigurationSystems is declared, so
            // the database does not enforce any match between a text and a setting by Group and
            // Key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is capped at 50 characters and is part of the primary key.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a non-nullable bit, so a row added without setting it is stored
                    // as false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-part key: 120 + 120 + 50 = 290 characters, or 580 bytes as nvarchar,
                    // which is within the 900-byte clustered key limit. The same Group and Key can
                    // therefore have one row per language.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // File maps to Files and records a stored file by name, path, content type and size.
            // Visit photos, VisitCard badges and VisitorFile entries all point at it through the
            // relationships configured further down.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable here, unlike the non-null
                    // CreationDate of LegalDocument, Visit and VisitCard, so a File can be saved
                    // without either.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    // Optional foreign key to LegalDocuments; a File with a null LegalDocumentID
                    // belongs to no legal document. The link itself is declared in the second File
                    // block near the end.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a non-nullable int, so it cannot hold values above 2,147,483,647 and
                    // is stored as 0 when never set.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // Index on the foreign key column, which EF Core adds by convention for each
                    // foreign key. It serves lookups of the files tied to one legal document.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocument maps to LegalDocuments. Files point to it, but it has no navigation
            // back to them, because that relationship uses WithMany() with no collection name.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // CreationDate is a non-nullable SQL Server datetime, and that type cannot
                    // hold DateTime.MinValue. An entity saved with CreationDate left at its
                    // default therefore fails with an out-of-range error. The same holds for every
                    // non-nullable datetime column in this model.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    // IsActiveVersion is a plain bit column. No index or constraint in this model
                    // restricts how many rows may have it set.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // LegalDocumentTypeID is a required int with no relationship declared, so the
                    // database accepts any integer here.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is text, so ordering by this column sorts versions as strings,
                    // where "10" comes before "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // PreviewConfigurationSystem maps to PreviewConfigurationSystems. It has the same
            // Group, Key, Value and AdditionalValue columns as ConfigurationSystems, plus
            // PersonID. No seed data is recorded for it, and no relationship ties it to
            // ConfigurationSystems.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is a string capped at 120 characters, not a foreign key; the model
                    // links it to no table.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Adding PersonID to the key lets each person hold a separate row for a Group
                    // and Key. Three nvarchar(120) columns give 360 characters, or 720 bytes,
                    // under the 900-byte clustered key limit.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // PreviewConfigurationSystemText maps to PreviewConfigurationSystemTexts. It mirrors
            // ConfigurationSystemTexts with PersonID added, so texts are held per Group, Key,
            // Language and person.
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

                    // This four-part key is the widest in the model: 120 + 120 + 50 + 120 = 410
                    // characters, or 820 bytes, still below the 900-byte clustered key limit.
                    // Widening these columns by more than 40 characters in total would push it
                    // past that limit.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Visit maps to Visits and is the largest entity, with one row per visit. Each row
            // carries personal and document data alongside host, attendant, timing, status,
            // deletion and blacklist-exemption columns. It belongs to one Visitor through the
            // required VisitorID, and its VisitCards and VisitorFiles cascade from it.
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

                    // AdvancedAccessNeeded, ExtOpenTime, IsDelete, IsPreRegister, NdaSigned,
                    // TermsOfUseSigned and WasAppliedRetentionPolicy are non-nullable bits and are
                    // stored as false when not set. Only IsExemptBlacklist is a nullable bool,
                    // which allows null as a third value.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable, and ExpArrival and ExpDeparture below
                    // are separate nullable columns, so a visit can be stored before any of these
                    // times is known.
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

                    // CreationDate and UpdateDate are the only non-nullable datetime columns of
                    // Visit and must be set before saving, for the range reason given at
                    // LegalDocument.CreationDate. CreationDate is also indexed below.
                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    // DeletedDate and DeletedUserID are nullable, while IsDelete further down is a
                    // required bit. These are separate columns, and nothing in the schema keeps
                    // them consistent with one another.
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
                    // so the database checks neither against another table.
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

                    // PhotoID is an optional foreign key into Files, wired up in the second Visit
                    // block. Null means the visit has no photo.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are required ints with no relationship
                    // declared, and each is stored as 0 when not set.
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

                    // VisitorClassID is a string, unlike the Guid keys elsewhere, and references
                    // no table in this model.
                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // VisitorID is a required Guid. The relationship block makes it the foreign
                    // key to Visitors with cascade delete, so every Visit must point at an
                    // existing Visitor.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitID");

                    // CreationDate is the one Visit index not tied to a foreign key; PhotoID and
                    // VisitorID below are indexed as foreign keys.
                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // VisitCard maps to VisitCards and links one Card to one Visit. It also holds an
            // optional badge File, its own CreationDate, an IsActive flag and a Layout string.
            // Deleting either the Card or the Visit removes the link row through cascade delete.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is the only optional link of VisitCard; CardID and VisitID are
                    // required Guids.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    // IsActive is a plain bit. Nothing in the model limits how many VisitCards for
                    // the same Card or Visit are active.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    // Each of the three foreign keys gets its own index, following the convention
                    // for foreign key columns.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Visitor maps to Visitors and holds per-person data that spans visits: external and
            // unique identifiers, blacklist state and deletion state. Visits hang off it through
            // VisitorID, and VisitorFiles reach it through three separate optional foreign keys.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEVisitorID is nvarchar(450) rather than nvarchar(max) because it is
                    // indexed, and SQL Server cannot index an nvarchar(max) column. 450 characters
                    // take at most 900 bytes. UniqueID below uses the same length.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // BlacklistDate, BlacklistReason, BlacklistedByUserFullName and
                    // BlacklistedByUserID are all nullable and sit beside the required IsBlacklist
                    // bit. The schema does not tie them together.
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

                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    // Both indexes are non-unique, so as far as the database is concerned two
                    // visitors may share an ACEVisitorID or a UniqueID.
                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // VisitorFile maps to VisitorFiles and attaches a File to a Visit. It can also point
            // to a Visitor through NonDisclosureAgreementID, OtherDocumentID or TermsOfUseID.
            // FileID and VisitID are required; the other three are nullable.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // These three nullable Guids are foreign keys to Visitors, not to
                    // LegalDocuments or Files, as the relationship block at the end shows. Each
                    // feeds a separate collection on Visitor, and the model does not limit how
                    // many of them a row may set.
                    b.Property<Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    // All five foreign key columns are indexed, one index each.
                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared in a second block per entity, after every entity's
            // properties. Calling Entity again with the same name adds to the entity built earlier
            // rather than replacing it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // File to LegalDocument is many-to-one and optional, since LegalDocumentID is
                    // nullable and IsRequired is not set. No OnDelete is given, so EF Core's
                    // default for optional relationships applies rather than cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Visit has two relationships: an optional Photo and a required Visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // WithMany() has no collection name, so File has no navigation listing the
                    // visits that use it as a photo. The link can be navigated only from
                    // Visit.Photo, and it does not cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Required many-to-one with cascade delete. Deleting a Visitor deletes its
                    // Visits, and the cascades declared below then remove their VisitCards and
                    // VisitorFiles. For example, removing a Visitor with two Visits, each with one
                    // VisitCard and one VisitorFile, removes 1 + 2 + 2 + 2 = 7 rows. The Cards and
                    // Files themselves stay.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitCard has three relationships: an optional Badge to Files, and a required Card
            // and a required Visit, both cascading.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge is optional, has no cascade and has no collection on File, so deleting
                    // a VisitCard leaves its badge File in place.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card deletes every VisitCard that references it; Card.VisitCards
                    // is the inverse collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit deletes its VisitCards as well, with Visit.VisitCards as
                    // the inverse collection. A VisitCard can thus be removed through either
                    // parent.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitorFile has five relationships: a required File and a required Visit, both with
            // cascade, and three optional ones to Visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File removes every VisitorFile that references it. File has no
                    // collection for them.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Optional link to Visitor, with Visitor.NonDisclosureAgreements as the
                    // inverse collection. With no OnDelete it does not cascade, so deleting a
                    // Visitor reaches VisitorFiles only through its Visits. SQL Server rejects a
                    // second cascading path from the same table.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    // Same shape as the link above, with Visitor.OtherDocuments as the inverse
                    // collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // Same shape again, with Visitor.TermsOfUses as the inverse collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Required link to the owning Visit, with cascade delete. WithMany() gives
                    // Visit no collection of VisitorFiles, so they are found by querying on
                    // VisitID, which has its own index.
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
