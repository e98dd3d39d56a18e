/*
 * An EF Core migration that inserts one visitor configuration row into ConfigurationSystems on
 * upgrade and deletes it on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddVisitorPersonalDataPageHeaderConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.InsertData("ConfigurationSystems", new[] { "Group", "Key", "AdditionalValue", "Value" }, new object[] { "visitor", "PersonalDataContactInformationAreaHeader", null, "1" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are matched by Group and Key only, so rollback removes the row whatever its
            // Value has become.
            migrationBuilder.DeleteData("ConfigurationSystems", new[] { "Group", "Key" }, new object[] { "visitor", "PersonalDataContactInformationAreaHeader" });
        }
    }
}
