/*
 * Changes the Visits table's ExpArrival and ExpDeparture columns from nullable SQL Server datetime
 * to nullable datetimeoffset, and changes them back when the migration is reverted. EF Core finds
 * this migration through its Migration ID and the VMContext it is bound to. It runs Up when moving
 * the database forward and Down when rolling back past this step. BuildTargetModel only records
 * the entity model as it stands after Up: keys, indexes, seed rows and cascade rules. The SQL
 * generator reads column types from that model, which is how Up gets datetimeoffset without naming
 * it. Existing values survive in both directions, but going up they gain a +00:00 offset and going
 * down the offset is dropped.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Ixdalin.Ace.VisitorManagement.Data;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds the class below to VMContext, so the EF Core tools and Migrate
    /// only apply it to databases managed through that context; a different context in the same
    /// assembly will not pick it up.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201213092338_updateDateType3")]
    public class updateDateType3 : Migration
    {
        /// <summary>
        /// Both operations run in the transaction EF Core opens for this migration on SQL Server.
        /// If the second alter fails, the first is rolled back and no history row is written.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No type: argument is given, so the SQL generator takes the store type from the model
            // built in BuildTargetModel, where ExpDeparture is datetimeoffset. SQL Server converts
            // each stored datetime by attaching a +00:00 offset, so 09:15 becomes 09:15 +00:00.
            // Nulls stay null because both nullable flags are true.
            migrationBuilder.AlterColumn<DateTimeOffset>(
                name: "ExpDeparture",
                table: "Visits",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "datetime",
                oldNullable: true);

            // Same conversion for ExpArrival. After both alters, the two expected times share the
            // DateTimeOffset type that Arrival and Departure already have in the Visit model
            // below.
            migrationBuilder.AlterColumn<DateTimeOffset>(
                name: "ExpArrival",
                table: "Visits",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "datetime",
                oldNullable: true);
        }

        /// <summary>
        /// Down must give oldClrType as DateTimeOffset because the columns hold that type at this
        /// point. It names the store type explicitly because the model in force after Down is the
        /// earlier one, not the model built in this class.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Converting datetimeoffset back to datetime keeps the local clock time and drops the
            // offset: 09:15 +02:00 becomes 09:15, with no shift to UTC. Values written with
            // different offsets lose the information needed to compare them, and fractional
            // seconds are rounded to datetime's step of about 3 milliseconds.
            migrationBuilder.AlterColumn<DateTime>(
                name: "ExpDeparture",
                table: "Visits",
                type: "datetime",
                nullable: true,
                oldClrType: typeof(DateTimeOffset),
                oldNullable: true);

            // Same reversal for ExpArrival, so both expected times return to datetime together and
            // the pair stays on one type.
            migrationBuilder.AlterColumn<DateTime>(
                name: "ExpArrival",
                table: "Visits",
                type: "datetime",
                nullable: true,
                oldClrType: typeof(DateTimeOffset),
                oldNullable: true);
        }

        /// <summary>
        /// BuildTargetModel describes the entities, keys, indexes, seed rows and relationships as
        /// the model stands once Up has run. It is data for EF Core rather than code that changes
        /// the database, but Up's ExpArrival and ExpDeparture alters depend on the column types
        /// given here.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // ProductVersion records the EF Core version that produced this model.
            // MaxIdentifierLength of 128 matches SQL Server's identifier limit, so EF shortens
            // generated index and key names that would exceed it. The value generation strategy
            // makes identity columns the default for generated integer keys, though every
            // generated key below is a Guid.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card stores a card under a Guid key with three free-text columns. Its VisitCards
            // collection comes from the required CardID link that VisitCard declares near the end
            // of this method.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF Core fill in a new value when an
                    // entity is added with an empty Guid, so callers need not set CardID; a
                    // non-empty value set in code is kept.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Strings without a length or IsRequired map to nullable nvarchar(max), which
                    // SQL Server cannot use as an index key column. Any of these three would need
                    // a bounded length before it could be indexed.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // ConfigurationSystem holds settings as string values addressed by a Group and a Key.
            // Because the key is composite, the same Key may appear once in each Group, as
            // CanAssignmentCard does for receptionist and host.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at 120 characters because they form the primary
                    // key. Each nvarchar(120) uses up to 240 bytes, 480 bytes together, which is
                    // inside SQL Server's 900-byte clustered key limit; an nvarchar(max) column
                    // could not be part of that key.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is nullable and is set only on some seed rows, such as
                    // BlacklistingReasonEnabled and PersonalDataLastName. Readers must expect null
                    // for the rest.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is text even though the seed rows hold "0" and "1", so any code
                    // treating it as a flag has to parse the string.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Key column order is Group then Key, so the primary key index also serves
                    // lookups that filter on Group alone.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // These rows describe the configuration data this model expects; Up has no
                    // InsertData or UpdateData calls, so this migration writes none of them. Each
                    // anonymous object must supply both key parts, and two objects with the same
                    // Group and Key would fail model validation.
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

            // ConfigurationSystemText keeps text for a Group and Key per language, with IsEnabled
            // as a non-null flag. No relationship ties it to ConfigurationSystem, so the database
            // does not check that a matching setting row exists.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is limited to 50 characters so the three-part key stays bounded:
                    // 120 + 120 + 50 characters is 290, or 580 bytes as nvarchar, under the
                    // 900-byte key limit.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // A bool maps to a NOT NULL bit column, so a row inserted without setting
                    // IsEnabled is stored as false rather than null.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // With Language in the key, one Group and Key pair can hold one row per
                    // language, and a second row with the same three values is rejected as a
                    // duplicate key.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // File records metadata for a stored file: its original name, path, content type,
            // size, comment and two optional dates. The file content itself is not a column in
            // this table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetimeoffset, so a File may
                    // lack either date, unlike LegalDocument's CreationDate below, which is
                    // required.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // LegalDocumentID is the optional foreign key declared near the end of this
                    // method; a File with null here belongs to no legal document.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so values above 2,147,483,647 cannot be stored in this
                    // column.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // The index on LegalDocumentID backs the foreign key, so finding files by
                    // legal document, and the constraint check when a LegalDocument row is
                    // deleted, need not scan the table.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocument carries a type number, a version string and an IsActiveVersion flag.
            // No unique or filtered index in this model limits how many rows have IsActiveVersion
            // set.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // A non-nullable DateTimeOffset becomes a NOT NULL column, so an unset value
                    // in code is stored as the type's default rather than null.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // LegalDocumentTypeID is a plain int with no relationship in this model, so
                    // the database does not check it against any list of types.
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

            // PreviewConfigurationSystem has the same columns as ConfigurationSystem with PersonID
            // added to the key, so each PersonID can hold its own row for a Group and Key,
            // separate from the rows in ConfigurationSystems.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is a bounded string, not a Guid, and has no relationship to any
                    // table here, so the database stores it as given without checking it against a
                    // person record.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key (Group, Key, PersonID) is 360 characters, or 720 bytes as nvarchar,
                    // under the 900-byte limit. The same setting for two people gives two rows.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // PreviewConfigurationSystemText adds PersonID to the text table's key in the same
            // way, giving one row per person, per language, per Group and Key.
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

                    // Four-part key: 120 + 120 + 50 + 120 = 410 characters, or 820 bytes, close to
                    // SQL Server's 900-byte clustered key limit. Widening these columns by more
                    // than 40 characters in total would push the key past it.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Setting holds a binary value under a Guid key. The model has no name or type column,
            // so the meaning of each row comes from whichever SettingID the reading code looks up.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // varbinary(max) has no length cap in the model, and Value may be null because
                    // byte[] is a reference type without IsRequired.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // Visit stores a single visit. It holds personal and identity document fields, host
            // and attendant details, approval and in/out status numbers, several timestamps and
            // the required VisitorID that ties it to a Visitor.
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

                    // Non-null bit columns such as AdvancedAccessNeeded, ExtOpenTime, NdaSigned
                    // and TermsOfUseSigned store false when not set, so an unset flag cannot be
                    // told apart from false. IsExemptBlacklist is the exception: it is bool? and
                    // can be null.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable datetimeoffset, so either can be left
                    // null. ExpArrival and ExpDeparture below have the same type once Up has run.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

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

                    // CreationDate is required and indexed below, so filtering or ordering visits
                    // by creation time can use that index. An unset value is stored as the type's
                    // default, not null.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    // DateOfBirth, DocumentDateOfExpiry and DocumentDateOfIssue stay datetime,
                    // because this migration changes only the two expected times. These three
                    // columns keep a clock time with no offset.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID and GenderID are nullable ints with no relationship
                    // configured, so null is allowed and other values are not checked by the
                    // database.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // This datetimeoffset mapping is where Up's ExpArrival alter gets its store
                    // type. Changing it here without changing Up would change the SQL that Up
                    // produces.
                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    // Same for ExpDeparture, the first column Up alters.
                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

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

                    // IsDelete is a plain non-null flag stored beside DeletedDate and
                    // DeletedUserID. Setting it removes neither the row nor the rows that would
                    // cascade from it.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // Being bool?, IsExemptBlacklist has three states (null, false and true), and
                    // code reading it must handle null separately from false.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    b.Property<string>("LastName")
                        .HasColumnType("nvarchar(max)");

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

                    // PhotoID is the nullable key of the optional Photo relationship declared at
                    // the end; it is indexed below.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are required ints with no relationship
                    // here, so the database does not check their numbers against any lookup table.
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

                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // VisitorID is the non-null key of the required Visitor relationship. A Visit
                    // cannot be saved without an existing Visitor, and deleting that Visitor
                    // deletes the Visit.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitID");

                    // The CreationDate index is the only index on Visit not created for a foreign
                    // key; the PhotoID and VisitorID indexes back their relationships.
                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // VisitCard links a Visit to a Card, with an optional Badge file, a Layout string and
            // an IsActive flag. No unique index limits how many active VisitCards one Card or
            // Visit may have.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID points to a File through an optional relationship with no OnDelete,
                    // so deleting that File does not cascade to the VisitCard.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    // CardID and VisitID are non-null Guids, which makes both links required. Each
                    // is indexed below, so cascade deletes from Cards and Visits can find the
                    // affected rows.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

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

            // Visitor holds identity, notes and blacklist state. Its Visits collection and its
            // three VisitorFile collections come from relationships declared further down, not
            // from columns here.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEVisitorID and UniqueID are nvarchar(450), the length EF Core uses for
                    // indexed strings: 450 characters is 900 bytes, the SQL Server index key
                    // limit. Their indexes below are not unique, so duplicate values are allowed.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // ActiveVisitID is a nullable Guid with no relationship configured. The
                    // database therefore does not check that it names an existing Visit, or one
                    // that belongs to this Visitor.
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

                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // VisitorFile attaches a required File to a required Visit. It can also point at a
            // Visitor through three optional keys, and at a second File as Signature.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // NonDisclosureAgreementID, OtherDocumentID and TermsOfUseID are optional
                    // Guids. The relationships below point all three at Visitor rows, and each
                    // fills a separate collection on Visitor.
                    b.Property<Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    // These six indexes cover every foreign key column of VisitorFile, so cascades
                    // and constraint checks from File, Visit and Visitor can seek rather than
                    // scan.
                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // The remaining Entity calls add relationships to the entities defined above. Here
            // File gets an optional link to LegalDocument, and because WithMany is called empty,
            // LegalDocument has no collection of files.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Photo is an optional File reference with no OnDelete. Under EF's default for
                    // optional links, PhotoID is cleared only on loaded Visit entities and the
                    // database does not cascade, so deleting a File still used as a photo fails
                    // unless those visits are updated first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Required cascade: deleting a Visitor deletes its Visits. Through the Visit
                    // cascades on VisitCard and VisitorFile, it also deletes their visit cards and
                    // visitor files.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge works like Photo: an optional File link with no inverse collection and
                    // no database cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card cascades to each VisitCard that uses it; the Visit itself
                    // stays, but loses that card row.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit removes its VisitCards, and this WithMany names Visit's
                    // VisitCards collection as the inverse navigation.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File removes the VisitorFile rows whose FileID points to it. A
                    // File used only as a VisitorFile's Signature is not covered by this cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // This and the two Visitor links below are optional and each has its own
                    // inverse collection. One VisitorFile can therefore appear in a Visitor's
                    // NonDisclosureAgreements, OtherDocuments or TermsOfUses independently of the
                    // Visit it belongs to.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // Signature is a second, optional link to File with no inverse and no cascade,
                    // separate from the required File link above.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // VisitorFile rows are removed with their Visit. Since WithMany is empty,
                    // Visit has no VisitorFiles collection, and a visit's files are reached by
                    // querying on VisitID.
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
