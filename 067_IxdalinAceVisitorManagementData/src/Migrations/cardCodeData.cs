/*
 * Adds a nullable text column, CODEDATA, to the Cards table, removes it again on rollback, and
 * records the entity model that results. Up and Down are the only parts that change the database.
 * EF Core runs Up when the database moves forward past this migration and Down when it moves back,
 * so the two must stay exact inverses. BuildTargetModel sends nothing to the database. It
 * describes every entity, key, index, relationship and seed row by string name, giving EF Core the
 * model as it stands once this step is applied. The attributes bind the class to the VMContext
 * context and give it the identifier that EF Core sorts migrations by and records once applied.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Ties the migration to VMContext, so it is picked up only when migrations run for that
    /// context. The identifier in the Migration attribute sets this migration's place in the
    /// sequence. EF Core writes that identifier to its history table after Up succeeds. If the
    /// identifier changes, databases that already applied the migration see it as a new one and
    /// would try to add the column a second time.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201207202522_cardCodeData")]
    public class cardCodeData : Migration
    {
        /// <summary>
        /// EF Core calls this when applying the migration. It issues a single schema change and no
        /// data statements, so every existing row in Cards keeps its values and simply gains the
        /// new column.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable is what lets the column be added to a table that already holds rows:
            // each existing card gets NULL, and no default value has to be supplied. No column
            // type is given, so the SQL Server provider uses its default mapping for an unbounded
            // string. That mapping agrees with the nvarchar(max) recorded for CODEDATA in
            // BuildTargetModel below.
            migrationBuilder.AddColumn<string>("CODEDATA", "Cards", nullable: true);
        }

        /// <summary>
        /// EF Core calls this when the database is rolled back to the migration before this one. It
        /// has to undo exactly what Up did and nothing more. Otherwise repeated forward and
        /// backward runs would leave the schema out of step with the history EF Core keeps.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every value stored in CODEDATA. Running Up again brings
            // the column back, but as NULL for every card, so a rollback followed by a reapply
            // loses that data.
            migrationBuilder.DropColumn("CODEDATA", "Cards");
        }

        /// <summary>
        /// Entities are named by string, not by model class, so this description stays fixed even
        /// if those classes are renamed or reshaped later. The method builds metadata only and
        /// produces no schema commands. It has to match the schema that Up and Down leave behind,
        /// or EF Core's idea of the model drifts from the real tables.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // MaxIdentifierLength 128 matches SQL Server's limit on the length of table, column,
            // key and index names, so EF Core shortens any generated name longer than that.
            // IdentityColumn is the SQL Server strategy for integer keys generated on add. Every
            // generated key declared below is a Guid, so the strategy has nothing here to act on.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Card rows hold a generated Guid key and three optional, unbounded text columns.
            // Cards are linked to visits only through VisitCard rows, declared further down.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
            {
                // ValueGeneratedOnAdd on a Guid key means EF Core supplies a value when a new card
                // is added while CardID still holds Guid.Empty. A caller that sets its own
                // non-empty Guid keeps that value.
                b.Property<Guid>("CardID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // ACECardID has no index in this model. As nvarchar(max) it could not be an index
                // key column without a length bound, unlike the nvarchar(450) columns on Visitor.
                b.Property<string>("ACECardID")
                    .HasColumnType("nvarchar(max)");

                // This is the column Up adds, so its presence here is what makes this model
                // describe the schema after Up has run. As a string property with no IsRequired,
                // it is optional, which matches nullable: true in Up.
                b.Property<string>("CODEDATA")
                    .HasColumnType("nvarchar(max)");

                // Number is stored as text rather than a numeric type. Leading zeros and non-digit
                // characters are kept as entered, and ordering on this column is by characters:
                // "10" sorts before "9".
                b.Property<string>("Number")
                    .HasColumnType("nvarchar(max)");

                // The single-column key that VisitCard.CardID refers to in the relationship
                // section. Deleting a card cascades to every VisitCard row that names it.
                b.HasKey("CardID");

                // Cards is the table name that Up and Down address by string. Renaming the table
                // here without matching it in both methods would leave them pointing at a table
                // the model no longer describes.
                b.ToTable("Cards");
            });

            // Settings are identified by a pair of strings rather than a generated id. Each row is
            // one Key within one Group, with an unbounded Value and an optional AdditionalValue.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
            {
                // HasMaxLength(120) and nvarchar(120) agree. The bounded length is what lets Group
                // be part of the primary key, which nvarchar(max) could not be. Group and Key
                // together take at most 240 characters, or 480 bytes at two bytes per nvarchar
                // character. That is within SQL Server's 900-byte limit for a clustered key.
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // Key has the same 120-character bound. A longer Key cannot be stored, because SQL
                // Server refuses a value that does not fit the column instead of shortening it.
                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // AdditionalValue is filled in only in some seed rows, for example receptionist
                // BlacklistingReasonEnabled, the VisitAccessProfile rows for receptionist and
                // host, and the PersonalDataLastName rows. All other seed rows leave it NULL.
                b.Property<string>("AdditionalValue")
                    .HasColumnType("nvarchar(max)");

                // Value holds the setting as text. Every seed row below uses "0" or "1", but the
                // column accepts any string or NULL, so nothing in the schema limits it to those
                // two.
                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // The composite key makes Group plus Key unique, not Key alone. For example,
                // PersonalDataCapturePhoto appears under receptionist with "1", under host with
                // "0" and under visitor with "1". Two seed rows with the same Group and Key would
                // break this key, and EF Core refuses such a model.
                b.HasKey("Group", "Key");

                // The table name used for these rows. The seed data below belongs to this table.
                b.ToTable("ConfigurationSystems");

                // Seed rows are anonymous objects whose property names must match the entity's
                // properties, and each one must supply both key parts. Up contains no InsertData,
                // so this migration writes none of these rows; they are only recorded as the
                // model's seed state. Changing only Value or AdditionalValue counts as an update
                // in the next generated migration. Changing Group or Key counts as deleting one
                // row and inserting another. Key spellings such as
                // BlacklistingReasonDialogLableText must be kept exactly as they are, since rows
                // are matched on the stored key.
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

            // Per-language text entries keyed by Group, Key and Language, so one Group and Key can
            // have a separate row for each language. No seed rows are recorded for this table in
            // the model.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
            {
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // Language is bounded to 50 characters. With the 120-character Group and Key, the
                // key spans at most 290 characters, or 580 bytes.
                b.Property<string>("Language")
                    .HasColumnType("nvarchar(50)")
                    .HasMaxLength(50);

                // IsEnabled is a non-nullable bool. A row inserted without setting it stores
                // false, the CLR default, so every row is either on or off and never unknown.
                b.Property<bool>("IsEnabled")
                    .HasColumnType("bit");

                // Value is optional and unbounded, so a row may have IsEnabled set to true and
                // still hold NULL here. Nothing in the schema ties the two together.
                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // Three-part key. Two rows may share Group and Key as long as their Language
                // differs.
                b.HasKey("Group", "Key", "Language");

                b.ToTable("ConfigurationSystemTexts");
            });

            // File rows describe a stored item through PathName, OriginalName, ContentType, Size,
            // Comment and two optional dates, with an optional link to a LegalDocument. In the
            // relationship section, Visit, VisitCard and VisitorFile all point at this entity.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
            {
                b.Property<Guid>("FileID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Comment")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ContentType")
                    .HasColumnType("nvarchar(max)");

                // CreationDate and ExpirationDate use SQL Server's datetime rather than datetime2.
                // That type has a narrower range and rounds to steps of about three milliseconds,
                // and DateTime.MinValue falls outside its range. Both columns are nullable, so a
                // file may carry neither date.
                b.Property<DateTime?>("CreationDate")
                    .HasColumnType("datetime");

                b.Property<DateTime?>("ExpirationDate")
                    .HasColumnType("datetime");

                // Optional foreign key to LegalDocument, wired up in the relationship section.
                // NULL means the file is tied to no legal document.
                b.Property<Guid?>("LegalDocumentID")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("OriginalName")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("PathName")
                    .HasColumnType("nvarchar(max)");

                // Size is a required 32-bit int. Its largest value is 2,147,483,647, so a larger
                // size does not fit, and a file added without setting it stores 0.
                b.Property<int>("Size")
                    .HasColumnType("int");

                b.HasKey("FileID");

                // By convention EF Core gives each foreign key an index. Because of it, finding
                // the files of one legal document does not have to read the whole Files table.
                b.HasIndex("LegalDocumentID");

                b.ToTable("Files");
            });

            // Legal document rows each carry a VersionNumber, an IsActiveVersion flag and a
            // LegalDocumentTypeID. Nothing in this model limits how many rows of the same type may
            // have IsActiveVersion set.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
            {
                b.Property<Guid>("LegalDocumentID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // CreationDate here is required, unlike the nullable CreationDate on File. A
                // document added without setting it stores DateTime.MinValue, which the datetime
                // column cannot hold.
                b.Property<DateTime>("CreationDate")
                    .HasColumnType("datetime");

                b.Property<bool>("IsActiveVersion")
                    .HasColumnType("bit");

                // LegalDocumentTypeID is a required int with no foreign key, so any number is
                // accepted, and 0 is stored if it is never set.
                b.Property<int>("LegalDocumentTypeID")
                    .HasColumnType("int");

                b.Property<string>("Name")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("PathName")
                    .HasColumnType("nvarchar(max)");

                // VersionNumber is text, so ordering by it compares characters: "1.10" sorts
                // before "1.9".
                b.Property<string>("VersionNumber")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("LegalDocumentID");

                b.ToTable("LegalDocuments");
            });

            // Same shape as ConfigurationSystem, with a third key part, PersonID, so each person
            // can hold their own row for any Group and Key. With three 120-character parts, the
            // key spans at most 360 characters, or 720 bytes.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
            {
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // PersonID is bounded text with no foreign key, so its value is not checked
                // against any other table.
                b.Property<string>("PersonID")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("AdditionalValue")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // Because PersonID is part of the key, the same Group and Key can appear once for
                // each person but not twice for one person.
                b.HasKey("Group", "Key", "PersonID");

                b.ToTable("PreviewConfigurationSystems");
            });

            // Per-person counterpart of ConfigurationSystemText. Group, Key, Language and PersonID
            // together reach 410 characters, or 820 bytes, which is still inside the 900-byte key
            // limit. One more 120-character key column would push the key to 1,060 bytes, past
            // that limit.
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

                // As on ConfigurationSystemText, IsEnabled cannot be NULL and stores false when
                // left unset.
                b.Property<bool>("IsEnabled")
                    .HasColumnType("bit");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("Group", "Key", "Language", "PersonID");

                b.ToTable("PreviewConfigurationSystemTexts");
            });

            // A Setting row is only a generated Guid and an optional binary Value.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
            {
                b.Property<Guid>("SettingID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // The varbinary(max) column stores the bytes exactly as given. No type or format
                // is recorded alongside them, so how the bytes are read is decided wholly by
                // whatever code reads them.
                b.Property<byte[]>("Value")
                    .HasColumnType("varbinary(max)");

                b.HasKey("SettingID");

                b.ToTable("Settings");
            });

            // One row per visit, holding personal and document fields, host and attendant details,
            // expected and actual times, status codes, deletion and blacklist-exemption details,
            // and flags. Every visit must belong to a Visitor through the required VisitorID.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
            {
                b.Property<Guid>("VisitID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // ACEAttendantPersonID and ACEHostPersonID are plain text with no foreign key, so
                // no other table checks them. The host and attendant names are stored in separate
                // columns next to them.
                b.Property<string>("ACEAttendantPersonID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ACEHostPersonID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("AdditionalLastName")
                    .HasColumnType("nvarchar(max)");

                // The non-nullable bool columns, such as AdvancedAccessNeeded, ExtOpenTime,
                // IsSelfRegister and NdaSigned, always hold true or false. A visit added without
                // setting them stores false.
                b.Property<bool>("AdvancedAccessNeeded")
                    .HasColumnType("bit");

                // Arrival and Departure are nullable, so a visit can exist before either is
                // recorded. ExpArrival and ExpDeparture are separate nullable columns, so an
                // expected time and an actual time are never the same field.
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

                // CreationDate is required and has an index further down, so filtering or ordering
                // visits by it does not need a full scan. Like every DateTime here, it uses
                // datetime and inherits that type's range and rounding.
                b.Property<DateTime>("CreationDate")
                    .HasColumnType("datetime");

                b.Property<string>("CreatorUserID")
                    .HasColumnType("nvarchar(max)");

                b.Property<DateTime?>("DateOfBirth")
                    .HasColumnType("datetime");

                // IsDelete, DeletedDate and DeletedUserID are ordinary columns on the row. Setting
                // them leaves the visit in the table, and the cascades in the relationship section
                // run only when the row, or its Visitor, is actually deleted.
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

                // DocumentTypeID and GenderID are nullable ints with no foreign key, so both NULL
                // and any number are accepted.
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

                // IsExemptBlacklist is the only nullable bool on Visit. It has three states, true,
                // false and NULL, while every other flag here has two.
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

                // Optional link to a File, set in the relationship section with no cascade. The
                // database refuses to delete a file that a visit still names as its photo, unless
                // that reference is cleared first, which EF Core does for visits it is tracking.
                b.Property<Guid?>("PhotoID")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Reason")
                    .HasColumnType("nvarchar(max)");

                // StatusApproveID and StatusInOutID are required ints with no foreign key, so a
                // status that is never set is stored as 0.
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

                // UpdateDate is required. Like CreationDate, it stores DateTime.MinValue when
                // unset, which lies outside the datetime range.
                b.Property<DateTime>("UpdateDate")
                    .HasColumnType("datetime");

                b.Property<string>("VisitorClassID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("VisitorClassName")
                    .HasColumnType("nvarchar(max)");

                // A required Guid that is not generated, so the caller must set it to the key of
                // an existing Visitor. Otherwise the foreign key constraint refuses the row.
                b.Property<Guid>("VisitorID")
                    .HasColumnType("uniqueidentifier");

                b.Property<bool>("WasAppliedRetentionPolicy")
                    .HasColumnType("bit");

                // WrongFillData is a required int, so 0 is stored when it is not set.
                b.Property<int>("WrongFillData")
                    .HasColumnType("int");

                b.Property<string>("ZipCode")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("VisitID");

                // The CreationDate index serves date-based queries. The PhotoID and VisitorID
                // indexes back the foreign keys.
                b.HasIndex("CreationDate");

                b.HasIndex("PhotoID");

                // None of these indexes is unique, so many visits can share a visitor, a photo or
                // a creation time.
                b.HasIndex("VisitorID");

                b.ToTable("Visits");
            });

            // Join rows linking one Visit to one Card, with an IsActive flag, a Layout text and an
            // optional BadgeID pointing at a File. Only VisitCardID is unique, so the same card
            // and visit pair may appear in several rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
            {
                b.Property<Guid>("VisitCardID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid?>("BadgeID")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid>("CardID")
                    .HasColumnType("uniqueidentifier");

                b.Property<DateTime>("CreationDate")
                    .HasColumnType("datetime");

                // IsActive is a required bit. The model places no limit on how many active rows
                // one card or one visit may have.
                b.Property<bool>("IsActive")
                    .HasColumnType("bit");

                b.Property<string>("Layout")
                    .HasColumnType("nvarchar(max)");

                b.Property<Guid>("VisitID")
                    .HasColumnType("uniqueidentifier");

                b.HasKey("VisitCardID");

                // Each foreign key column gets its own index. There is no combined index over
                // CardID and VisitID, so a lookup on both uses one of the single-column indexes.
                b.HasIndex("BadgeID");

                b.HasIndex("CardID");

                b.HasIndex("VisitID");

                b.ToTable("VisitCards");
            });

            // Visitor rows hold identifiers, blacklist state and deletion details. Visits hang off
            // a visitor through Visit.VisitorID, and VisitorFile rows can point at a visitor
            // through three optional links.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
            {
                b.Property<Guid>("VisitorID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // On SQL Server, EF Core maps an indexed string column to nvarchar(450) by
                // default. At two bytes per character, 450 characters come to 900 bytes. UniqueID
                // gets the same bound for the same reason.
                b.Property<string>("ACEVisitorID")
                    .HasColumnType("nvarchar(450)");

                // IsBlacklist is a required bit, while BlacklistDate, BlacklistReason,
                // BlacklistedByUserID and BlacklistedByUserFullName are all nullable. The schema
                // does not tie them together: a visitor can be flagged with no date, or carry a
                // reason while IsBlacklist is false.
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

                // Visitor has IsDelete and DeletedUserID but no deletion date column, unlike
                // Visit. Setting IsDelete leaves the row and its visits in place.
                b.Property<bool>("IsDelete")
                    .HasColumnType("bit");

                b.Property<string>("Notes")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("UniqueID")
                    .HasColumnType("nvarchar(450)");

                b.HasKey("VisitorID");

                // Neither index is unique, so two visitors may share an ACEVisitorID or a
                // UniqueID, and the database does not refuse the duplicate.
                b.HasIndex("ACEVisitorID");

                b.HasIndex("UniqueID");

                b.ToTable("Visitors");
            });

            // Each row links a File to a Visit. It can also link to a Visitor through one of three
            // optional foreign keys, and to a second File through SignatureID. FileID and VisitID
            // are required, and the other four keys may be NULL.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
            {
                b.Property<Guid>("VisitorFileID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid>("FileID")
                    .HasColumnType("uniqueidentifier");

                // NonDisclosureAgreementID, OtherDocumentID and TermsOfUseID all point at Visitor,
                // not at separate document tables. Which of them is set decides which of the
                // Visitor's three collections the row shows up in.
                b.Property<Guid?>("NonDisclosureAgreementID")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid?>("OtherDocumentID")
                    .HasColumnType("uniqueidentifier");

                // SignatureID points at File, not at Visitor, so a single row can name two files:
                // the main one in FileID and a signature here.
                b.Property<Guid?>("SignatureID")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid?>("TermsOfUseID")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid>("VisitID")
                    .HasColumnType("uniqueidentifier");

                b.HasKey("VisitorFileID");

                // One index per foreign key, six in all. No combination of columns is unique, so
                // the same file and visit may be linked more than once.
                b.HasIndex("FileID");

                b.HasIndex("NonDisclosureAgreementID");

                b.HasIndex("OtherDocumentID");

                b.HasIndex("SignatureID");

                b.HasIndex("TermsOfUseID");

                b.HasIndex("VisitID");

                b.ToTable("VisitorFiles");
            });

            // Relationships come in a second pass, after every entity has been declared, so each
            // HasOne names a target that already exists in the builder. Calling Entity again with
            // a name used above extends that entity instead of defining a new one.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
            {
                // Many files can share one legal document. WithMany is given no name, so
                // LegalDocument has no collection of its files. The link is optional and has no
                // OnDelete, so EF Core's default for optional links applies and nothing cascades.
                // The database refuses to delete a legal document that files still reference until
                // those references are cleared.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                    .WithMany()
                    .HasForeignKey("LegalDocumentID");
            });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
            {
                // Photo has no inverse collection, so a File does not list the visits that use it
                // as a photo.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                    .WithMany()
                    .HasForeignKey("PhotoID");

                // Required and cascading. Deleting a visitor deletes all of its visits, and
                // through the VisitCard and VisitorFile cascades below, every row tied to those
                // visits as well. IsRequired matches the non-nullable VisitorID column.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                    .WithMany("Visits")
                    .HasForeignKey("VisitorID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
            {
                // Badge is optional with no inverse collection and no cascade. A VisitCard keeps
                // existing if its badge reference is cleared, and a file still used as a badge
                // cannot be deleted in the database.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                    .WithMany()
                    .HasForeignKey("BadgeID");

                // Required and cascading. Deleting a card removes every VisitCard row for it,
                // whichever visit the row belongs to, and leaves those visits untouched.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                    .WithMany("VisitCards")
                    .HasForeignKey("CardID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Also required and cascading, so a VisitCard row is removed when either its card
                // or its visit is deleted. Both keys are required, so neither can be NULL.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                    .WithMany("VisitCards")
                    .HasForeignKey("VisitID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
            {
                // Deleting a File removes the VisitorFile rows that use it as their main file. A
                // file referenced only through SignatureID is handled by the non-cascading link
                // further down instead.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                    .WithMany()
                    .HasForeignKey("FileID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // The three Visitor links each feed their own collection on Visitor, and none of
                // them has an OnDelete. They add no cascade of their own, so deleting a visitor
                // removes a VisitorFile row only when that row falls under the VisitID cascade
                // through one of the visitor's visits.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                    .WithMany("NonDisclosureAgreements")
                    .HasForeignKey("NonDisclosureAgreementID");

                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                    .WithMany("OtherDocuments")
                    .HasForeignKey("OtherDocumentID");

                // Signature is optional with no inverse and no cascade. A file used as a signature
                // cannot be deleted in the database while a VisitorFile row still names it.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                    .WithMany()
                    .HasForeignKey("SignatureID");

                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                    .WithMany("TermsOfUses")
                    .HasForeignKey("TermsOfUseID");

                // Required and cascading, with no collection on Visit, unlike VisitCards. Deleting
                // a visit, directly or through its visitor, deletes every VisitorFile row that
                // carries its VisitID.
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
