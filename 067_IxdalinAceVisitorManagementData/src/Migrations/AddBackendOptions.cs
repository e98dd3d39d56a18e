/*
 * Adds eight rows under the "mobileAccess" group to the ConfigurationSystems table, each with
 * AdditionalValue "1" and an empty Value, and Down removes them again. The designer half of this
 * partial class seeds the same eight rows through HasData, so the model and the table agree once
 * Up has run.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddBackendOptions : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Values map to the column list by position, so the first row becomes Group
            // "mobileAccess", Key "BackendOptionsAccount", AdditionalValue "1", Value "". Group
            // and Key form the table's composite primary key, so this insert fails if any of these
            // pairs already exists.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "mobileAccess", "BackendOptionsAccount", "1", "" },
                    { "mobileAccess", "BackendOptionsPassword", "1", "" },
                    { "mobileAccess", "BackendOptionsServerPassword", "1", "" },
                    { "mobileAccess", "BackendOptionsSDKbackend", "1", "" },
                    { "mobileAccess", "BackendOptionsCompanyName", "1", "" },
                    { "mobileAccess", "BackendOptionsRegServerAddress", "1", "" },
                    { "mobileAccess", "BackendOptionsDelegatorAddress", "1", "" },
                    { "mobileAccess", "BackendOptionsOrgSmartContractAddress", "1", "" }
                });
        }

        /// <summary>
        /// Each row is deleted by its full Group and Key pair, so rows are removed even if their
        /// Value was filled in after Up ran. The deletes run in alphabetical key order rather than
        /// insert order, which is harmless because the rows do not depend on each other.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsAccount" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsCompanyName" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsDelegatorAddress" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsOrgSmartContractAddress" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsPassword" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsRegServerAddress" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsSDKbackend" });

            // Every Key inserted by Up has exactly one matching delete here, so a row added to Up
            // needs its own DeleteData as well.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "mobileAccess", "BackendOptionsServerPassword" });
        }
    }
}
