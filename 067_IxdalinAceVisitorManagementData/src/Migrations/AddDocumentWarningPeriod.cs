/*
 * Adds a configuration row for a default document warning period when the migration is applied,
 * and deletes that same row when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddDocumentWarningPeriod : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The value is stored as the text "30", and AdditionalValue is left null.
            migrationBuilder.InsertData(
           table: "ConfigurationSystems",
           columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
           values: new object[] { "general", "DefaultDocumentWarningPeriodDays", null, "30" }
           );
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Finds the row by both Group and Key, so these values must stay identical to the ones
            // Up inserts.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "DefaultDocumentWarningPeriodDays" }
                );
        }
    }
}
