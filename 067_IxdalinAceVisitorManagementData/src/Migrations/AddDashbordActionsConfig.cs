/*
 * Seeds seven receptionist dashboard action settings into the ConfigurationSystems table and
 * removes them again when the migration is rolled back. Up and Down must stay in step: every row
 * Up inserts is deleted in Down by its Group and Key pair, so adding or renaming a key means
 * changing both methods.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddDashbordActionsConfig : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row sorts one action into a Value category (primaryActions, secondaryActions or
            // hiddenActions). AdditionalValue holds a number as text, and no two rows in the same
            // category share one; for example, primaryActions uses 3, 0, 2 and 1.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "receptionist", "DashboardAdd", "3", "primaryActions" },
                    { "receptionist", "DashboardApprove", "0", "primaryActions" },
                    { "receptionist", "DashboardAssignCard", "2", "primaryActions" },
                    { "receptionist", "DashboardAssignMobileAccess", "0", "secondaryActions" },
                    { "receptionist", "DashboardDeny", "1", "primaryActions" },
                    { "receptionist", "DashboardEdit", "0", "hiddenActions" },
                    { "receptionist", "DashboardVisitorPass", "1", "secondaryActions" }
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are matched on Group plus Key only, so these deletes still find the rows if
            // Value or AdditionalValue has since been edited.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "DashboardAdd" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "DashboardApprove" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "DashboardAssignCard" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "DashboardAssignMobileAccess" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "DashboardDeny" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "DashboardEdit" });

            // This is the last of seven deletes, one per inserted key. Their order does not
            // matter, as each targets a different key pair.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "DashboardVisitorPass" });
        }
    }
}
