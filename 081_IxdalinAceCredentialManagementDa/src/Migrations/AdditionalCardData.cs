/*
 * Moves the database one step forward or back for the card and configuration tables. Up removes
 * fifteen rows from ConfigurationSystems, matching each by its composite Group and Key, and then
 * adds three integer columns to Cards. Down undoes this in reverse order: it drops the three
 * columns first and then puts the fifteen rows back with their earlier values. The DbContext and
 * Migration attributes on the other half of this partial class tie these steps to CMContext and to
 * the model that BuildTargetModel describes.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    public partial class AdditionalCardData : Migration
    {
        /// <summary>
        /// The row deletions come before the column additions. They touch different tables, so
        /// neither group depends on the other, and Down reverses this order.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each DeleteData call pairs keyColumns with keyValues by position, so this matches
            // the row whose Group is general and whose Key is the given name. Both values are
            // needed because Group and Key together form the primary key.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "MA_Yptokey_Installer_companyName" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "MA_Yptokey_Installer_email" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "MA_Yptokey_Installer_firstName" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "MA_Yptokey_Installer_lastName" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "MA_Yptokey_Installer_notes" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "MA_Yptokey_Installer_phoneNumber" });

            // From here on the deleted keys have no MA_ prefix. Down restores most of them with
            // AdditionalValue set to 1 and an empty Value.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_Account" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_BackendConnectionEnabled" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_CompanyName" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_DelegatorAddress" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_OrgSmartContractAddress" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_Password" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_RegServerAddress" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_SDKbackend" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "Yptokey_ServerPassword" });

            // The column is non-nullable, so every existing Cards row receives the default of 0.
            // The same holds for the next two columns.
            migrationBuilder.AddColumn<int>(
                name: "AceCardType",
                table: "Cards",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "AceCardVariation",
                table: "Cards",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "CodeLength",
                table: "Cards",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <summary>
        /// Reverses Up. It drops the three columns and re-inserts the rows so that rolling back
        /// leaves Cards and ConfigurationSystems in the shape they had before Up ran.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any values stored in it since Up ran. Running Up again
            // gives every row 0.
            migrationBuilder.DropColumn(
                name: "AceCardType",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "AceCardVariation",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "CodeLength",
                table: "Cards");

            // Rows come back with the values written here, not with any edits made before Up
            // removed them. Because Group and Key form the primary key, this insert fails if a row
            // with the same pair already exists. A null AdditionalValue leaves that column empty
            // for the six MA_ rows and for Yptokey_BackendConnectionEnabled.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "general", "MA_Yptokey_Installer_companyName", null, "1" },
                    { "general", "MA_Yptokey_Installer_email", null, "1" },
                    { "general", "MA_Yptokey_Installer_firstName", null, "1" },
                    { "general", "MA_Yptokey_Installer_lastName", null, "1" },
                    { "general", "MA_Yptokey_Installer_notes", null, "1" },
                    { "general", "MA_Yptokey_Installer_phoneNumber", null, "1" },
                    { "general", "Yptokey_Account", "1", "" },
                    { "general", "Yptokey_BackendConnectionEnabled", null, "0" },
                    { "general", "Yptokey_CompanyName", "1", "" },
                    { "general", "Yptokey_DelegatorAddress", "1", "" },
                    { "general", "Yptokey_OrgSmartContractAddress", "1", "" },
                    { "general", "Yptokey_Password", "1", "" },
                    { "general", "Yptokey_RegServerAddress", "1", "" },
                    { "general", "Yptokey_SDKbackend", "1", "" },
                    { "general", "Yptokey_ServerPassword", "1", "" }
                });
        }
    }
}
