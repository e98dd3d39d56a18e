/*
 * Schema migration on the Visits table: Up swaps the IsPreRegister flag for IsSelfRegister and
 * adds a non-nullable integer WrongFillData column, and Down undoes both steps.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class WrongFillData : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping instead of renaming discards the stored IsPreRegister values, and
            // IsSelfRegister starts false on every row.
            migrationBuilder.DropColumn(
                name: "IsPreRegister",
                table: "Visits");

            migrationBuilder.AddColumn<bool>(
                name: "IsSelfRegister",
                table: "Visits",
                nullable: false,
                defaultValue: false);

            // Existing rows get 0, since the column is non-nullable.
            migrationBuilder.AddColumn<int>(
                name: "WrongFillData",
                table: "Visits",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "IsSelfRegister",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "WrongFillData",
                table: "Visits");

            // Existing rows come back false, so values held before Up ran are not restored.
            migrationBuilder.AddColumn<bool>(
                name: "IsPreRegister",
                table: "Visits",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}
