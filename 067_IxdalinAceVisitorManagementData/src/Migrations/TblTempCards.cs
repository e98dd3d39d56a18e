/*
 * Creates the TempCards table, where each row ties one visit to one card with a creation
 * timestamp, and drops it again on rollback. Up builds the table with its primary key and two
 * foreign keys, then adds one index per foreign key column. Down undoes all of this. The Cards and
 * Visits tables must already exist before Up runs, because both foreign keys point at them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <inheritdoc />
    public partial class TblTempCards : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "TempCards",
                columns: table => new
                {
                    TempCardID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    VisitID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CardID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TempCards", x => x.TempCardID);
                    // Every TempCards row must reference an existing Cards row and an existing
                    // Visits row, or the insert is rejected.
                    table.ForeignKey(
                        name: "FK_TempCards_Cards_CardID",
                        column: x => x.CardID,
                        principalTable: "Cards",
                        principalColumn: "CardID");
                    table.ForeignKey(
                        name: "FK_TempCards_Visits_VisitID",
                        column: x => x.VisitID,
                        principalTable: "Visits",
                        principalColumn: "VisitID");
                });

            // Indexing each foreign key column speeds up finding a card's or a visit's temporary
            // card rows.
            migrationBuilder.CreateIndex(
                name: "IX_TempCards_CardID",
                table: "TempCards",
                column: "CardID");

            migrationBuilder.CreateIndex(
                name: "IX_TempCards_VisitID",
                table: "TempCards",
                column: "VisitID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its keys and indexes, so they need no separate drop
            // calls.
            migrationBuilder.DropTable(
                name: "TempCards");
        }
    }
}
