/*
 * Seeds 29 receptionist settings into the ConfigurationSystems key/value table on upgrade and
 * removes them again on rollback. Each row has Group "receptionist", a PersonalData key, Value "1"
 * and no AdditionalValue. Up and Down mirror each other: Down deletes by the same composite
 * (Group, Key) pair for every key that Up inserts. BuildTargetModel records the whole data model
 * as it stands once Up has run, and it lists these rows among its HasData seed entries so EF Core
 * can compare later model changes against them. No tables or columns change here; only rows are
 * added or removed.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// DbContext ties this migration to VMContext, so only that context's migration list picks it
    /// up. The Migration id string is what EF Core writes to its history table and sorts by to
    /// decide the order migrations run. Renaming it would make a database that already applied it
    /// see it as a new migration.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20200914132653_AddPersonalDataConfigurationReceptionist")]
    public class AddPersonalDataConfigurationReceptionist : Migration
    {
        /// <summary>
        /// Inserts all 29 rows in one InsertData operation. Because (Group, Key) is the table's
        /// primary key, running this against a database that already holds any of these
        /// receptionist keys fails with a key violation instead of overwriting the stored value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column array fixes the order of the values in every row of the two-dimensional
            // array below, so each row must hold exactly four values with Group first and Value
            // last. For example, the first row stores Group receptionist, Key PersonalDataPhoto, a
            // null AdditionalValue and Value "1". A key added here needs a matching DeleteData in
            // Down and a matching HasData entry in BuildTargetModel.
            migrationBuilder.InsertData("ConfigurationSystems", new[] { "Group", "Key", "AdditionalValue", "Value" },
                new object[,]
                {
                    { "receptionist", "PersonalDataPhoto", null, "1" },
                    { "receptionist", "PersonalDataDocumentArea", null, "1" },
                    { "receptionist", "PersonalDataNotes", null, "1" },
                    { "receptionist", "PersonalDataEmail", null, "1" },
                    { "receptionist", "PersonalDataPhoneNumber", null, "1" },
                    { "receptionist", "PersonalDataCountry", null, "1" },
                    { "receptionist", "PersonalDataCity", null, "1" },
                    { "receptionist", "PersonalDataZipCode", null, "1" },
                    { "receptionist", "PersonalDataStreetAndNumber", null, "1" },
                    { "receptionist", "PersonalDataLicensePlateNumber", null, "1" },
                    { "receptionist", "PersonalDataDateOfBirth", null, "1" },
                    { "receptionist", "PersonalDataCompany", null, "1" },
                    { "receptionist", "PersonalDataLastName", null, "1" },
                    { "receptionist", "PersonalDataNdaSigned", null, "1" },
                    { "receptionist", "PersonalDataFirstName", null, "1" },
                    { "receptionist", "PersonalDataGender", null, "1" },
                    { "receptionist", "PersonalDataTitle", null, "1" },
                    { "receptionist", "PersonalDataGeneralInformationArea", null, "1" },
                    { "receptionist", "PersonalDataDateOfExpiry", null, "1" },
                    { "receptionist", "PersonalDataDateOfIssue", null, "1" },
                    { "receptionist", "PersonalDataNationality", null, "1" },
                    { "receptionist", "PersonalDataDocumentNumber", null, "1" },
                    { "receptionist", "PersonalDataDocument", null, "1" },
                    { "receptionist", "PersonalDataScanDocument", null, "1" },
                    { "receptionist", "PersonalDataIdentityDocumentArea", null, "1" },
                    { "receptionist", "PersonalDataCapturePhoto", null, "1" },
                    { "receptionist", "PersonalDataUploadPhoto", null, "1" },
                    { "receptionist", "PersonalDataVisitorId", null, "1" },
                    { "receptionist", "PersonalDataTermsOfUseSigned", null, "1" }
                });
        }

        /// <summary>
        /// Reverses Up by deleting each inserted row one at a time, in alphabetical order of Key
        /// rather than insert order. The order is free because no table in the model below has a
        /// foreign key to ConfigurationSystems. Each delete matches on both key columns, because
        /// the same Key may exist under another Group and must be left alone there.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Every Key deleted here appears exactly once in Up, 29 in all. A key added to or
            // dropped from Up needs the same change here, or rollback leaves rows behind or
            // targets a row that was never inserted.
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataCapturePhoto" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataCity" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataCompany" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataCountry" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataDateOfBirth" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataDateOfExpiry" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataDateOfIssue" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataDocument" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataDocumentArea" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataDocumentNumber" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataEmail" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataFirstName" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataGender" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataGeneralInformationArea" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataIdentityDocumentArea" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataLastName" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataLicensePlateNumber" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataNationality" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataNdaSigned" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataNotes" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataPhoneNumber" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataPhoto" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataScanDocument" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataStreetAndNumber" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataTermsOfUseSigned" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataTitle" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataUploadPhoto" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataVisitorId" });

            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "receptionist", "PersonalDataZipCode" });
        }

        /// <summary>
        /// Describes the whole model as EF Core sees it after this migration: each table with its
        /// column types, keys, indexes, seed data and relationships. It only builds metadata and
        /// issues no SQL itself. Entity types are named by string, so this description does not
        /// depend on the current model classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 128 is SQL Server's limit for the names of tables, columns and
            // constraints, and EF Core shortens generated names to fit it. IdentityColumn is the
            // strategy for numeric keys generated on add. The keys in this model are Guids or
            // strings, and Guid keys marked ValueGeneratedOnAdd get their values from EF Core when
            // an entity is added.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card rows are keyed by a Guid that EF Core generates on insert. ACECardID and Number
            // are unbounded strings with no index declared on them.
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

            // ConfigurationSystems is a key/value store with a composite key (Group, Key). The
            // same Key, for example IxdalinLogo, can therefore appear once per group:
            // receptionist, host and visitor. Values are stored as strings, and here "1" means on
            // and "0" means off.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Both key columns are capped at 120 characters because SQL Server cannot use
                    // nvarchar(max) columns in an index key, and the primary key below is built
                    // from these two.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);
                    // AdditionalValue is nullable and holds a second setting value beside Value;
                    // among the seeded rows, only BlacklistingReasonEnabled sets it.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");
                    b.HasKey("Group", "Key");
                    b.ToTable("ConfigurationSystems");
                    // Seed rows are given as anonymous objects whose property names must match the
                    // entity's properties, and a property left out, such as AdditionalValue in
                    // most rows, is seeded as null. EF Core compares this list with the next model
                    // to produce InsertData and DeleteData for seed changes, so it must equal what
                    // the database holds after Up. That means rows this migration does not insert,
                    // such as ReceptionistFirstSave with Value "0", plus the 29 PersonalData keys
                    // added here.
                    b.HasData(new
                        {
                        Group = "receptionist", Key = "ReceptionistFirstSave", Value = "0"
                        },
                    new
                        {
                        Group = "receptionist", Key = "BlacklistingEnabled", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "BlacklistingBlacklistedBy", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "BlacklistingCanRemove", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "BlacklistingCanExempt", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "BlacklistingReasonEnabled", AdditionalValue = "1", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "IxdalinSupergraphic", Value = "1"
                        },
                    new
                        {
                        Group = "host", Key = "IxdalinSupergraphic", Value = "1"
                        },
                    new
                        {
                        Group = "visitor", Key = "IxdalinSupergraphic", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "IxdalinLogo", Value = "1"
                        },
                    new
                        {
                        Group = "host", Key = "IxdalinLogo", Value = "1"
                        },
                    new
                        {
                        Group = "visitor", Key = "IxdalinLogo", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataPhoto", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataUploadPhoto", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataCapturePhoto", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataIdentityDocumentArea", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataScanDocument", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataDocument", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataDocumentNumber", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataNationality", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataDateOfIssue", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataDateOfExpiry", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataGeneralInformationArea", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataTitle", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataGender", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataVisitorId", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataFirstName", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataLastName", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataCompany", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataDateOfBirth", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataLicensePlateNumber", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataStreetAndNumber", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataZipCode", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataCity", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataCountry", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataPhoneNumber", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataEmail", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataNotes", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataDocumentArea", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataNdaSigned", Value = "1"
                        },
                    new
                        {
                        Group = "receptionist", Key = "PersonalDataTermsOfUseSigned", Value = "1"
                        });
                });

            // ConfigurationSystemTexts keeps one text Value and one IsEnabled bit for each Group,
            // Key and Language, so the same setting can carry a separate text for each language.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);
                    // Language is limited to 50 characters so it can take part in the three-part
                    // primary key alongside the two 120-character columns.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");
                    // With this three-part key, inserting the same Group, Key and Language twice
                    // fails, while the same Group and Key under a different Language is allowed.
                    b.HasKey("Group", "Key", "Language");
                    b.ToTable("ConfigurationSystemTexts");
                });

            // Files stores file metadata only: PathName, OriginalName and ContentType are strings,
            // and no column holds the content. Size is a 32-bit int, so the largest value it can
            // record is 2,147,483,647 bytes, just under 2 GiB.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");
                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");
                    // CreationDate and ExpirationDate use SQL Server's datetime type, which stores
                    // no time zone offset and rounds to steps of about 3 milliseconds; both may be
                    // null.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");
                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");
                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");
                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");
                    b.Property<int>("Size")
                        .HasColumnType("int");
                    b.HasKey("FileID");
                    b.ToTable("Files");
                });

            // Visit holds one row per visit, with the visitor's personal data fields, host and
            // attendant names, status ids and audit columns. Only scalar columns and indexes are
            // declared here; the links to Files and Visitors follow in the relationship section
            // further down.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // VisitID is generated by EF Core on add like the other Guid keys, whereas
                    // VisitorID below has no value generation and must be supplied.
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
                    // CreationDate and UpdateDate are the only non-nullable datetime columns in
                    // this table, so every row must have both set. All other times, such as
                    // Arrival and Departure, may be null.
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
                    // DocumentTypeID and GenderID are nullable ints with no relationship declared
                    // in this model, so the database does not check them against any table.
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
                    // IsDelete is a required bit, while IsExemptBlacklist two entries below is a
                    // nullable bit and so has three states: true, false and null.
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
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");
                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");
                    // StatusApproveID and StatusInOutID are required ints without a foreign key,
                    // so the database accepts any integer here.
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
                    // VisitorID is a required Guid, so every visit belongs to exactly one visitor;
                    // the relationship section turns it into a cascading foreign key.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");
                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");
                    b.HasKey("VisitID");
                    // Indexes on CreationDate, PhotoID and VisitorID let queries seek on creation
                    // time and on the two foreign keys. The string columns here are nvarchar(max)
                    // and carry no index.
                    b.HasIndex("CreationDate");
                    b.HasIndex("PhotoID");
                    b.HasIndex("VisitorID");
                    b.ToTable("Visits");
                });

            // VisitCard links a Visit to a Card and, optionally, to a badge File. IsActive, Layout
            // and CreationDate belong to that link rather than to the card itself.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");
                    // BadgeID is nullable, so a visit card can exist without a badge file.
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

            // Visitor holds identity and blacklist data that spans visits, while the personal
            // fields such as names and addresses are on Visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");
                    // ACEVisitorID and UniqueID are nvarchar(450) rather than nvarchar(max)
                    // because both are indexed. At 2 bytes per character, 450 characters is 900
                    // bytes, which is EF Core's default length for indexed strings on SQL Server.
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
                    // Neither index is declared unique, so at the database level two visitors may
                    // share an ACEVisitorID or a UniqueID.
                    b.HasKey("VisitorID");
                    b.HasIndex("ACEVisitorID");
                    b.HasIndex("UniqueID");
                    b.ToTable("Visitors");
                });

            // VisitorFile joins a stored File to a Visit and, through any of three nullable
            // columns, to a Visitor. Each of those columns has its own relationship and index.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");
                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");
                    // All three nullable Guids point at Visitors; when all three are null, the
                    // file is tied only to its Visit.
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

            // Relationships are configured in a second pass over the same entity types, after
            // every type's properties and keys are declared. Each foreign key therefore refers to
            // a property and a principal key that already exist in the builder.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // PhotoID is optional and sets no delete behaviour, so it keeps EF Core's
                    // default for an optional foreign key rather than cascading. A File has no
                    // navigation back to the visits that use it as a photo.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                    // Deleting a Visitor cascades to its Visits, and each deleted Visit cascades
                    // in turn to the VisitCards and VisitorFiles whose VisitID points at it. The
                    // Card and File rows those link to are principals and remain.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // BadgeID is an optional link to a File with default delete behaviour, the
                    // same as PhotoID on Visit, and File has no collection of badges.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");
                    // Card to VisitCard is one-to-many and cascading, so removing a Card also
                    // removes every VisitCard that uses it, whichever visit that was.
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
                    // FileID is required and cascading, so deleting a File row removes its
                    // VisitorFile links, while the Visit and Visitor they pointed at remain.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    // The three Visitor links use separate columns and separate collections on
                    // Visitor, namely NonDisclosureAgreements, OtherDocuments and TermsOfUses.
                    // Which collection a file appears in depends on which of the columns is set.
                    // None of the three sets a delete behaviour, so none cascades.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");
                    // VisitID is required and cascading. Unlike the Visitor links, it has no
                    // collection on Visit, so a visit's files are reached by querying VisitorFiles
                    // rather than through a navigation.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
