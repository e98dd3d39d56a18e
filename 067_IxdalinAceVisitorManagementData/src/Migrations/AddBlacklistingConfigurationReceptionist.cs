/*
 * Adds ten receptionist blacklisting settings to the ConfigurationSystems key-value table and
 * describes the data model as it stands once they exist. Up inserts the ten rows keyed by Group
 * and Key, and Down deletes the same ten pairs, so applying and then reverting leaves that table
 * as it was before. BuildTargetModel issues no changes itself. It declares the entities with their
 * columns, keys, indexes, seed rows and relationships, and EF Core reads it as this migration's
 * target model. The ten inserted rows appear again in that model's seed data with identical
 * values.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to VMContext, so the tools apply it only to that
    /// context's database. The Migration attribute supplies the ID that EF Core sorts migrations by
    /// and records in the migrations history table once Up has run.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20200918071949_AddBlacklistingConfigurationReceptionist")]
    public class AddBlacklistingConfigurationReceptionist : Migration
    {

        /// <summary>
        /// Adds all ten settings in a single InsertData call. Each inner array lines up position by
        /// position with the columns array: the first value goes to Group, the second to Key, the
        /// third to AdditionalValue and the fourth to Value. Reordering one array without the other
        /// writes values into the wrong columns.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // AdditionalValue is passed as an explicit null for all ten rows. This matches the
            // seed entries for these keys in BuildTargetModel, which leave the property out and so
            // default it to null. Because (Group, Key) is the primary key, running this insert
            // against a table that already holds any of these pairs fails with a key violation
            // rather than creating a duplicate.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "receptionist", "BlacklistingCalloutText", null, "1" },
                    { "receptionist", "BlacklistingReasonDialogEnabled", null, "1" },
                    { "receptionist", "BlacklistingReasonDialogHintText", null, "1" },
                    { "receptionist", "BlacklistingReasonDialogLableText", null, "1" },
                    { "receptionist", "BlacklistingReasonDialogModaleText", null, "1" },
                    { "receptionist", "BlacklistingReasonDialogTextField", null, "1" },
                    { "receptionist", "BlacklistingSuccessDialogEnabled", null, "1" },
                    { "receptionist", "BlacklistingSuccessDialogModaleText", null, "1" },
                    { "receptionist", "BlacklistingWarningDialogEnabled", null, "1" },
                    { "receptionist", "BlacklistingWarningDialogModaleText", null, "1" }
                });
        }

        /// <summary>
        /// Reverts Up by removing exactly the ten (Group, Key) pairs it inserted, with one
        /// DeleteData call per row. Other receptionist blacklisting rows in the target model, such
        /// as BlacklistingEnabled or BlacklistingCanRemove, are not inserted by Up and are left
        /// untouched here.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each delete matches on the full composite key (Group, Key). Matching on Key alone
            // could hit rows of another group that share the name, such as IxdalinLogo under
            // "host" and "visitor".
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingCalloutText" });

            // These calls can run in any order, because no relationship in the target model points
            // at ConfigurationSystems, so no delete depends on another.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingReasonDialogEnabled" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingReasonDialogHintText" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingReasonDialogLableText" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingReasonDialogModaleText" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingReasonDialogTextField" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingSuccessDialogEnabled" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingSuccessDialogModaleText" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingWarningDialogEnabled" });

            // Any setting added to Up needs a matching DeleteData here. Without it, reverting
            // would leave that row behind, and reapplying Up would then hit the key violation on
            // it.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "BlacklistingWarningDialogModaleText" });
        }

        /// <summary>
        /// Up's InsertData passes no column types, so the SQL generator reads them from this model,
        /// for example nvarchar(120) for Group and Key. Entity types are named by their full CLR
        /// names as strings. Edits here therefore change how this migration's SQL is typed, not
        /// which rows it touches.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // These are model-wide SQL Server settings. MaxIdentifierLength 128 is the limit that
            // EF Core keeps generated names, such as key and index names, within. IdentityColumn
            // is the default strategy for integer keys, but each key in this model is a Guid or a
            // string, so none of them becomes an identity column.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // VisitCards reference Card rows through a required, cascading relationship configured
            // further down, so deleting a Card removes each VisitCard row that points at it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key makes EF Core supply the value when the
                    // entity is added, so callers need not assign CardID before saving.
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

            // Each row of this key-value settings table is one named setting inside a group. Value
            // and AdditionalValue are stored as unbounded strings, not bits, so the seeded "1" and
            // "0" are text.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at 120 characters because together they form the
                    // primary key, and SQL Server cannot index nvarchar(max). The two columns take
                    // at most 2 × 120 × 2 = 480 bytes of key, within the 900-byte index key limit.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is nullable and is given a value in only two seed rows
                    // below, BlacklistingReasonEnabled and PersonalDataLastName. Every other row
                    // seeds it as null.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key means each name may appear once per group. The same Key
                    // can exist under "receptionist", "host" and "visitor" at the same time, as
                    // IxdalinSupergraphic and IxdalinLogo do.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // HasData identifies each anonymous object by its (Group, Key) pair, so two
                    // entries with the same pair would make the model invalid. The same Key may
                    // still appear under several groups, since the pair differs. Of the
                    // blacklisting keys listed here, only the ten named in Up are inserted by this
                    // migration.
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
                        new { Group = "receptionist", Key = "PersonalDataTermsOfUseSigned", Value = "1" });
                });

            // Holds per-language strings keyed by Group, Key and Language, so one setting name can
            // carry one text per language, along with a non-null IsEnabled bit. No relationship to
            // ConfigurationSystems is declared. A text row can therefore exist without a matching
            // setting row, and deleting a setting leaves its texts in place.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters so that the three-column key stays
                    // indexable: 120 × 2 + 120 × 2 + 50 × 2 = 580 bytes at most, under SQL
                    // Server's 900-byte limit.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bool, so an unset value is stored as false
                    // rather than null.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Stores metadata for a file: its path, original name, content type, size and dates,
            // but no content column. Visits point at a File as their photo, VisitCards as their
            // badge and VisitorFiles as the attached document.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // Both dates use SQL datetime, which rounds to steps of about 3 ms and has a
                    // narrower range than DateTime, so a value such as DateTime.MinValue cannot be
                    // stored.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so the largest value it can record is 2,147,483,647.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // Holds one row per visit, with the visitor's personal and document details for that
            // visit alongside host, attendant, approval, check-in and blacklist-exemption fields.
            // VisitorID ties the row to the Visitor it belongs to.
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

                    // CreationDate and UpdateDate are non-nullable datetime columns, and
                    // DateTime.MinValue is outside SQL datetime's range. Both must therefore hold
                    // a real time before a Visit is saved.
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

                    // DocumentTypeID, GenderID, StatusApproveID and StatusInOutID are plain ints
                    // with no relationship declared in this model. The database therefore checks
                    // them against no lookup table.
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

                    // IsDelete, DeletedDate and DeletedUserID are ordinary columns, and setting
                    // them does not remove the row. The cascading deletes configured below fire
                    // only when the row itself is deleted.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is a nullable bit, so it has three states: true, false and
                    // not set. The flags around it are non-nullable.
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

                    // PhotoID is nullable, so a visit may have no photo. The relationship below
                    // makes File the principal, without cascading.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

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

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitID");

                    // CreationDate is indexed so the database can filter or sort visits by
                    // creation time without scanning the table. PhotoID and VisitorID get their
                    // indexes by EF Core's convention for foreign keys.
                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // Links a Card to a Visit, with an optional badge File, a Layout string and an
            // IsActive flag. A Visit or a Card may have many VisitCard rows, and nothing in the
            // model limits how many of them are active at once.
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

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    // BadgeID, CardID and VisitID are each indexed because EF Core adds an index
                    // for every foreign key. This keeps lookups and cascades by those columns from
                    // scanning the table.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Holds the person across visits. Blacklist state, meaning the flag, date, reason and
            // the user who set it, lives here rather than on Visit. Visits,
            // NonDisclosureAgreements, OtherDocuments and TermsOfUses are its collections, as set
            // by the relationships below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The two indexed string columns use nvarchar(450) instead of nvarchar(max)
                    // because SQL Server cannot index max columns. 450 characters × 2 bytes = 900
                    // bytes, the index key limit.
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

                    // IsBlacklist is non-nullable, so every visitor is either blacklisted or not.
                    // The nullable BlacklistDate, BlacklistReason and blacklisting user fields
                    // carry the details.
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

            // Joins a File to a Visit and, through one of three optional Visitor keys, to the
            // visitor's NDA, terms-of-use or other-document collection. Whichever of
            // NonDisclosureAgreementID, TermsOfUseID and OtherDocumentID is set decides which
            // Visitor collection the row appears in. The model does not require exactly one of
            // them to be set.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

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

                    b.HasKey("VisitorFileID");

                    // All five foreign keys are indexed by EF Core convention, so cascades and
                    // lookups by FileID or VisitID do not scan the whole table.
                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are set in a second pass, after every entity's properties and keys.
            // Calling Entity again with the same name adds to the entity already declared above
            // rather than defining a new one.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // Photo is optional: PhotoID is nullable and no delete behavior is set, so
                    // deleting a File does not cascade to Visits. Tracked Visits get PhotoID
                    // cleared instead. A File still referenced by a Visit the context isn't
                    // tracking is refused by the database constraint.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Visitor is required and cascades, so deleting a Visitor deletes its Visits.
                    // Through the cascades on VisitCard.Visit and VisitorFile.Visit, it also
                    // deletes their VisitCards and VisitorFiles. For example, a visitor with 2
                    // visits, each having 1 card link and 3 files, takes 2 + 2 + 6 = 10 dependent
                    // rows with it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge is optional like Photo, so deleting a badge File does not cascade to
                    // the VisitCard.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Card and Visit are both required and cascading, so a VisitCard row is
                    // removed when either its Card or its Visit is deleted.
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

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // File is required and cascades, so deleting a File removes its VisitorFile
                    // rows while the Visit and Visitor they point at remain.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The three Visitor links share one principal but map to separate collections
                    // on Visitor. They carry no delete behavior, so deleting a Visitor does not
                    // cascade through them.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Visit is required and cascades. WithMany() gives Visit no navigation to
                    // these rows, so a Visit object cannot reach its files directly, and they are
                    // found by querying VisitorFiles by VisitID.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }

    }

}
