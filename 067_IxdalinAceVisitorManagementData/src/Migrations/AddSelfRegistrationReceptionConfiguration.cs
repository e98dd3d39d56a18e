/*
 * Adds seven settings in the "visitor" group to the ConfigurationSystems table when applied, and
 * removes the same seven when rolled back. Each row gets Value "1" and a null AdditionalValue. Up
 * writes all rows in one multi-row insert. Down deletes them one at a time by the table's
 * composite Group and Key primary key.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddSelfRegistrationReceptionConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column-name array fixes the value order for every row: Group, Key,
            // AdditionalValue, Value. If a row with the same Group and Key already exists, the
            // primary key makes this insert fail.
            migrationBuilder.InsertData("ConfigurationSystems", new[] { "Group", "Key", "AdditionalValue", "Value" }, new object[,]
            {
                { "visitor", "VisitorReceptionAdvAuthCallout", null, "1" },
                { "visitor", "VisitorReceptionAdvAuthInfo", null, "1" },
                { "visitor", "VisitorReceptionBlacklistCallout", null, "1" },
                { "visitor", "VisitorReceptionBlacklistInfo", null, "1" },
                { "visitor", "VisitorReceptionCheckInCallout", null, "1" },
                { "visitor", "VisitorReceptionCheckInInfo", null, "1" },
                { "visitor", "VisitorReceptionEnabled", null, "1" }
            });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both key columns are matched, so only the "visitor" row with this Key is deleted.
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorReceptionAdvAuthCallout" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorReceptionAdvAuthInfo" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorReceptionBlacklistCallout" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorReceptionBlacklistInfo" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorReceptionCheckInCallout" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorReceptionCheckInInfo" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorReceptionEnabled" });
        }
    }
}
