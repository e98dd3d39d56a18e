/*
 * Adds two nullable date-time columns to the Persons table and seeds one matching configuration
 * row for each; Down undoes both steps.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    public partial class AddAuthFields : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Persons rows can take the new column without a default value
            // and hold NULL until one is set.
            migrationBuilder.AddColumn<DateTime>(
                name: "AuthFrom",
                table: "Persons",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "AuthUntil",
                table: "Persons",
                type: "datetime2",
                nullable: true);

            // Seeds one configuration row per new column under the "operator" group, with Value
            // "1" and no AdditionalValue.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "operator", "PersonAuthFrom", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "operator", "PersonAuthUntil", null, "1" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The columns are dropped first, so any data stored in them is lost on rollback.
            migrationBuilder.DropColumn(
                name: "AuthFrom",
                table: "Persons");

            migrationBuilder.DropColumn(
                name: "AuthUntil",
                table: "Persons");

            // Rows are matched on the Group and Key pair, so any row carrying these values is
            // deleted.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonAuthFrom" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonAuthUntil" });
        }
    }
}
