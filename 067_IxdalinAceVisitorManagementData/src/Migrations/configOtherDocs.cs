/*
 * Seeds the PersonalDataOtherDocsSigned setting into ConfigurationSystems with Value "1" for the
 * receptionist group and "0" for host, and removes both rows when rolled back.
 */
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class configOtherDocs : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // AdditionalValue is written as null, like the snapshot's seed entries that set no
            // AdditionalValue.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "PersonalDataOtherDocsSigned", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "PersonalDataOtherDocsSigned", null, "0" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are matched on the composite primary key (Group, Key), so each call targets one
            // row; deletes run in reverse order of the inserts in Up.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataOtherDocsSigned" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataOtherDocsSigned" });
        }
    }
}
