/*
 * Adds one receptionist configuration row to the ConfigurationSystems table: Up inserts it, and
 * Down removes it by its composite key so the migration can be rolled back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddDefaultVisitDuration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This row must match the DefaultVisitDuration entry seeded in the target model, with
            // a null AdditionalValue and the string "8".
            migrationBuilder.InsertData(
                        table: "ConfigurationSystems",
                        columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                        new object[]
                        {
                            "receptionist",
                            "DefaultVisitDuration",
                            null,
                            "8"
                        });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Group and Key together form the table's primary key, so this deletes only the row
            // that Up inserted.
            migrationBuilder.DeleteData(
                        table: "ConfigurationSystems",
                        keyColumns: new[] { "Group", "Key" },
                        keyValues: new object[] { "receptionist", "DefaultVisitDuration" });
        }
    }
}
