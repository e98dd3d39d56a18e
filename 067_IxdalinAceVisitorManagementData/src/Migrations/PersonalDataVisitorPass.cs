/*
 * Adds one seed row to ConfigurationSystems on upgrade and removes it on downgrade; Up inserts the
 * receptionist PersonalDataVisitorPassArea setting with Value "0" and a null AdditionalValue.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class PersonalDataVisitorPass : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "PersonalDataVisitorPassArea", null, "0" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Group and Key together form the table's primary key, so only this one row is
            // removed.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataVisitorPassArea" });
        }
    }
}
