/*
 * Changes stored files from a path column to the file bytes themselves: Up empties the
 * file-related tables, drops PathName from Files and LegalDocuments and adds a nullable binary
 * FileValue column to each. Down reverses only the column changes. The deletes run first and in a
 * fixed order: every row or reference that points into Files is cleared before Files is emptied,
 * and Files is emptied before LegalDocuments. BuildTargetModel describes the whole entity model as
 * it stands after Up, including the seeded configuration rows, with both file tables now holding
 * FileValue as varbinary(max). The attributes on the class tie all three methods to VMContext.
 */
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// DbContext ties this migration to VMContext, so EF Core applies it only to that context's
    /// database. The Migration id is written to the __EFMigrationsHistory table once Up has run and
    /// is removed again after Down. EF Core orders migrations by comparing their id strings, so
    /// this migration runs after every migration whose id sorts lower.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201214090236_saveFileInDB")]
    public class saveFileInDB : Migration
    {
        /// <summary>
        /// Removes every row from VisitorFiles, Files and LegalDocuments and clears the two file
        /// references held on Visits and VisitCards. It then swaps PathName for FileValue on Files
        /// and LegalDocuments. The Sql calls go straight to the database, outside EF's change
        /// tracker, so none of EF's client-side handling of optional references applies. Each
        /// reference into Files therefore has to be cleared by these statements, in this order.
        /// Visits and VisitCards keep all their rows; only their file links are lost.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // VisitorFiles is emptied first. Its rows would also be removed by the cascade on
            // FileID when Files is emptied, but SignatureID is a second link into Files with no
            // delete behavior declared in the model below. A row whose SignatureID names a
            // different file than its FileID could therefore stop that file from being deleted.
            // Deleting the whole table up front removes both kinds of reference at once.
            migrationBuilder.Sql("DELETE FROM [VisitorFiles]");
            // Visit rows are kept, and only their photo link is set to null, which the nullable
            // Guid? PhotoID column allows. The model below declares no delete behavior for Photo,
            // so a visit still naming a file would block the later delete of Files. After this
            // statement no visit points into Files.
            migrationBuilder.Sql("UPDATE [Visits] SET [PhotoID] = null");
            // Visit cards keep their rows as well, but BadgeID is a non-cascading foreign key into
            // Files, so it has to be cut before Files is emptied.
            migrationBuilder.Sql("UPDATE [VisitCards] SET [BadgeID] = null");
            // This step runs only after all tables that point into Files are handled. Files must
            // in turn be emptied before LegalDocuments, because File.LegalDocumentID is a foreign
            // key into LegalDocuments.
            migrationBuilder.Sql("DELETE FROM [Files]");
            // This is the last of the deletes. Once it has run, both tables that gain FileValue
            // are empty, so no existing row is left with its old path dropped and the new column
            // null. Legal documents are not recreated here or in Down, so any rows the application
            // needs must be inserted again, with their bytes, after this migration.
            migrationBuilder.Sql("DELETE FROM [LegalDocuments]");

            // The column drops come only after all the deletes, so nothing but the path text
            // itself is discarded with PathName. The same drop-then-add pattern follows for Files.
            migrationBuilder.DropColumn(
                name: "PathName",
                table: "LegalDocuments");

            // No order is needed between the two tables for the schema changes. PathName is not
            // part of the foreign key from Files.LegalDocumentID into LegalDocuments, so dropping
            // it does not affect that constraint.
            migrationBuilder.DropColumn(
                name: "PathName",
                table: "Files");

            // FileValue is added as byte[] with no explicit column type, so the SQL Server
            // provider uses its default mapping for byte[], varbinary(max). This matches the
            // column type recorded in the target model below. With nullable: true the column can
            // be added without a default value, and later inserts may leave it null.
            migrationBuilder.AddColumn<byte[]>(
                name: "FileValue",
                table: "LegalDocuments",
                nullable: true);

            // Files gets the same nullable varbinary(max) FileValue as LegalDocuments.
            migrationBuilder.AddColumn<byte[]>(
                name: "FileValue",
                table: "Files",
                nullable: true);
        }

        /// <summary>
        /// Reverses only the schema. FileValue is dropped from both tables together with any bytes
        /// stored in it, and PathName comes back as a nullable nvarchar(max) column. Rows deleted
        /// by Up are not recreated, and any row inserted while this migration was applied returns
        /// with PathName null. No Sql statements run here, because dropping and adding columns
        /// touches none of the foreign keys between the tables.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping FileValue discards every stored document body in LegalDocuments. After Down
            // has run, nothing in the schema holds those bytes any more.
            migrationBuilder.DropColumn(
                name: "FileValue",
                table: "LegalDocuments");

            // The same applies to Files. Every file's content is lost with this column, while
            // metadata such as OriginalName, ContentType and Size stays in place.
            migrationBuilder.DropColumn(
                name: "FileValue",
                table: "Files");

            // The type nvarchar(max) is given explicitly and matches how string columns without a
            // length appear in the model below, for example Comment and ContentType on File. Being
            // nullable, the column can be added back to tables that already hold rows.
            migrationBuilder.AddColumn<string>(
                name: "PathName",
                table: "LegalDocuments",
                type: "nvarchar(max)",
                nullable: true);

            // Restores PathName on Files with the same type and nullability as on LegalDocuments,
            // so the two tables look alike again after Down.
            migrationBuilder.AddColumn<string>(
                name: "PathName",
                table: "Files",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <summary>
        /// Describes every entity, key, index, seed row and relationship as they stand once Up has
        /// run. Entities are named by strings and properties by their name and CLR type, so this
        /// description does not depend on the current entity classes. EF Core exposes it as this
        /// migration's TargetModel. File and LegalDocument appear here with FileValue and without
        /// PathName, matching the result of Up.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 128 is SQL Server's limit for identifier names; EF uses it when
            // it builds names for keys, indexes and constraints and shortens any that would be
            // longer. The IdentityColumn strategy applies only to numeric properties generated on
            // add. Every generated key in this model is a Guid, and none of the int properties is
            // marked ValueGeneratedOnAdd, so no column here becomes an identity column.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card holds three free-text columns under a Guid key. Cards are linked to visits only
            // through VisitCards, whose required CardID cascades, so deleting a card also deletes
            // its visit-card rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // With ValueGeneratedOnAdd on a Guid key, EF Core creates the value when the
                    // entity is added and has no key set yet, instead of waiting for the database.
                    // The same applies to every Guid key in this model.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Configuration rows are keyed by Group and Key together, so the same Key may appear
            // in several groups, each with its own Value. For example, CanAssignmentCard is "1"
            // under receptionist and "0" under host. Group and Key are capped at 120 characters;
            // nvarchar(max) columns cannot be part of a primary key in SQL Server.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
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

                    // The key order is Group first, then Key, so lookups that give only a Group
                    // can use the primary key index, while lookups by Key alone cannot.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows are part of the model, so the migration tooling compares them with
                    // the previous model's seed rows, matched by (Group, Key), and emits insert,
                    // update or delete operations for the differences. Each pair may appear only
                    // once here, because EF rejects two seed rows with the same key. Every Value
                    // is the text "0" or "1". AdditionalValue is set, always to "1", on only a few
                    // rows and is null on the rest. Anonymous objects carry the values, so no
                    // entity instances are needed.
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
                        new { Group = "visitor", Key = "PersonalDataDocumentArea", Value = "1" }
                    );
                });

            // Holds per-language text for configuration entries. The key adds Language, up to 50
            // characters, to Group and Key, so one (Group, Key) pair can have one row per
            // language, each with its own Value and IsEnabled bit. No relationship ties these rows
            // to ConfigurationSystems, so a text row may exist for a pair that has no
            // configuration row.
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

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The three key columns total 120 + 120 + 50 = 290 characters, which is 580
                    // bytes at 2 bytes per nvarchar character, within SQL Server's 900-byte limit
                    // for a clustered key.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // File now holds its content in FileValue as varbinary(max), in place of the dropped
            // path. OriginalName, ContentType and Size describe the upload next to it. Size is an
            // int, so it can record at most 2,147,483,647, the same as varbinary(max)'s limit of
            // 2^31 − 1 bytes. CreationDate and ExpirationDate are nullable here, unlike
            // LegalDocument's CreationDate.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // This is an optional link into LegalDocuments and is null for files that
                    // belong to no legal document. Its relationship is declared in the second File
                    // block near the end, and the index below supports the joins and the foreign
                    // key check.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocument stores its own document bytes in FileValue alongside a name, a version
            // string and an IsActiveVersion bit. No index, unique or otherwise, is declared on
            // LegalDocumentTypeID, so several rows may share a type, each with its own
            // VersionNumber and active flag. CreationDate is non-null, so every row needs a value
            // when inserted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Mirrors ConfigurationSystem with PersonID added to the key, so each person can hold
            // a separate row for the same (Group, Key). The three 120-character key parts add up
            // to 360 characters, which is 720 bytes as nvarchar and under the 900-byte clustered
            // key limit. No relationship links these rows to ConfigurationSystems or to any person
            // table in this model.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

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

            // Mirrors ConfigurationSystemText with PersonID added. The four key parts total 120 +
            // 120 + 50 + 120 = 410 characters, which is 820 bytes as nvarchar. That leaves 80
            // bytes before the 900-byte clustered key limit, so widening any key column by more
            // than 40 characters would go past it.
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

            // Setting holds only an opaque byte[] Value under a Guid key. The model gives it no
            // name, group or relationship, so a row can be found only by its SettingID.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // A visit keeps the visitor's personal, identity-document, host and attendant details
            // in its own columns, and VisitorID is its only required link. DateOfBirth and the two
            // document dates use plain datetime, with no offset, while arrival, departure and
            // audit times use datetimeoffset. The indexes on CreationDate, PhotoID and VisitorID
            // back lookups and joins by those columns.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AdditionalLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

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

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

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

                    // DocumentTypeID and GenderID are nullable ints with no relationship in this
                    // model, so the schema accepts any int value or null for them.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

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

                    // IsDelete is a non-null bit, while DeletedDate and DeletedUserID are
                    // nullable. The schema therefore does not force a date or user to be stored
                    // when the flag is set; the application has to keep these three columns
                    // consistent.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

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

                    // This is an optional link into Files through the Photo relationship. Up sets
                    // it to null on every visit before Files is emptied.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are non-null ints with no relationship
                    // declared. Each insert needs a value, and 0 is accepted if none is set in
                    // code.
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

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitID");

                    // CreationDate gets its own index, apart from the key, so queries that filter
                    // or sort visits by creation time can use it.
                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // VisitCard links a Visit to a Card, with an optional BadgeID into Files and an
            // IsActive bit. CardID and VisitID are both required and cascade, so deleting either
            // the card or the visit deletes the link row. BadgeID does not cascade, which is why
            // Up clears it before deleting Files.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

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

            // ACEVisitorID and UniqueID are nvarchar(450) rather than max, and both are indexed.
            // At 2 bytes per character, 450 characters is 900 bytes, the length EF Core gives
            // indexed strings by default on SQL Server; nvarchar(max) columns cannot be index
            // keys. Neither index is unique, so the schema allows duplicate values. ActiveVisitID
            // is a plain nullable Guid with no relationship declared.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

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

                    // IsBlacklist is a non-null bit, while BlacklistDate, BlacklistReason and both
                    // BlacklistedBy columns are nullable, so the schema does not require them to
                    // be filled when the flag is set.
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

            // VisitorFile links a file to a visit, and both FileID and VisitID are required.
            // NonDisclosureAgreementID, OtherDocumentID and TermsOfUseID are optional Guids whose
            // relationships point at Visitor, each filling one of Visitor's collections.
            // SignatureID is a second, optional link into Files. Every foreign key column here has
            // its own index.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .HasColumnType("uniqueidentifier")
                        .ValueGeneratedOnAdd();

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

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

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // The relationships sit in a second block for each entity, after every entity type
            // above, so both ends of each link are already defined. File to LegalDocument is
            // optional, has no navigation back from LegalDocument and declares no delete behavior,
            // so deleting a legal document in the database is not cascaded to the files that name
            // it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Photo points into Files with no navigation back from File. Visitor to Visits is
            // required and cascades. Deleting a visitor therefore deletes its visits, and through
            // the VisitID cascades below also their VisitCards and VisitorFiles rows. For example,
            // one visitor with two visits, each with one card link and one file link, loses five
            // rows besides its own.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // A VisitCard depends on three tables. Badge is optional and does not cascade, while
            // Card and Visit are required and cascading, so a visit-card row disappears whenever
            // its card or its visit is deleted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The cascade on File means that deleting a file in the database also deletes the
            // VisitorFile rows whose FileID names it. Signature into Files and the three links
            // into Visitor declare no delete behavior, so deleting a visitor or a signature file
            // that a row still names is not cascaded. The required Visit link cascades, like
            // VisitCard's.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // NonDisclosureAgreement, OtherDocument and TermsOfUse all point at Visitor,
                    // each through its own Visitor collection, so EF can load a visitor's rows for
                    // each of them separately.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // Signature has no navigation back from File. Because it is optional and
                    // non-cascading, it is a reference into Files that the File cascade does not
                    // remove, which is why Up empties VisitorFiles first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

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
