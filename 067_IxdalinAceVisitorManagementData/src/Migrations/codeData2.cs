/*
 * Adds three nullable text columns, CODEDATA2 to CODEDATA4, to the Cards table and seeds four
 * "general" rows into ConfigurationSystems. Down reverses this: it deletes those four rows by
 * their Group and Key, then drops the three columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class codeData2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The columns are nullable, so existing Cards rows simply get null and need no default
            // value.
            migrationBuilder.AddColumn<string>(
                name: "CODEDATA2",
                table: "Cards",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CODEDATA3",
                table: "Cards",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CODEDATA4",
                table: "Cards",
                nullable: true);


            // ConfigurationSystems is keyed on Group plus Key, so this insert fails if any of
            // these four pairs already exists. AdditionalValue is null for each row, and every
            // Value is stored as a string, such as "365".
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "general", "RetentionPeriodDays", null, "365" },
                    { "general", "DefaultDocumentExpPeriodMonth", null, "12" },
                    { "general", "BuildingCapacity", null, "100" },
                    { "general", "DocumentUploadMode", null, "1" }
                });

        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both key columns are needed to match exactly one row. The four deletes are
            // independent, so their order does not matter.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "BuildingCapacity" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "DefaultDocumentExpPeriodMonth" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "DocumentUploadMode" });


            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "RetentionPeriodDays" });


            // Dropping a column discards any values stored in it, so rolling back loses that card
            // data.
            migrationBuilder.DropColumn(
                name: "CODEDATA2",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CODEDATA3",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CODEDATA4",
                table: "Cards");
        }
    }
}
