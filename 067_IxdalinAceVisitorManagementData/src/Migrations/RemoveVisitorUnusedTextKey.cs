/*
 * Deletes the seeded ConfigurationSystems row keyed by Group "visitor" and Key
 * "VisitorCheckDataHeader" when applied, and inserts it again with Value "1" and a null
 * AdditionalValue when rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class RemoveVisitorUnusedTextKey : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both key columns are given because the table's primary key is Group plus Key.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCheckDataHeader" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down puts back the row that Up deleted.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "VisitorCheckDataHeader", null, "1" });
        }
    }
}
