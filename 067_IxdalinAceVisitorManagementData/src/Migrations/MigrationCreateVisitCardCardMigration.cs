/*
 * Creates the VisitCards table, which joins a Visit to a Card and can point at a badge File,
 * together with one index per foreign key column. Down drops the table, which also removes its
 * keys, its indexes and every VisitCard row.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class MigrationCreateVisitCardCardMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "VisitCards",
                columns: table => new
                {
                    VisitCardID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    VisitID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CardID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BadgeID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    Layout = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false)
                },
                constraints: table =>
                {
                    // VisitCardID is the primary key. The table defines no default for it, so
                    // every insert must supply a Guid.
                    table.PrimaryKey("PK_VisitCards", x => x.VisitCardID);
                    // Restrict means SQL Server refuses to delete a Card that any VisitCard still
                    // references; those VisitCards must be removed first.
                    table.ForeignKey(
                        name: "FK_VisitCards_Cards_CardID",
                        column: x => x.CardID,
                        principalTable: "Cards",
                        principalColumn: "CardID",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade on BadgeID means deleting a File used as a badge also deletes the
                    // VisitCards that point at it. Rows with a null BadgeID are unaffected.
                    table.ForeignKey(
                        name: "FK_VisitCards_Files_BadgeID",
                        column: x => x.BadgeID,
                        principalTable: "Files",
                        principalColumn: "FileID",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict again: a Visit cannot be deleted while VisitCards still reference
                    // it.
                    table.ForeignKey(
                        name: "FK_VisitCards_Visits_VisitID",
                        column: x => x.VisitID,
                        principalTable: "Visits",
                        principalColumn: "VisitID",
                        onDelete: ReferentialAction.Restrict);
                });

            // SQL Server does not index foreign key columns by itself. These three indexes keep
            // joins, and the reference checks made when Cards, Files or Visits are deleted, from
            // scanning VisitCards.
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
        }

        /// <summary>
        /// Dropping the table also removes its foreign keys. Cards, Files and Visits rows are no
        /// longer blocked from deletion by VisitCard references.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "VisitCards");
        }
    }
}
