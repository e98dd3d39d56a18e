/*
 * Extends an existing schema with Visits and Visitors tables into the shape that BuildTargetModel
 * describes. Up adds new columns to both tables, creates the Cards, Files and VisitCards tables,
 * then indexes the new reference columns and links them with foreign keys. Down removes the same
 * objects in reverse dependency order: foreign keys, tables, indexes, then columns. The order
 * matters in both methods, because a constraint cannot point at a table that does not exist yet,
 * and a table or column cannot be dropped while a constraint or index still depends on it.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class visitVisitorCard : Migration
    {
        /// <summary>
        /// Steps run top to bottom. Columns are added first and the new tables second. The two
        /// Visits foreign keys to Files come last, because their principal table only exists once
        /// Files has been created.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable columns like this one need no default value; rows already stored in Visits
            // get NULL.
            migrationBuilder.AddColumn<string>(
                name: "AdditionalLastName",
                table: "Visits",
                nullable: true);

            // A non-nullable column added to a table that may already hold rows must say what
            // those rows receive. Here each existing visit gets AdvancedAccessNeeded = false, so
            // the ALTER succeeds.
            migrationBuilder.AddColumn<bool>(
                name: "AdvancedAccessNeeded",
                table: "Visits",
                nullable: false,
                defaultValue: false);

            // The explicit "datetime" type replaces the provider's default mapping for DateTime,
            // matching HasColumnType("datetime") in BuildTargetModel.
            migrationBuilder.AddColumn<DateTime>(
                name: "Arrival",
                table: "Visits",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AttendantACEPersonID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AttendantFirstName",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AttendantLastName",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CarLicenceNumber",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "City",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompanyName",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Country",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatorUserID",
                table: "Visits",
                nullable: true);

            // No type is given here, so the provider's default for DateTime applies.
            // BuildTargetModel records it as datetime2, unlike the other date columns here, which
            // are pinned to datetime.
            migrationBuilder.AddColumn<DateTime>(
                name: "DateOfBirth",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DeletedUserID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "Departure",
                table: "Visits",
                type: "datetime",
                nullable: true);

            // DocumentTypeID is nullable with no default, so existing rows hold NULL rather than
            // 0.
            migrationBuilder.AddColumn<int>(
                name: "DocumentTypeID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "DocumnetDateOfExpiry",
                table: "Visits",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "DocumnetDateOfIssue",
                table: "Visits",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DocumnetNumber",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Email",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "ExpArrival",
                table: "Visits",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "ExpDeparture",
                table: "Visits",
                type: "datetime",
                nullable: true);

            // Same pattern as AdvancedAccessNeeded: stored visits read ExtOpenTime = false after
            // the migration.
            migrationBuilder.AddColumn<bool>(
                name: "ExtOpenTime",
                table: "Visits",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "FirstName",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HostACEPersonID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HostFirstName",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HostLastName",
                table: "Visits",
                nullable: true);

            // Existing visits start with IsDelete = false. A column with the same name is added
            // separately to Visitors further down, and each table keeps its own flag.
            migrationBuilder.AddColumn<bool>(
                name: "IsDelete",
                table: "Visits",
                nullable: false,
                defaultValue: false);

            // Every visit stored before this migration reads IsPreRegister = false.
            migrationBuilder.AddColumn<bool>(
                name: "IsPreRegister",
                table: "Visits",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "LastName",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdateStatusApproveTime",
                table: "Visits",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdateStatusApproveUserID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdateStatusInOutTime",
                table: "Visits",
                type: "datetime",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Location",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MaidenName",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Nationality",
                table: "Visits",
                nullable: true);

            // Left nullable so that a visit can exist without a linked file. Its foreign key to
            // Files is added only at the end of Up, after Files is created.
            migrationBuilder.AddColumn<Guid>(
                name: "NonDisclosureAgreementID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PhoneMobile",
                table: "Visits",
                nullable: true);

            // Same arrangement as NonDisclosureAgreementID: nullable, with its index and its
            // Restrict foreign key to Files added later in Up.
            migrationBuilder.AddColumn<Guid>(
                name: "PhotoID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Reason",
                table: "Visits",
                nullable: true);

            // A non-nullable int with default 0. A visit stored earlier therefore reads
            // StatusApproveID = 0 instead of causing the ALTER to fail.
            migrationBuilder.AddColumn<int>(
                name: "StatusApproveID",
                table: "Visits",
                nullable: false,
                defaultValue: 0);

            // Same treatment as StatusApproveID: existing rows get StatusInOutID = 0.
            migrationBuilder.AddColumn<int>(
                name: "StatusInOutID",
                table: "Visits",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "StreetHouseNo",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "TitleID",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "VisitorCLASS",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ZipCode",
                table: "Visits",
                nullable: true);

            // From here on, the new columns go to Visitors instead of Visits.
            migrationBuilder.AddColumn<string>(
                name: "BlacklistReason",
                table: "Visitors",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BlacklistedByUserFullName",
                table: "Visitors",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BlacklistedByUserID",
                table: "Visitors",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DeletedUserID",
                table: "Visitors",
                nullable: true);

            // Existing visitors get IsBlacklist = false, so the migration itself marks no stored
            // visitor as blacklisted.
            migrationBuilder.AddColumn<bool>(
                name: "IsBlacklist",
                table: "Visitors",
                nullable: false,
                defaultValue: false);

            // Existing visitors read IsDelete = false, independent of the IsDelete column on
            // Visits.
            migrationBuilder.AddColumn<bool>(
                name: "IsDelete",
                table: "Visitors",
                nullable: false,
                defaultValue: false);

            // Cards has no foreign keys of its own. It only has to exist before VisitCards, which
            // points at it.
            migrationBuilder.CreateTable(
                name: "Cards",
                columns: table => new
                {
                    CardID = table.Column<Guid>(nullable: false),
                    ACECardID = table.Column<string>(nullable: true),
                    Number = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The CardID column has no database default. Because BuildTargetModel marks it
                    // ValueGeneratedOnAdd, EF Core supplies the Guid when it inserts a row.
                    table.PrimaryKey("PK_Cards", x => x.CardID);
                });

            // Files must exist before VisitCards and before the two Visits foreign keys at the end
            // of Up, since all three reference FileID. Apart from the key, Size is the only column
            // that cannot be NULL.
            migrationBuilder.CreateTable(
                name: "Files",
                columns: table => new
                {
                    FileID = table.Column<Guid>(nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime", nullable: true),
                    OriginalName = table.Column<string>(nullable: true),
                    PathName = table.Column<string>(nullable: true),
                    Size = table.Column<int>(nullable: false),
                    Comment = table.Column<string>(nullable: true),
                    ContentType = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Files", x => x.FileID);
                });

            // VisitCards pairs a visit with a card and can carry a badge file. It is created after
            // Files and Cards because each of its foreign keys needs its principal table already
            // present; Visits existed before this migration.
            migrationBuilder.CreateTable(
                name: "VisitCards",
                columns: table => new
                {
                    VisitCardID = table.Column<Guid>(nullable: false),
                    VisitID = table.Column<Guid>(nullable: false),
                    CardID = table.Column<Guid>(nullable: false),
                    IsActive = table.Column<bool>(nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime", nullable: false),
                    Layout = table.Column<string>(nullable: true),
                    BadgeID = table.Column<Guid>(nullable: true)
                },
                constraints: table =>
                {
                    // VisitCardID has no database default either. Like CardID, EF Core fills it on
                    // insert because of ValueGeneratedOnAdd in the target model.
                    table.PrimaryKey("PK_VisitCards", x => x.VisitCardID);
                    // Restrict: a File still used as some VisitCard's badge cannot be deleted. A
                    // NULL BadgeID means there is no badge and is not checked.
                    table.ForeignKey(
                        name: "FK_VisitCards_Files_BadgeID",
                        column: x => x.BadgeID,
                        principalTable: "Files",
                        principalColumn: "FileID",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade: deleting a Card removes its VisitCards rows as well. For example, a
                    // card paired with three visits has three rows, and all three disappear with
                    // the card.
                    table.ForeignKey(
                        name: "FK_VisitCards_Cards_CardID",
                        column: x => x.CardID,
                        principalTable: "Cards",
                        principalColumn: "CardID",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from Visits: deleting a visit deletes its VisitCards. As a result, a
                    // VisitCards row never outlives either its visit or its card.
                    table.ForeignKey(
                        name: "FK_VisitCards_Visits_VisitID",
                        column: x => x.VisitID,
                        principalTable: "Visits",
                        principalColumn: "VisitID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each new foreign-key column receives its own index, matching the HasIndex calls in
            // BuildTargetModel. This one and IX_Visits_PhotoID cover the two new Visits references
            // to Files.
            migrationBuilder.CreateIndex(
                name: "IX_Visits_NonDisclosureAgreementID",
                table: "Visits",
                column: "NonDisclosureAgreementID");

            migrationBuilder.CreateIndex(
                name: "IX_Visits_PhotoID",
                table: "Visits",
                column: "PhotoID");

            // The three VisitCards indexes cover BadgeID, CardID and VisitID, one per foreign key
            // declared when the table was created.
            migrationBuilder.CreateIndex(
                name: "IX_VisitCards_BadgeID",
                table: "VisitCards",
                column: "BadgeID");

            migrationBuilder.CreateIndex(
                name: "IX_VisitCards_CardID",
                table: "VisitCards",
                column: "CardID");

            migrationBuilder.CreateIndex(
                name: "IX_VisitCards_VisitID",
                table: "VisitCards",
                column: "VisitID");

            // This constraint is added only now because Files did not exist when
            // NonDisclosureAgreementID was added. Restrict blocks deleting a file that is still
            // linked to some visit as its agreement.
            migrationBuilder.AddForeignKey(
                name: "FK_Visits_Files_NonDisclosureAgreementID",
                table: "Visits",
                column: "NonDisclosureAgreementID",
                principalTable: "Files",
                principalColumn: "FileID",
                onDelete: ReferentialAction.Restrict);

            // Photos follow the same rule: a File referenced through PhotoID cannot be deleted
            // while the link remains.
            migrationBuilder.AddForeignKey(
                name: "FK_Visits_Files_PhotoID",
                table: "Visits",
                column: "PhotoID",
                principalTable: "Files",
                principalColumn: "FileID",
                onDelete: ReferentialAction.Restrict);
        }

        /// <summary>
        /// Reverses Up. Constraints pointing into Files go first, then the three tables, then the
        /// two Visits indexes, then the columns. Any values held in the dropped tables and columns
        /// are discarded, and running Up again does not bring them back.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both Visits-to-Files constraints must be removed before Files is dropped; otherwise
            // the DROP TABLE is refused because Files is still referenced.
            migrationBuilder.DropForeignKey(
                name: "FK_Visits_Files_NonDisclosureAgreementID",
                table: "Visits");

            migrationBuilder.DropForeignKey(
                name: "FK_Visits_Files_PhotoID",
                table: "Visits");

            // VisitCards references both Files and Cards, so it is dropped before them. Its own
            // foreign keys and indexes go with the table.
            migrationBuilder.DropTable(
                name: "VisitCards");

            // By this point nothing references Files or Cards, so the order in which those two are
            // dropped does not matter.
            migrationBuilder.DropTable(
                name: "Files");

            migrationBuilder.DropTable(
                name: "Cards");

            // The indexes on NonDisclosureAgreementID and PhotoID are dropped before those
            // columns, because SQL Server refuses to drop a column that an index still depends on.
            migrationBuilder.DropIndex(
                name: "IX_Visits_NonDisclosureAgreementID",
                table: "Visits");

            migrationBuilder.DropIndex(
                name: "IX_Visits_PhotoID",
                table: "Visits");

            // From here on, every column that Up added to Visits is removed, along with whatever
            // values it held.
            migrationBuilder.DropColumn(
                name: "AdditionalLastName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "AdvancedAccessNeeded",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "Arrival",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "AttendantACEPersonID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "AttendantFirstName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "AttendantLastName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "CarLicenceNumber",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "City",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "CompanyName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "Country",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "CreatorUserID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "DateOfBirth",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "DeletedUserID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "Departure",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "DocumentTypeID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "DocumnetDateOfExpiry",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "DocumnetDateOfIssue",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "DocumnetNumber",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "Email",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "ExpArrival",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "ExpDeparture",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "ExtOpenTime",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "FirstName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "HostACEPersonID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "HostFirstName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "HostLastName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "IsDelete",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "IsPreRegister",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "LastName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "LastUpdateStatusApproveTime",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "LastUpdateStatusApproveUserID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "LastUpdateStatusInOutTime",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "Location",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "MaidenName",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "Nationality",
                table: "Visits");

            // This column can be dropped here because both its foreign key and its index were
            // removed above.
            migrationBuilder.DropColumn(
                name: "NonDisclosureAgreementID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "PhoneMobile",
                table: "Visits");

            // PhotoID likewise lost its foreign key and index earlier in Down, so it can now be
            // dropped.
            migrationBuilder.DropColumn(
                name: "PhotoID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "Reason",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "StatusApproveID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "StatusInOutID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "StreetHouseNo",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "TitleID",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "VisitorCLASS",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "ZipCode",
                table: "Visits");

            // The Visitors columns come last. This migration gave them no constraints or indexes,
            // so nothing has to be removed before them.
            migrationBuilder.DropColumn(
                name: "BlacklistReason",
                table: "Visitors");

            migrationBuilder.DropColumn(
                name: "BlacklistedByUserFullName",
                table: "Visitors");

            migrationBuilder.DropColumn(
                name: "BlacklistedByUserID",
                table: "Visitors");

            migrationBuilder.DropColumn(
                name: "DeletedUserID",
                table: "Visitors");

            migrationBuilder.DropColumn(
                name: "IsBlacklist",
                table: "Visitors");

            // This mirrors the final AddColumn in Up and closes the reversal of the Visitors
            // additions.
            migrationBuilder.DropColumn(
                name: "IsDelete",
                table: "Visitors");
        }
    }
}
