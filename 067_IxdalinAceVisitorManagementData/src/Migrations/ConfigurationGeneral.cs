/*
 * Moves three settings rows in the ConfigurationSystems table out of the per-role groups and into
 * one shared "general" group, and changes host PersonalDataCapturePhoto from "1" to "0". Up
 * deletes seven role-scoped rows: the logo and supergraphic keys under host, receptionist and
 * visitor, plus receptionist ReceptionistFirstSave. It then updates the one host row and inserts
 * the three "general" rows. Down undoes each step in mirrored order. BuildTargetModel describes in
 * memory the whole data model as it stands after Up, seed rows included, and EF Core compares
 * against it when the next migration is generated; it sends no SQL of its own.
 */
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to VMContext, so migration tooling lists it
    /// only for that context. EF Core writes the identifier string into its migrations history
    /// table after Up succeeds and sorts it against other migration identifiers to decide the order
    /// in which they run. For that reason the identifier must stay unchanged once the migration has
    /// been applied to any database.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20200929120900_ConfigurationGeneral")]
    public class ConfigurationGeneral : Migration
    {
        /// <summary>
        /// Every statement finds its rows by the full composite primary key (Group, Key), the same
        /// key the target model below declares with HasKey. keyColumns and keyValues pair up by
        /// position: the first value is the Group and the second is the Key. Swapping them would
        /// search for a group named after a key and match nothing. The deletes run first and the
        /// insert last. The inserted rows all use Group "general" and the deleted ones use role
        /// groups, so no key is both removed and added by this method.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Removes the logo row under host. This delete and the six after it remove exactly the
            // seven rows that Down later puts back, so Up and Down stay mirror images as long as
            // both lists change together.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "IxdalinLogo" });

            // Removes the supergraphic row under host. Host and visitor each lose two rows here,
            // the logo and supergraphic keys, and receptionist loses three, adding
            // ReceptionistFirstSave. That gives 2 + 2 + 3 = 7 deletes in all.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "IxdalinSupergraphic" });

            // Removes the logo row under receptionist. Down reinserts it with Value "1", the same
            // value the new "general" logo row receives. The stored flag value is therefore "1"
            // whichever way the migration last ran.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "IxdalinLogo" });

            // Removes the supergraphic row under receptionist. After Up, no role group holds
            // either the logo or the supergraphic key.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "IxdalinSupergraphic" });

            // ReceptionistFirstSave is deleted only under receptionist; Up deletes no host or
            // visitor row with this key. Its replacement under "general" keeps Value "0", and Down
            // restores the receptionist row with "0" as well.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "ReceptionistFirstSave" });

            // Removes the logo row under visitor. Up inserts and updates no visitor rows, so the
            // visitor group only shrinks here.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "IxdalinLogo" });

            // Removes the supergraphic row under visitor, the last of the seven deletes that come
            // before the single update.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "IxdalinSupergraphic" });

            // Changes only the Value column of one existing row and leaves AdditionalValue and
            // both key parts as they are. The flag is written as the text "0" because the column
            // is nvarchar(max), not bit. If no row matches host PersonalDataCapturePhoto, the
            // UPDATE affects zero rows and no row is created in its place. The receptionist row
            // with the same Key keeps "1", because the key includes Group.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataCapturePhoto" },
                column: "Value",
                value: "0");

            // Each row of the two-dimensional array becomes one table row, with values taken by
            // position from the columns array. For example, { "general", "ReceptionistFirstSave",
            // null, "0" } becomes Group "general", Key "ReceptionistFirstSave", AdditionalValue
            // NULL and Value "0". If any of these three keys already exists under "general", the
            // insert hits a primary key violation.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "general", "ReceptionistFirstSave", null, "0" },
                    { "general", "IxdalinSupergraphic", null, "1" },
                    { "general", "IxdalinLogo", null, "1" }
                });
        }

        /// <summary>
        /// Reverts Up in mirrored order: it removes the three "general" rows, sets the host flag
        /// back, then reinserts the seven per-role rows. The reinserted rows carry the literal
        /// values written below, not whatever the deleted rows held when Up ran.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the "general" logo row inserted by Up, again matching on both key columns.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "IxdalinLogo" });

            // Removes the "general" supergraphic row inserted by Up.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "IxdalinSupergraphic" });

            // Removes the "general" ReceptionistFirstSave row. After this and the two deletes
            // above, no "general" row from Up remains.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "ReceptionistFirstSave" });

            // Restores host PersonalDataCapturePhoto to "1". As in Up, only Value changes, and a
            // missing row means zero rows are affected.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataCapturePhoto" },
                column: "Value",
                value: "1");

            // Inserts seven rows, the same set Up deleted, in a different order. Each row has its
            // own key, so the order among them has no effect. Every logo and supergraphic row gets
            // "1" and ReceptionistFirstSave gets "0". An existing row with any of these keys would
            // make the insert fail on the primary key.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "receptionist", "ReceptionistFirstSave", null, "0" },
                    { "receptionist", "IxdalinSupergraphic", null, "1" },
                    { "host", "IxdalinSupergraphic", null, "1" },
                    { "visitor", "IxdalinSupergraphic", null, "1" },
                    { "receptionist", "IxdalinLogo", null, "1" },
                    { "host", "IxdalinLogo", null, "1" },
                    { "visitor", "IxdalinLogo", null, "1" }
                });
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Model-wide settings. Identifiers may be up to 128 characters, the SQL Server limit,
            // and integer keys would default to identity columns. No primary key in this model is
            // an integer: every key is a Guid or text. The identity strategy therefore applies to
            // none of the entities declared here.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Declares Card, with a Guid key and two unbounded text columns. Its VisitCards
            // collection is connected further down, where VisitCard declares a required, cascading
            // CardID, so removing a card also removes its links to visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd makes EF Core supply the key value when a new Card is
                    // added. The same setting appears on every single-column Guid key in this
                    // model: CardID, FileID, VisitID, VisitCardID, VisitorID and VisitorFileID.
                    b.Property<System.Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // This is a single-column primary key. No index is declared on Number or on
                    // the other text column, so a search by either one has no index to use.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Declares the key-value settings table that Up and Down edit. Both key parts are
            // bounded text so they can form the primary key together, while Value and
            // AdditionalValue are unbounded text. The seed rows listed further down are what EF
            // Core compares against when it generates data statements.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group uses nvarchar(120), not nvarchar(max), because SQL Server cannot use
                    // an nvarchar(max) column in an index key. With Key at the same size, the pair
                    // takes at most (120 + 120) × 2 bytes = 480 bytes, within the 900-byte
                    // clustered key limit.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Key has the same 120-character limit. A longer key or group name does not
                    // fit the column, and SQL Server rejects the insert or update instead of
                    // storing it.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is null on most seed rows. It is "1" on only five:
                    // receptionist BlacklistingReasonEnabled, and PersonalDataLastName and
                    // VisitAccessProfile under both receptionist and host.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value holds each flag as text, and every seed row uses either "1" or "0".
                    // Numeric or boolean meaning comes only from how that text is read.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Because of the composite key, the same Key can appear once per Group. That
                    // is why PersonalDataCapturePhoto can be "1" under receptionist and "0" under
                    // host, and why every DeleteData and UpdateData call above passes both
                    // columns.
                    b.HasKey("Group", "Key");

                    // Maps the entity to ConfigurationSystems, the table name used by every
                    // DeleteData, UpdateData and InsertData call in Up and Down.
                    b.ToTable("ConfigurationSystems");

                    // The seed matches the table after Up. ReceptionistFirstSave,
                    // IxdalinSupergraphic and IxdalinLogo appear only under "general", and host
                    // PersonalDataCapturePhoto is "0". Changing a row here without a matching
                    // migration makes the next migration emit insert, update or delete statements
                    // for it.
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
                        });
                });

            // Declares per-language text settings keyed by Group, Key and Language. The table has
            // no seed rows and no declared relationship to ConfigurationSystems. Up and Down
            // therefore leave it untouched, even though it shares the Group and Key column shape.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Group matches the 120-character limit used in ConfigurationSystems.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Key also matches ConfigurationSystems, but because no foreign key is
                    // declared, nothing makes a text row's Group and Key exist in the settings
                    // table.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is capped at 50 characters. The three key columns together take at
                    // most (120 + 120 + 50) × 2 = 580 bytes, under the 900-byte key limit.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a real bit column and non-nullable, unlike the text flags in
                    // ConfigurationSystems, so every text row has an explicit true or false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // Value is unbounded text and may be null.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Three-part key: the same Group and Key can appear once for each Language.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Declares File, which holds metadata for a stored file: its names, content type,
            // path, size and optional creation and expiration times. Visit.Photo, VisitCard.Badge
            // and VisitorFile.File all point at it. Of the three, only VisitorFile is set to
            // cascade when a File row is deleted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<System.Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // This column is datetime, not datetime2. SQL Server rounds such values to
                    // increments of .000, .003 or .007 seconds, so a time read back can differ
                    // from the one written by a few milliseconds.
                    b.Property<System.DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    // ExpirationDate is nullable, so a file row can exist with no expiry at all.
                    b.Property<System.DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so its largest value is 2,147,483,647. A byte count
                    // for a 3 GB file would not fit.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // The Guid key is the only index on this table. A lookup by PathName or
                    // OriginalName has no index to use.
                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // Declares Visit, one visit by a visitor. It holds personal data columns plus arrival,
            // departure, approval, in/out status, deletion and blacklist-exemption columns. Its
            // relationships are declared in the second pass below: a required Visitor with cascade
            // and an optional Photo file.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // The Guid key is generated on add, like the other Guid keys in this model.
                    b.Property<System.Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AdditionalLastName")
                        .HasColumnType("nvarchar(max)");

                    // This bool maps to a non-nullable bit, so the column has no unknown state; an
                    // unset value is stored as false.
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

                    // CreationDate is non-nullable and has an index, declared below, while most
                    // other dates on Visit are nullable and not indexed.
                    b.Property<System.DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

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

                    // DocumentTypeID and GenderID are plain nullable ints. This model declares no
                    // relationship for them, so the database enforces no reference behind either
                    // value.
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

                    // IsDelete, DeletedDate and DeletedUserID are ordinary columns. Setting
                    // IsDelete removes no row, and the Visit stays reachable through its indexes
                    // and relationships.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is bool? and maps to a nullable bit, giving three states:
                    // null, false and true.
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

                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // PhotoID is the nullable foreign key for the optional Photo relationship
                    // declared below. It is indexed, and a null value means the visit has no photo
                    // file.
                    b.Property<System.Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are required ints with no declared
                    // relationship. A value left unset in code is written as 0, not NULL.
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

                    // UpdateDate is non-nullable, so every visit row carries a value, unlike
                    // LastUpdateStatusApproveTime and LastUpdateStatusInOutTime above.
                    b.Property<System.DateTime>("UpdateDate")
                        .HasColumnType("datetime");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // VisitorID is required. The relationship below makes every visit row point at
                    // an existing Visitor and cascades deletes from it.
                    b.Property<System.Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // Single Guid primary key. The three indexes that follow are non-unique, so
                    // several visits may share a creation time, a photo or a visitor.
                    b.HasKey("VisitID");

                    // This index on CreationDate lets range filters and sorting by creation time
                    // avoid a full table scan.
                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    // Maps to Visits, the table that VisitCards and VisitorFiles reference through
                    // VisitID.
                    b.ToTable("Visits");
                });

            // Declares VisitCard, which links a Visit to a Card, with an active flag, layout text
            // and an optional Badge file. CardID and VisitID are both required and cascade, so the
            // row disappears when either parent is deleted.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<System.Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is nullable: a visit-card link can exist without a badge file.
                    b.Property<System.Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    // IsActive is a non-nullable bit. The table allows any number of active rows
                    // for the same card or visit.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // The table has its own Guid key, not a (VisitID, CardID) composite, and the
                    // indexes below are non-unique. The same card can therefore be linked to the
                    // same visit more than once.
                    b.HasKey("VisitCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Declares Visitor, the person record that visits hang off. It carries blacklist
            // columns and three document collections that are filled through VisitorFile's
            // nullable links.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<System.Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // This column is nvarchar(450), not max, because it is indexed: 450 characters
                    // at 2 bytes each is 900 bytes, the SQL Server index key limit. UniqueID below
                    // is sized the same way for the same reason.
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

                    // IsBlacklist is the flag. BlacklistDate, BlacklistReason and the two
                    // blacklisted-by columns are separate nullable columns, and nothing in the
                    // model ties their values to the flag.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // IsDelete and DeletedUserID are ordinary columns. The cascade from Visitor to
                    // Visit below acts only when a Visitor row is actually deleted, not when this
                    // flag is set.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    // This index and the one on UniqueID are non-unique, so the database lets two
                    // visitors hold the same value in either column.
                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // Declares VisitorFile, which ties a File to a Visit and, through three nullable
            // columns, to a Visitor. The column that is filled decides which Visitor collection
            // the row appears in: NonDisclosureAgreements, OtherDocuments or TermsOfUses.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<System.Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // FileID is required and cascades from File. The index on it is non-unique, so
                    // one File can back many VisitorFile rows.
                    b.Property<System.Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // NonDisclosureAgreementID, OtherDocumentID and TermsOfUseID are each nullable
                    // Guids pointing at Visitor. No rule here stops one row from filling more than
                    // one of them, or none.
                    b.Property<System.Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid?>("OtherDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    // VisitID is required, so every VisitorFile belongs to exactly one visit, even
                    // when its Visitor links are all null.
                    b.Property<System.Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Each of the five foreign key columns gets its own index, so lookups from
                    // File, Visit or any of the three Visitor columns can use an index.
                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared in this second pass, after every entity exists, so each
            // HasOne can name its target by its string entity name.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Optional link to File with no inverse collection on File. No OnDelete is
                    // given, so EF Core's default for an optional relationship applies instead of
                    // a cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Required and cascading. Deleting a Visitor deletes its Visits, and through
                    // the cascades on VisitCard.VisitID and VisitorFile.VisitID also their
                    // VisitCards and VisitorFiles. Example: a visitor with 2 visits, each with 1
                    // card link and 3 files, removes 1 + 2 + 2 + 6 = 11 rows.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitCard has one optional relationship, Badge, and two required ones, Card and
            // Visit, that both cascade.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge has no inverse collection and no OnDelete, so removing the File is not
                    // set to remove the VisitCard.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card removes every VisitCard that references it, across all
                    // visits. The Visit rows themselves stay.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit removes its VisitCards, but the Card rows they pointed at
                    // remain for other visits.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitorFile has two required cascading relationships, File and Visit, and three
            // optional links to Visitor, each with its own inverse collection.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File removes every VisitorFile row that points at it. Visit.Photo
                    // and VisitCard.Badge references to the same File carry no such cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // This link and the next two have no OnDelete. Unlike VisitID, they do not
                    // cascade when the referenced Visitor is deleted.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    // This link fills the Visitor's OtherDocuments collection, using the same
                    // optional pattern as the link above.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // This link fills the Visitor's TermsOfUses collection and does not cascade
                    // either.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Required and cascading, but WithMany() names no collection, so Visit has no
                    // navigation to its files. From the Visit side, they are found by querying
                    // VisitorFile on VisitID.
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
