/*
 * Seeds one receptionist setting, PersonalDataVisitorBadgeArea with the text value "0", into
 * ConfigurationSystems, and rolling back removes it again.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class PersonalDataVisitorBadge : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
			migrationBuilder.InsertData(
				table: "ConfigurationSystems",
				columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
				values: new object[]
				{
					"receptionist", "PersonalDataVisitorBadgeArea", null, "0"
				});
		}

        protected override void Down(MigrationBuilder migrationBuilder)
        {
			// Deletes the row by its Group and Key pair, the same two values Up inserted, so the
			// stored Value doesn't matter.
			migrationBuilder.DeleteData(
				table: "ConfigurationSystems",
				keyColumns: new[] { "Group", "Key" },
				keyValues: new object[]
				{
					"receptionist", "PersonalDataVisitorBadgeArea"
				});

		}
    }
}
