/*
 * Adds a configuration row with key VisitSentEmailToHostAboutCheckIn, Value "0" and null
 * AdditionalValue, to both the receptionist and host groups. Down removes both rows again; Entity
 * Framework Core calls Up when applying the migration and Down when reverting it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddSendEmailToHostAboutCheckIn : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Group plus Key is the table's primary key, so this insert fails if the pair already
            // exists.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "VisitSentEmailToHostAboutCheckIn", null, "0" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitSentEmailToHostAboutCheckIn", null, "0" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are deleted by that same two-column key, in reverse order of insertion.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitSentEmailToHostAboutCheckIn" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitSentEmailToHostAboutCheckIn" });
        }
    }
}
