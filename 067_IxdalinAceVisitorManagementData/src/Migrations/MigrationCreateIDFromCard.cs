/*
 * Adds six columns to Cards: five nullable nvarchar(max) text columns (ACECardID and CODEDATA
 * through CODEDATA4) and a non-nullable int CardTypeID. Down drops all six again, and with them
 * any values they held.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    [DbContext(typeof(VMContext))]
    [Migration("20210930140629_MigrationCreateIDFromCard")]
    public partial class MigrationCreateIDFromCard : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "ACECardID",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CODEDATA",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CODEDATA2",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CODEDATA3",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CODEDATA4",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true);

            // CardTypeID is NOT NULL, so it needs defaultValue 0. SQL Server fills every existing
            // Card row with 0 when the column is added. Without a default, adding a non-nullable
            // column to a table that already has rows would fail.
            migrationBuilder.AddColumn<int>(
                name: "CardTypeID",
                table: "Cards",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }
        /// <summary>
        /// Drops the six columns added by Up, discarding their data. No key or index in the model
        /// uses them, so they can be dropped in any order.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ACECardID",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CODEDATA",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CODEDATA2",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CODEDATA3",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CODEDATA4",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CardTypeID",
                table: "Cards");
        }
    }
}
