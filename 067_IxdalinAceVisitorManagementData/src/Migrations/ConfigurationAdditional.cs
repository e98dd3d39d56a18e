/*
 * Renames five seeded settings rows in the ConfigurationSystems table and adds three more, and
 * also records the whole data model as it stands once that change is in place. Up deletes the five
 * underscore-spelled keys and inserts eight rows: those five settings under run-together spellings
 * plus one logo row for each of the receptionist, host and visitor groups. Down deletes the eight
 * rows and puts the five old keys back. BuildTargetModel does not touch the database; Entity
 * Framework compares it with the next migration's model, and its seed data lists the same eight
 * rows Up inserts.
 */
using System;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to VMContext, so it only runs for that context.
    /// The Migration attribute gives the identifier that Entity Framework sorts migrations by and
    /// records in its history table once the migration is applied.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20200903202841_ConfigurationAdditional")]
    public class ConfigurationAdditional : Migration
    {
        /// <summary>
        /// Every row is addressed by the composite (Group, Key) pair rather than a surrogate id. So
        /// a rename here is a delete of the old pair followed by an insert of the new one, not an
        /// update.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The same key spelling is removed from three groups (host here, then receptionist and
            // visitor below), because each group holds its own copy of that setting. None of these
            // calls pass keyColumnTypes, so the store types of the key values come from the model.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new string[] {"Group", "Key" },
                keyValues: new object[] { "host", "Ixdalin_supergraphic" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new string[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "Blacklisting_reason" });

            migrationBuilder.DeleteData(
               table: "ConfigurationSystems",
               keyColumns: new string[] { "Group", "Key" },
               keyValues: new object[] { "receptionist", "Ixdalin_supergraphic" });

            // After this delete the receptionist first-save setting is absent until the insert
            // below adds it back under the spelling without an underscore. Code that reads it by
            // the old key finds no row from then on.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new string[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "Receptionist_FirstSave" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new string[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "Ixdalin_supergraphic" });

            // Because (Group, Key) is the table's key, the insert fails if any of these eight
            // pairs already exists. That makes the deletes above the required first step for the
            // renamed settings. Row by row: the first-save setting starts at "0", and every other
            // row starts at "1". Only the blacklisting-reason row sets AdditionalValue, also to
            // "1"; the rest insert null there. The last three rows are new logo settings with no
            // underscore-spelled counterpart, so nothing above deletes them.
            migrationBuilder.InsertData(table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                        { "receptionist", "ReceptionistFirstSave", null, "0"},
                        { "receptionist", "BlacklistingReason", "1", "1" },
                        { "receptionist", "IxdalinSupergraphic",null, "1" },
                        { "host", "IxdalinSupergraphic", null, "1" },
                        { "visitor", "IxdalinSupergraphic", null, "1" },
                        { "receptionist", "IxdalinLogo",null, "1" },
                        { "host", "IxdalinLogo",null, "1" },
                        { "visitor", "IxdalinLogo",null, "1" },
                });
        }

        /// <summary>
        /// Reverses Up in the opposite direction: first the eight rows Up inserted are deleted,
        /// then the five old keys are inserted again. Each delete passes keyColumnTypes matching
        /// the nvarchar(120) key columns, so the SQL for these literals is built without reading
        /// the model.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The host, receptionist and visitor logo rows deleted here and below have no old
            // counterpart, so Down removes them and reinserts nothing for them.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "host", "IxdalinLogo" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "host", "IxdalinSupergraphic" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "receptionist", "BlacklistingReason" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "receptionist", "IxdalinLogo" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "receptionist", "IxdalinSupergraphic" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "receptionist", "ReceptionistFirstSave" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "visitor", "IxdalinLogo" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyColumnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                keyValues: new object[] { "visitor", "IxdalinSupergraphic" });

            // Only the Group and Key columns are named in this insert, so AdditionalValue and
            // Value are not set by it. The five pairs match, one for one, the five pairs Up
            // deleted.
            migrationBuilder.InsertData(table: "ConfigurationSystems",
                columns: new[] { "Group", "Key" },
                columnTypes: new[] { "nvarchar(120)", "nvarchar(120)" },
                values: new object[,]
                {
                        { "receptionist", "Receptionist_FirstSave"},
                        { "receptionist", "Blacklisting_reason" },
                        { "receptionist", "Ixdalin_supergraphic" },
                        { "host", "Ixdalin_supergraphic" },
                        { "visitor", "Ixdalin_supergraphic" }
                });
        }

        /// <summary>
        /// Describes the complete model after this migration. Entity types are given by name as
        /// strings, so the snapshot does not depend on the model classes compiling. Properties come
        /// first, and the relationships between entities follow in a separate block near the end.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 128 matches SQL Server's limit on names. IdentityColumn is the
            // provider's default way to generate integer keys. Every key shown here is a Guid or a
            // string, so that default applies to none of them.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card rows are referenced by VisitCard through CardID. Deleting a Card cascades to
            // its VisitCards, as set in the relationship block below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd means the key is filled in when a new Card is added, so
                    // callers do not need to supply a CardID.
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

            // Group and Key are each capped at 120 characters. Together they form the primary key,
            // which keeps each pair unique. The longest possible key is 240 characters, or 480
            // bytes in nvarchar.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue and Value are unbounded strings. The seed data stores
                    // numbers as text in them, for example "0" and "1", so readers must parse
                    // them.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Because the key is composite, the same Key name may appear once per Group.
                    // For example, IxdalinLogo exists once each for receptionist, host and
                    // visitor.
                    b.HasKey("Group", "Key");
                    b.ToTable("ConfigurationSystems");

                    // Anonymous objects are used because the snapshot has no model classes. Rows
                    // that leave out AdditionalValue get null there, which matches the null
                    // entries in Up's insert. Any change to this list must be matched in a
                    // migration's InsertData or DeleteData, or the next generated migration will
                    // differ from it.
                    b.HasData(
                        new { Group = "receptionist", Key = "ReceptionistFirstSave", Value = "0" },
                        new { Group = "receptionist", Key = "BlacklistingReason",AdditionalValue = "1", Value = "1" },
                        new { Group = "receptionist", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "host", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "visitor", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "receptionist", Key = "IxdalinLogo", Value = "1" },
                        new { Group = "host", Key = "IxdalinLogo", Value = "1" },
                        new { Group = "visitor", Key = "IxdalinLogo", Value = "1" }
                        );
                });

            // File rows have no navigation back to their owners. Visits point at them for photos,
            // VisitCards for badges, and VisitorFiles for documents.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // The nullable date columns here, like every DateTime property in this
                    // snapshot, use SQL Server datetime rather than datetime2.
                    b.Property<DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("ExpirationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a non-nullable int, so it has a value on every row and cannot exceed
                    // Int32.MaxValue.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // Visit holds one visitor's stay, with a snapshot of personal, host and document
            // details. Its VisitorID must point at an existing Visitor, as the relationship block
            // below requires.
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

                    // CreationDate and UpdateDate are non-nullable DateTime, so every row must
                    // have them. Arrival, Departure and their expected counterparts are nullable
                    // and may be empty before a visit happens.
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
                    // in this model, so the database does not check them against another table.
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

                    // IsDelete is a non-nullable flag stored next to DeletedDate and
                    // DeletedUserID. Setting it removes no rows, so none of the cascades declared
                    // below apply.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is a nullable bit, so it has three states: true, false and
                    // not set. Code that reads it must handle null separately from false.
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

                    // StatusApproveID and StatusInOutID are required ints with no foreign key in
                    // this model. Which numbers they may hold is not enforced here.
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

                    // CreationDate is indexed next to the two foreign-key columns. The PhotoID and
                    // VisitorID indexes back the relationships declared below.
                    b.HasIndex("CreationDate");

                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // VisitCard links a Visit to a Card. It can also point at an optional badge File and
            // stores a layout string and an active flag.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is nullable, so a VisitCard may exist without a badge file, while
                    // CardID and VisitID are required.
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

            // Visitor is the parent of Visits and, through three separate optional links, of
            // VisitorFiles. Blacklist state lives here on the visitor, and Visits keep their own
            // exemption columns.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // ACEVisitorID and UniqueID are limited to 450 characters, unlike the other
                    // strings, because both are indexed below. SQL Server cannot use nvarchar(max)
                    // as an index key, and 450 characters times 2 bytes is 900 bytes.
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

                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // VisitorFile attaches a stored File to a Visit. Its three nullable Visitor columns
            // say under which document category the file appears for a visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // NonDisclosureAgreementID, OtherDocumentID and TermsOfUseID each point at a
                    // Visitor, as the relationship block below shows, despite their names. Each
                    // may be null on its own.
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

            // The Photo link is optional, with no OnDelete given. The Visitor link is required and
            // cascades, so deleting a Visitor removes its Visits. Through the cascades further
            // below, that also removes the VisitCards and VisitorFiles of those Visits.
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

            // Both required links of VisitCard cascade. A VisitCard row is removed when either its
            // Card or its Visit is deleted. The optional Badge link declares no cascade.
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

                    // The Visit side exposes a VisitCards collection, so a loaded Visit can reach
                    // its cards directly.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // VisitorFile has one required, cascading link to File and another to Visit. Deleting
            // either parent deletes the VisitorFile row.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The three Visitor links each fill a different collection on Visitor:
                    // NonDisclosureAgreements, OtherDocuments and TermsOfUses. So a file's
                    // category follows from which column is set.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                        .WithMany("OtherDocuments")
                        .HasForeignKey("OtherDocumentID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // This Visit link uses WithMany with no collection name, so Visit has no
                    // navigation to its VisitorFiles. To find them, query by VisitID.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
