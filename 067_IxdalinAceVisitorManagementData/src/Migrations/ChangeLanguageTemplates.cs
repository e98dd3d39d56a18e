/*
 * Rewrites the stored JSON of five language rows in ConfigurationSystems so their date templates
 * use two-digit day and month fields; Down restores the one-digit forms. Each call replaces the
 * whole Value string of one row, chosen by the composite key (Group, Key), with no merging of the
 * JSON fields. The Up strings match the seed values in the model snapshot, so Up and the snapshot
 * must be edited together.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class ChangeLanguageTemplates : Migration
    {
        /// <summary>
        /// Each update is a plain UPDATE on the key, so a row absent from the table is left missing
        /// rather than inserted.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the date template changes here; the time template and the value flag stay as
            // they are.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "en-US" },
                column: "Value",
                value: "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}");

            // Worked example: day 5, month 3, year 2021 formats as "05-03-2021" with dd-MM-yyyy
            // and as "5-3-2021" with the d-M-yyyy form that Down restores.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "nl-NL" },
                column: "Value",
                value: "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}");

            // Besides the date template, this sets the JSON "value" field to "1", where Down sets
            // "0", so this migration also flips that flag for pt-BR.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "pt-BR" },
                column: "Value",
                value: "{\"value\": \"1\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");

            // The two Chinese rows keep the space after the templates brace; the string is stored
            // verbatim.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "zh-TW" },
                column: "Value",
                value: "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "zh-CN" },
                column: "Value",
                value: "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}");
        }

        /// <summary>
        /// Down writes the one-digit templates back in full strings, so any other edits made to
        /// these rows since Up are overwritten.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "en-US" },
                column: "Value",
                value: "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"M/d/yyyy\",\"timeTemplate\":\"hh:mm a\"}}");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "nl-NL" },
                column: "Value",
                value: "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"d-M-yyyy\", \"timeTemplate\": \"HH:mm\"}}");

            // Restores "value" to "0" as well as the d/M/yyyy template, undoing both changes Up
            // made to pt-BR.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "pt-BR" },
                column: "Value",
                value: "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"d/M/yyyy\", \"timeTemplate\": \"HH:mm\"}}");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "zh-TW" },
                column: "Value",
                value: "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/M/d\", \"timeTemplate\": \"HH:mm\"}}");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "zh-CN" },
                column: "Value",
                value: "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/M/d\", \"timeTemplate\": \"HH:mm\"}}");
        }
    }
}
