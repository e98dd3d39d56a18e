/*
 * Renames three columns of the Visits table with Entity Framework Core migrations and records the
 * full model as it looks afterwards. Up applies the renames and Down undoes them, one column at a
 * time, and every rename keeps the data already stored in the column. BuildTargetModel describes
 * all six entity types, their keys, indexes and relationships. EF Core tooling compares that
 * snapshot with the current model when it scaffolds the next migration. Because of that, the Visit
 * entry in the snapshot must use the new column names that Up produces.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds this migration to VMContext, so it is only listed and applied for that context and its
    /// connection.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20200708123240_renameACE")]
    public class renameACE : Migration
    {
        /// <summary>
        /// Each RenameColumn changes only a name; column type, nullability and stored values stay
        /// the same. A row that holds true in IsAppliedRetentionPolicy still holds true after Up,
        /// now read as WasAppliedRetentionPolicy.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old name must exist and the new name must be free in Visits, or the provider
            // raises an error and the migration stops.
            migrationBuilder.RenameColumn(
                name: "AttendantACEPersonID",
                table: "Visits",
                newName: "ACEAttendantPersonID");

            // Same shape as the attendant rename, applied to the host person identifier.
            migrationBuilder.RenameColumn(
                name: "HostACEPersonID",
                table: "Visits",
                newName: "ACEHostPersonID");

            // The three renames are independent of each other, so their order does not matter.
            migrationBuilder.RenameColumn(
                name: "IsAppliedRetentionPolicy",
                table: "Visits",
                newName: "WasAppliedRetentionPolicy");
        }

        /// <summary>
        /// Restores the names that Up replaced, so rolling back to the previous migration leaves
        /// the Visits schema and its data as they were.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Every call here swaps the arguments of one call in Up. If a rename is added to Up, a
            // matching reverse call belongs here, or a rollback leaves a column under its newer
            // name.
            migrationBuilder.RenameColumn(
                name: "ACEAttendantPersonID",
                table: "Visits",
                newName: "AttendantACEPersonID");

            migrationBuilder.RenameColumn(
                name: "ACEHostPersonID",
                table: "Visits",
                newName: "HostACEPersonID");

            // After this runs, entity classes built against the newer model no longer match the
            // table until Up runs again.
            migrationBuilder.RenameColumn(
                name: "WasAppliedRetentionPolicy",
                table: "Visits",
                newName: "IsAppliedRetentionPolicy");
        }

        /// <summary>
        /// Describes the whole model after Up. Only tooling reads it, to compute the difference for
        /// the next migration; it is never executed against the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Sets model-wide SQL Server conventions: identifiers up to 128 characters, and
            // identity columns as the default for generated integer keys. The Guid keys below are
            // not integers, so that default does not reach them.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card has no required foreign key of its own. Other entities point at it through
            // VisitCards.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd lets EF Core create the Guid when a new entity is added
                    // with its key unset, so callers do not have to assign one.
                    b.Property<System.Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // The primary key is also the target of the required CardID foreign key in
                    // VisitCards.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // File has no navigation of its own. Visit photos, visit card badges and visitor files
            // all point to it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<System.Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // Mapped as SQL Server datetime rather than datetime2. That type has a
                    // narrower range and about 3 ms precision, and the same holds for every
                    // datetime column in this model.
                    b.Property<System.DateTime?>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PathName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a non-nullable int, so each file row needs a value and sizes are
                    // limited to the int range.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // This entry lists the columns and indexes of Visits after the renames. Its
            // relationships are set in a second Visit block further down.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<System.Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // This and ACEHostPersonID carry the names from Up. If they drifted back to
                    // the old names, the next scaffolded migration would rename the columns again.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AdditionalLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    b.Property<System.DateTime?>("Arrival")
                        .HasColumnType("datetime");

                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // Non-nullable, unlike most dates here, so each visit row has a creation time.
                    // The explicit index on it further down is the only index on Visits that is
                    // not a foreign key.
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

                    // Nullable int, so a visit can be stored with no document type.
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

                    // A soft-delete flag kept next to DeletedDate and DeletedUserID; the row stays
                    // in the table.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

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

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // These two status ids are non-nullable ints, unlike the nullable lookup ids
                    // above, so each visit row stores a value for both.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.DateTime>("UpdateDate")
                        .HasColumnType("datetime");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // No ValueGeneratedOnAdd here: VisitorID is the required foreign key to
                    // Visitors and must hold an existing visitor key.
                    b.Property<System.Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // This is the new name from the third rename in Up, mapped to a non-nullable
                    // bit.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitID");

                    // An index on CreationDate. It only helps queries that filter or sort by that
                    // column.
                    b.HasIndex("CreationDate");

                    // PhotoID and VisitorID are indexed because they are foreign keys, so joins
                    // and cascade lookups do not scan Visits.
                    b.HasIndex("PhotoID");

                    b.HasIndex("VisitorID");

                    b.ToTable("Visits");
                });

            // VisitCard links one Visit to one Card and can have an optional badge File. The
            // IsActive flag lets a visit keep several link rows without removing older ones.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<System.Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is nullable, so a visit card can exist with no badge file.
                    b.Property<System.Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.DateTime>("CreationDate")
                        .HasColumnType("datetime");

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Visitor is the parent of Visits. Two optional links from VisitorFiles also point to
            // it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<System.Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Limited to nvarchar(450) because it is indexed: SQL Server cannot use
                    // nvarchar(max) as an index key, and 450 characters fit the 900-byte key
                    // limit.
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

                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // UniqueID uses the same 450 limit for the same reason, since it is indexed
                    // below. The index is not unique, so duplicate values are still accepted.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.HasKey("VisitorID");

                    b.HasIndex("ACEVisitorID");

                    b.HasIndex("UniqueID");

                    b.ToTable("Visitors");
                });

            // VisitorFile ties a File to a Visit. Its two nullable columns can also tie the same
            // row to a Visitor, once as a non-disclosure agreement and once as terms of use.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<System.Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid?>("NonDisclosureAgreementID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid?>("TermsOfUseID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("NonDisclosureAgreementID");

                    b.HasIndex("TermsOfUseID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared after all entities so every type they name already exists
            // in the snapshot.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // The photo is optional and File has no inverse collection. No delete
                    // behaviour is set, so it does not use the cascade configured on the required
                    // links below.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    // The link is required and cascades. Deleting a Visitor deletes its Visits,
                    // and that delete then cascades on to their VisitCards and VisitorFiles.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card removes every VisitCard that uses it. The visits themselves
                    // stay.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit removes its VisitCards. Both required links lead into
                    // VisitCards, so either parent being deleted is enough to remove a row.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // Deleting a File removes the VisitorFile rows that reference it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Two optional links go to the same Visitor table, each with its own foreign
                    // key and inverse collection. That lets one visitor hold agreement files and
                    // terms-of-use files separately.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                        .WithMany("NonDisclosureAgreements")
                        .HasForeignKey("NonDisclosureAgreementID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                        .WithMany("TermsOfUses")
                        .HasForeignKey("TermsOfUseID");

                    // Required, and it cascades when the Visit is deleted. WithMany() has no name,
                    // so Visit has no collection of its VisitorFiles and they can only be reached
                    // from the VisitorFile side.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
