/*
 * Adds four visitor-group scan-option settings to ConfigurationSystems, each with Value "1" and a
 * null AdditionalValue, and deletes them on rollback. Rows are identified by the table's composite
 * Group and Key, so Up fails if any of these keys already exists.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class scanOption : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows are positional: in each one, null fills AdditionalValue and "1" fills Value,
            // matching the column list.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "visitor", "VisitorScanOptionEnabled", null,"1" },
                    { "visitor", "VisitorScanOptionTitle", null,"1" },
                    { "visitor", "VisitorScanOptionScanBtnHelpText", null,"1" },
                    { "visitor", "VisitorScanOptionManualEnterHelpText", null,"1" }

                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each call deletes one row by Group and Key; their order is free because no table
            // references these rows.
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorScanOptionEnabled" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorScanOptionManualEnterHelpText" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorScanOptionScanBtnHelpText" });
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "VisitorScanOptionTitle" });

        }
    }
}
