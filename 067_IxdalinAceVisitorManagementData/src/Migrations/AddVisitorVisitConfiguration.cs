/*
 * Adds six "visitor" group rows to the ConfigurationSystems key/value table, and removes those
 * same six rows when the migration is reverted. Up and Down touch only that table and address each
 * row by its composite Group and Key primary key. Every inserted row has Value "1" and no
 * AdditionalValue. BuildTargetModel rebuilds the whole database model as it stands after Up,
 * including the full seed list for ConfigurationSystems, whose last six entries are the rows
 * inserted here. EF Core pairs Up with that model when it applies the migration, so the table and
 * column names used in the data calls must match the entities described there.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to VMContext, so the migrations tooling applies
    /// it only for that context. The Migration attribute supplies the id that EF Core sorts
    /// migrations by and records in its history table once Up succeeds.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20201022100700_AddVisitorVisitConfiguration")]
    public class AddVisitorVisitConfiguration : Migration
    {
        /// <summary>
        /// Inserts the six rows with a single InsertData call. The two-dimensional array holds one
        /// record per row and one value per name in the column array, in the same order, so each
        /// inner row needs exactly four values: Group, Key, AdditionalValue and Value. For example,
        /// the first row maps "visitor" to Group, "VisitorCheckDataHeader" to Key, null to
        /// AdditionalValue and "1" to Value. Group and Key form the primary key, so the insert
        /// fails if any of these pairs already exists.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // visitor visit data
            migrationBuilder.InsertData("ConfigurationSystems", new string[] { "Group", "Key", "AdditionalValue", "Value" },
                new object[,]
                {
                    { "visitor", "VisitorCheckDataHeader", null, "1" },
                    { "visitor", "VisitorVisitDetailsArea", null, "1" },
                    { "visitor", "VisitorVisitDetailsAreaHeader", null, "1" },
                    { "visitor", "VisitReason", null, "1" },
                    { "visitor", "VisitBaggage", null, "1" },
                    { "visitor", "VisitDeparture", null, "1" },
                });
        }

        /// <summary>
        /// Reverses Up by deleting each inserted row by its full primary key, with one DeleteData
        /// call per row. Both the Group and the Key values are needed because the same Key names
        /// also exist under other groups: VisitBaggage, VisitReason and VisitDeparture under
        /// "receptionist", and VisitBaggage and VisitReason under "host". Matching on Key alone
        /// would remove those rows too. The rows are independent of each other, so the order of the
        /// calls here can differ from Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column array and the value array pair up by position, so "visitor" is matched
            // against Group and "VisitBaggage" against Key.
            migrationBuilder.DeleteData("ConfigurationSystems", new string[] { "Group", "Key" }, new object[] { "visitor", "VisitBaggage" });
            migrationBuilder.DeleteData("ConfigurationSystems", new string[] { "Group", "Key" }, new object[] { "visitor", "VisitDeparture" });
            migrationBuilder.DeleteData("ConfigurationSystems", new string[] { "Group", "Key" }, new object[] { "visitor", "VisitorCheckDataHeader" });
            migrationBuilder.DeleteData("ConfigurationSystems", new string[] { "Group", "Key" }, new object[] { "visitor", "VisitorVisitDetailsArea" });
            migrationBuilder.DeleteData("ConfigurationSystems", new string[] { "Group", "Key" }, new object[] { "visitor", "VisitorVisitDetailsAreaHeader" });
            // Together with the calls above, this removes all six keys inserted by Up; a row added
            // to Up needs a matching call here, or Down leaves it behind.
            migrationBuilder.DeleteData("ConfigurationSystems", new string[] { "Group", "Key" }, new object[] { "visitor", "VisitReason" });
        }

        /// <summary>
        /// Describes the complete model as of this migration: every entity type's columns, keys,
        /// indexes, seed data and relationships. Entities are named by string, so building this
        /// model needs no entity classes. EF Core attaches this model to the migration as its
        /// target model. Up passes no column types to InsertData, so the SQL generator looks up the
        /// types of Group, Key, AdditionalValue and Value in the ConfigurationSystem entity below.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 128 matches the SQL Server identifier limit, so generated key
            // and index names longer than that are shortened. IdentityColumn is the default value
            // generation strategy for numeric keys. Every key in this model is a Guid or a string,
            // so the strategy applies to none of them.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card rows are keyed by a Guid CardID. ValueGeneratedOnAdd on a uniqueidentifier key
            // means EF Core fills in a new Guid when a Card is added without one. ACECardID and
            // Number are unbounded, nullable strings with no index.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
            {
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

            // This is the table that Up and Down write to. Group and Key are the key columns and
            // are capped at nvarchar(120), because nvarchar(max) columns cannot be part of a SQL
            // Server key. Together they take at most 2 × 120 + 2 × 120 = 480 bytes, within the
            // 900-byte clustered key limit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
            {
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // AdditionalValue and Value are unbounded and nullable. Every value given in the
                // seed rows and in Up is a digit string such as "1" or "0", so code reading this
                // table gets text, not numbers or bools.
                b.Property<string>("AdditionalValue")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("Group", "Key");

                b.ToTable("ConfigurationSystems");

                // Seed rows, one anonymous object per row; a property left out, mostly
                // AdditionalValue, is stored as null, and a few rows such as PersonalDataLastName
                // and VisitAccessProfile set it to "1". EF Core rejects two seed rows with the
                // same Group and Key while building the model, so a Key repeats only across
                // groups, as PersonalDataCapturePhoto does with "1" under "receptionist" and "0"
                // under "host". The last six entries are the rows Up inserts, so this model
                // matches the table after Up.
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
                    new { Group = "visitor", Key = "VisitorAdvAuthNoteTitle", Value = "1" },
                    new { Group = "visitor", Key = "VisitorAdvAuthNoteHelpText", Value = "1" },
                    new { Group = "visitor", Key = "VisitorCheckInCounterEnabled", Value = "1" },
                    new { Group = "visitor", Key = "VisitorCheckInCounterInfo", Value = "1" },
                    new { Group = "visitor", Key = "VisitorCheckInEnabled", Value = "1" },
                    new { Group = "visitor", Key = "VisitorCheckInHeader", Value = "1" },
                    new { Group = "visitor", Key = "VisitorCheckInSelfEnabled", Value = "1" },
                    new { Group = "visitor", Key = "VisitorCheckInSelfInfo", Value = "1" },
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

                    new { Group = "visitor", Key = "VisitorCheckDataHeader", Value = "1" },
                    new { Group = "visitor", Key = "VisitorVisitDetailsArea", Value = "1" },
                    new { Group = "visitor", Key = "VisitorVisitDetailsAreaHeader", Value = "1" },
                    new { Group = "visitor", Key = "VisitReason", Value = "1" },
                    new { Group = "visitor", Key = "VisitBaggage", Value = "1" },
                    new { Group = "visitor", Key = "VisitDeparture", Value = "1" });
            });

            // Per-language text rows keyed by Group, Key and Language. Language is capped at
            // nvarchar(50), so the three-column key takes at most 240 + 240 + 100 = 580 bytes. The
            // same Group and Key can hold one row per Language. This model declares no seed rows
            // for this table.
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

                // IsEnabled is a non-nullable bool, so every row stores true or false, and a new
                // entity left unset saves false, the CLR default.
                b.Property<bool>("IsEnabled")
                    .HasColumnType("bit");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("Group", "Key", "Language");

                b.ToTable("ConfigurationSystemTexts");
            });

            // File rows hold metadata: names, content type, comment, two dates and an int Size;
            // none of the columns is binary. Visit.Photo, VisitCard.Badge and VisitorFile.File all
            // point at this table, as the relationship section below sets up.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
            {
                b.Property<Guid>("FileID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Comment")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ContentType")
                    .HasColumnType("nvarchar(max)");

                // CreationDate and ExpirationDate are nullable here, unlike Visit.CreationDate, so
                // a File may have neither. The SQL Server datetime type rounds times to steps of
                // about 3 milliseconds.
                b.Property<DateTime?>("CreationDate")
                    .HasColumnType("datetime");

                b.Property<DateTime?>("ExpirationDate")
                    .HasColumnType("datetime");

                b.Property<string>("OriginalName")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("PathName")
                    .HasColumnType("nvarchar(max)");

                // Size is a non-nullable 32-bit int, so it holds at most 2,147,483,647 and saves 0
                // when left unset.
                b.Property<int>("Size")
                    .HasColumnType("int");

                b.HasKey("FileID");

                b.ToTable("Files");
            });

            // Has the same Group, Key, AdditionalValue and Value columns as ConfigurationSystem,
            // plus PersonID in the key, so one Group and Key pair can appear once for each
            // PersonID. The three-part key takes at most 3 × 240 = 720 bytes. This model seeds no
            // rows into it.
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

            // Adds both extensions: the text table's Language and PersonID. This gives a
            // four-column key of up to 240 + 240 + 100 + 240 = 820 bytes, just under SQL Server's
            // 900-byte limit. Widening these columns by more than 40 characters in total would
            // push the key past that limit.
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

            // Visit rows hold the personal data fields themselves: names, address, document and
            // contact details. Visitor has no such columns. Each Visit also records expected and
            // actual arrival and departure, host and attendant names and ids, approval and in/out
            // status, and blacklist exemption and signature flags. VisitID is the Guid key, and
            // three indexes are declared on CreationDate, PhotoID and VisitorID.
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

                // CreationDate and UpdateDate are the only non-nullable dates on a Visit. A
                // DateTime left unset is DateTime.MinValue, which is below the earliest value the
                // SQL Server datetime type accepts, so both must be assigned before saving.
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

                // DocumentTypeID and GenderID are nullable ints. StatusApproveID and StatusInOutID
                // further down are required ints that save 0 when left unset.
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

                // IsExemptBlacklist is the only nullable bool on a Visit, so it has three states:
                // null, false and true. The other flags, such as IsDelete, NdaSigned and
                // ExtOpenTime, are plain non-nullable bits.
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

                // PhotoID is a nullable Guid; the relationship section below makes it the optional
                // foreign key to File.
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

                // VisitorID is a non-nullable Guid and becomes the required foreign key to
                // Visitor, so every Visit belongs to exactly one Visitor.
                b.Property<Guid>("VisitorID")
                    .HasColumnType("uniqueidentifier");

                b.Property<bool>("WasAppliedRetentionPolicy")
                    .HasColumnType("bit");

                b.Property<string>("ZipCode")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("VisitID");

                // None of the three indexes calls IsUnique, so duplicate values are allowed: many
                // visits can share a timestamp, a Visitor can have many Visits, and one File can
                // be the Photo of several Visits.
                b.HasIndex("CreationDate");

                b.HasIndex("PhotoID");

                b.HasIndex("VisitorID");

                b.ToTable("Visits");
            });

            // VisitCard links one Card to one Visit, with an optional Badge file. CardID and
            // VisitID are non-nullable Guids, so a VisitCard cannot exist without both. BadgeID,
            // CardID and VisitID each get an index for the joins set up below.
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

            // Visitor rows hold external ids, blacklist fields, notes and the IsDelete flag; the
            // personal data lives on each Visit. ACEVisitorID and UniqueID are nvarchar(450)
            // rather than nvarchar(max) because they are indexed. At 450 characters × 2 bytes =
            // 900 bytes, they fit the SQL Server index key limit. Neither index is unique, so two
            // visitors may share a value.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
            {
                b.Property<Guid>("VisitorID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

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

                // IsBlacklist is a required bit, while BlacklistDate, BlacklistReason and the
                // blacklisting user fields are nullable, so a row can be flagged without those
                // details filled in.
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

            // VisitorFile ties a stored File to a Visit. It can also link to a Visitor through
            // three separate foreign keys: NonDisclosureAgreementID, OtherDocumentID and
            // TermsOfUseID, each with its own index. FileID and VisitID are required. The three
            // Visitor keys are nullable and independent, so a row may set none, one or several of
            // them.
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

            // Calling Entity again with the same name adds to the Visit configuration above rather
            // than defining a new entity. Photo is optional because PhotoID is nullable and
            // IsRequired is not called. With no OnDelete, EF Core's default for optional
            // relationships, ClientSetNull, applies. EF Core clears PhotoID on tracked Visits when
            // their File is deleted, but the database constraint takes no action, so deleting a
            // File still referenced by a Visit that isn't loaded fails.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                .WithMany()
                .HasForeignKey("PhotoID");

                // Deleting a Visitor cascades to its Visits in the database, and from each Visit
                // on to its VisitCards and VisitorFiles through their VisitID cascades below. For
                // example, a Visitor with two Visits, each holding one VisitCard and one
                // VisitorFile, removes 1 + 2 + 2 + 2 = 7 rows. "Visits" names the collection
                // navigation on Visitor.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                    .WithMany("Visits")
                    .HasForeignKey("VisitorID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
            {
                // Badge follows the same optional pattern as Visit.Photo: BadgeID may be null, and
                // without OnDelete the default ClientSetNull applies. WithMany() names no
                // collection, so File has no navigation back to its VisitCards.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                .WithMany()
                .HasForeignKey("BadgeID");

                // Card and Visit are both required and cascade, so deleting either one removes the
                // VisitCard rows that point at it; a Card with three VisitCards takes all three
                // with it. "VisitCards" in both WithMany calls names the collection navigations on
                // Card and on Visit.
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

            // The File link is required and cascades, so deleting a File removes every VisitorFile
            // that points to it. Among the relationships to File in this model, only this one
            // cascades; the Photo and Badge references leave the database to take no action.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                .WithMany()
                .HasForeignKey("FileID")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

                // The three Visitor links share one target type but use different foreign keys and
                // different collections on Visitor: NonDisclosureAgreements, OtherDocuments and
                // TermsOfUses. EF Core therefore treats them as three separate relationships. Each
                // is optional and uses the default ClientSetNull, so deleting a Visitor through EF
                // Core clears these keys on loaded VisitorFiles, while the database itself does
                // not cascade them.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                    .WithMany("NonDisclosureAgreements")
                    .HasForeignKey("NonDisclosureAgreementID");

                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                    .WithMany("OtherDocuments")
                    .HasForeignKey("OtherDocumentID");

                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                    .WithMany("TermsOfUses")
                    .HasForeignKey("TermsOfUseID");

                // The Visit link is required and cascades, but WithMany() names no collection, so
                // Visit has no navigation to its VisitorFiles; they are reached from this side or
                // by filtering on VisitID.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                    .WithMany()
                    .HasForeignKey("VisitID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });
        }
    }
}
