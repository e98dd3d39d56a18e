/*
 * Adds a non-nullable bit column HideVisitorHostIndication to Visits on upgrade and drops it on
 * downgrade.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddHideVisitorHostIndicationFieldToVisit : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false, which is needed because the column allows no nulls.
            migrationBuilder.AddColumn<bool>(
                name: "HideVisitorHostIndication",
                table: "Visits",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Stored flag values are lost here; reapplying Up resets them all to false.
            migrationBuilder.DropColumn(
                name: "HideVisitorHostIndication",
                table: "Visits");
        }
    }
}
