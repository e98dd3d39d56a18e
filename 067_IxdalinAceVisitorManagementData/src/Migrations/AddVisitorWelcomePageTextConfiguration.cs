/*
 * Adds three visitor-group settings to the ConfigurationSystems table and records the database
 * model expected once they exist. Up inserts the rows VisitorWelcome, VisitorEnterYourVisitorId
 * and VisitorNeedHelp under Group "visitor" with Value "1". Down removes the same three rows by
 * their (Group, Key) pair, so the two methods must change together whenever a key is renamed or
 * added. BuildTargetModel describes the tables of the VMContext model as they stand after Up,
 * including seed rows that now end with the three new keys. EF Core applies migrations in the
 * order of their ids and stores each applied id in its history table, so Up runs once per database
 * unless Down is run first.
 */
using System;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds the migration to VMContext and gives its id. The timestamp prefix of the id sets its
    /// place among the migrations, so it runs after any migration with an earlier prefix. The id
    /// string, not the class name, is what gets recorded as applied. Changing it would make an
    /// already migrated database treat this migration as new and run Up again, which would then
    /// collide with the rows already present.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201021115920_AddVisitorWelcomePageTextConfiguretion")]
    public class AddVisitorWelcomePageTextConfiguration : Migration
    {
        /// <summary>
        /// Writes the three rows as plain inserts. Each call lists all four columns, so
        /// AdditionalValue is written as NULL explicitly and Value as the string "1", matching the
        /// nvarchar(max) column described below. The calls are independent, and their order does
        /// not matter because no row refers to another.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The target model records the key as (Group, Key). This insert is therefore rejected
            // if a "visitor"/"VisitorWelcome" row already exists, for example one added by hand.
            // In that case Up fails instead of duplicating the setting.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "VisitorWelcome", null, "1" }
            );

            // Same shape as the insert above, with only Key differing. A row with this Key under
            // another Group would not clash, because the key is the pair and not Key alone.
            migrationBuilder.InsertData(
               table: "ConfigurationSystems",
               columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
               values: new object[] { "visitor", "VisitorEnterYourVisitorId", null, "1" }
            );

            // Third and last setting of this migration. Down deletes it, and the HasData list in
            // BuildTargetModel ends with the same three keys, so all three places have to be kept
            // in step.
            migrationBuilder.InsertData(
               table: "ConfigurationSystems",
               columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
               values: new object[] { "visitor", "VisitorNeedHelp", null, "1" }
            );
        }

        /// <summary>
        /// Reverses Up by deleting the rows it inserted. Each delete matches on both key columns,
        /// so a row with the same Key under another Group, such as "host", is left alone. Running
        /// Down returns the settings table to the state of the previous migration, where these
        /// three keys do not exist.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The deletes run in a different order from the inserts in Up. This is harmless
            // because the three rows are independent and no relationship in the model points at
            // ConfigurationSystems.
            migrationBuilder.DeleteData(table: "ConfigurationSystems", keyColumns: new[] { "Group", "Key" }, keyValues: new object[] { "visitor", "VisitorEnterYourVisitorId" });
            // keyValues is positional: the first value is matched against Group and the second
            // against Key. Swapping them would match no row.
            migrationBuilder.DeleteData(table: "ConfigurationSystems", keyColumns: new[] { "Group", "Key" }, keyValues: new object[] { "visitor", "VisitorNeedHelp" });
            // Removes the row Up inserted first. The other visitor rows in the seed list, such as
            // VisitorAdvAuthEnabled, are not touched by Down.
            migrationBuilder.DeleteData(table: "ConfigurationSystems", keyColumns: new[] { "Group", "Key" }, keyValues: new object[] { "visitor", "VisitorWelcome" });
        }

        /// <summary>
        /// Describes the model as it should be once Up has run, and EF Core exposes it through the
        /// migration's TargetModel. Entities are named by their full type names as strings, so this
        /// description stays as written even when the model classes change later. Relationships are
        /// declared in a second pass near the end, after every entity they join has been described.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide settings. ProductVersion records the EF Core version the model was
            // described with. MaxIdentifierLength 128 is SQL Server's limit on names, so a key,
            // index or constraint name longer than that would be shortened. IdentityColumn is the
            // default generation for numeric keys, but every key below is a Guid or a string, so
            // no IDENTITY column results from it here.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Cards holds a Guid key plus two free-text columns. It is the principal of the
            // required Card relationship on VisitCard, configured near the end, where deleting a
            // card cascades to its VisitCards rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key means EF Core supplies a new Guid when an
                    // entity is added with the key left at its default, so callers may leave it
                    // unset.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // As nvarchar(max) this column has no length limit, and SQL Server cannot use
                    // such a column as an index key.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardID");

                    // Other entities reach this table only through VisitCard.CardID.
                    b.ToTable("Cards");
                });

            // Key/value settings addressed by the pair Group and Key. The same Key may appear
            // under several Groups with different values. For example, CanAssignmentCard is "1"
            // for receptionist and "0" for host, and both rows coexist because the pairs differ.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at 120 characters, and a longer value is rejected
                    // by the database on save. As nvarchar(120) each key column takes at most 240
                    // bytes, so the composite key needs at most 480 bytes, within SQL Server's
                    // 900-byte clustered index key limit.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is nullable text. In the seed data it is set only for a few
                    // keys, such as BlacklistingReasonEnabled, PersonalDataLastName and
                    // VisitAccessProfile, and left null for the rest.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is text, so flags are stored as the strings "1" and "0" rather than as
                    // bits, and code reading them gets strings back.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The primary key is the composite (Group, Key), and InsertData in Up and
                    // DeleteData in Down both address rows through this pair.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows the model expects in the table. Each anonymous object names Group,
                    // Key and Value, and adds AdditionalValue only where needed; an omitted
                    // AdditionalValue means null. Every (Group, Key) pair must be unique, so
                    // adding an entry whose pair is already listed would make EF Core reject the
                    // seed data. In the host group several keys, such as PersonalDataCapturePhoto
                    // and PersonalDataScanDocument, carry "0" where the receptionist row with the
                    // same Key carries "1".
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
                        new { Group = "visitor", Key = "VisitorAdvAuthEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthQuestion", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteTitle", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithoutVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorWelcome", Value = "1" },
                        new { Group = "visitor", Key = "VisitorEnterYourVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNeedHelp", Value = "1" }
                    );
                });

            // Texts keyed by Group, Key and Language, so one setting can hold a separate Value and
            // IsEnabled flag for each language. No seed rows are listed for this table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is limited to 50 characters and forms the third key column. Two
                    // rows that differ only in Language are therefore distinct.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a non-nullable bit, so every text row carries an explicit true
                    // or false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Metadata for a stored file: PathName and OriginalName are text and Size is an int,
            // and the content itself is not a column here. File is the target of Visit.Photo,
            // VisitCard.Badge and VisitorFile.File, and none of these relationships has a
            // navigation back on File.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetime columns. SQL Server
                    // datetime accepts only years 1753 to 9999 and rounds to about 3 milliseconds,
                    // so DateTime.MinValue cannot be saved into them.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so the largest value it can hold is 2,147,483,647.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // Same Group/Key/Value/AdditionalValue shape as ConfigurationSystems, with PersonID
            // added as a third key column. Each PersonID can therefore hold its own row for any
            // Group and Key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is a string of up to 120 characters, not a Guid, and no
                    // relationship in this model ties it to another table.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key (Group, Key, PersonID) means the same setting for two
                    // different PersonIDs takes two rows.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Per-PersonID counterpart of ConfigurationSystemTexts, with a four-column key (Group,
            // Key, Language, PersonID). At 2 bytes per character, 120+120+50+120 characters of
            // nvarchar come to 820 bytes, just under SQL Server's 900-byte limit for a clustered
            // index key.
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

            // One row per visit. It holds the visitor's personal data for that visit, such as
            // names, address and identity document fields, alongside host, attendant, status and
            // signing details. The Visitor row itself has none of these columns, only ids,
            // blacklist data and delete data.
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

                    // CreationDate and UpdateDate are non-nullable, so each visit must carry both.
                    // DateTime's default value falls before datetime's 1753 lower bound and would
                    // be rejected on save.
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

                    // DocumentTypeID and GenderID are nullable ints with no relationship in this
                    // model, so their values are not checked against another table.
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

                    // IsExemptBlacklist is a nullable bit, so it has three states: true, false and
                    // null.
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

                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are non-nullable ints with no relationship
                    // here, so a visit saved without setting them stores 0.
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

                    // VisitorID is the required foreign key to Visitors. The relationship near the
                    // end makes deleting a Visitor cascade to its visits.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitID");

                    // Besides the key there are three non-unique indexes: one on CreationDate,
                    // which supports lookups and ordering by that date, and one each on the
                    // PhotoID and VisitorID foreign keys.
                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // Links a Card to a Visit, optionally with a Badge file. The key is its own Guid
            // rather than the pair (CardID, VisitID), and the indexes on those columns are
            // non-unique, so the model allows the same card to be linked to the same visit more
            // than once.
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

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Visitor identity row holding ids, blacklist data and delete flags, while per-visit
            // personal data lives on Visit. It is the principal of Visit.Visitor and of three
            // optional VisitorFile relationships.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEVisitorID and UniqueID are nvarchar(450) rather than max because both are
                    // indexed. At 2 bytes per character, 450 characters come to 900 bytes, which
                    // fits SQL Server's 900-byte index key limit.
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

                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    // Both indexes are non-unique, so the database allows two visitors to share an
                    // ACEVisitorID or a UniqueID. Null is also allowed in either column.
                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // Attaches a File to a Visit, and optionally to a Visitor through three separate
            // foreign keys: NonDisclosureAgreementID, OtherDocumentID and TermsOfUseID. Nothing in
            // the model requires any of the three to be set.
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

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("OtherDocumentID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships, declared after all entities. Photo is optional: PhotoID may be null
            // and no delete behaviour is named, so EF Core's default for optional relationships
            // applies. Deleting a tracked File therefore sets PhotoID to null on tracked visits
            // instead of deleting them.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // Visitor is required and cascades on delete: removing a Visitor removes its
                    // Visits, and through the cascades below also those visits' VisitCards and
                    // VisitorFiles. For example, a visitor with two visits, each holding one card,
                    // loses both visits and both VisitCards rows. The two Card rows stay, because
                    // the cascade runs from Card to VisitCard and not back.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Badge is optional and points at a File with no navigation back. As with Photo, the
            // default for optional relationships applies on delete.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Card is required and cascades, so deleting a Card deletes every VisitCard
                    // that references it, whatever visit that VisitCard belongs to.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Visit is also required and cascades, so a VisitCard is removed when either
                    // its Card or its Visit is deleted.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // File is required and cascades, so deleting a File deletes the VisitorFile
                    // rows that point to it. A Visit.Photo or VisitCard.Badge pointing to the same
                    // file follows the optional default instead.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The three Visitor links are optional, and each has its own inverse
                    // collection on Visitor. A VisitorFile therefore shows up in
                    // NonDisclosureAgreements, OtherDocuments or TermsOfUses depending on which
                    // column holds the visitor's id.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    // No delete behaviour is named for these optional links, so deleting a tracked
                    // Visitor nulls the matching column on tracked VisitorFile rows instead of
                    // deleting them. Those rows are still removed when their Visit is removed by
                    // the Visitor-to-Visit cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    // TermsOfUseID follows the same rules as the two links above. A single
                    // VisitorFile may set none, one or several of the three columns, since nothing
                    // in the model restricts it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Visit is required and cascades, which is the path by which deleting a
                    // Visitor, through its Visits, also deletes VisitorFiles. Unlike
                    // VisitCard.Visit, this relationship has no inverse collection on Visit.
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
