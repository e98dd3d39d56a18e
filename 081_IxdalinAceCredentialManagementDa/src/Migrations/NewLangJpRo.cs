/*
 * Seeds two locale entries into ConfigurationSystems and replaces the two invitation email
 * templates with rows that carry the same content under new GUIDs. Down undoes both changes
 * exactly, so the migration can be applied and rolled back repeatedly.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    public partial class NewLangJpRo : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Removes the old templates first, so EmailTemplates never holds two rows with the
            // same type ID and subject at once.
            migrationBuilder.DeleteData(
                table: "EmailTemplates",
                keyColumn: "EmailTemplateID",
                keyValue: new Guid("1f654164-2ed8-49f2-a871-eaab48acde71"));

            migrationBuilder.DeleteData(
                table: "EmailTemplates",
                keyColumn: "EmailTemplateID",
                keyValue: new Guid("6ccb95d3-28d2-48ed-a181-c2e6a57eecae"));

            // Each locale row is found by the pair Group plus Key, as Down's composite-key deletes
            // show. Value is a JSON string holding a display name and date/time format patterns,
            // and AdditionalValue stays null.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "general", "ja-JP", null, "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                    { "general", "ro-RO", null, "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" }
                });

            // These are the replacements for the rows deleted above: type ID 0 is "Invite
            // cardholder" and type ID 1 is "Invite installer", matching the originals that Down
            // restores.
            migrationBuilder.InsertData(
                table: "EmailTemplates",
                columns: new[] { "EmailTemplateID", "BindCarbonCopy", "CarbonCopy", "EmailTemplateTypeID", "FileID", "Subject" },
                values: new object[,]
                {
                    { new Guid("dc1bbf4e-57c6-4913-9df1-344579a37a2a"), null, null, 0, null, "Invite cardholder" },
                    { new Guid("f55a0f2d-30cf-4946-8ddd-2894519979bd"), null, null, 1, null, "Invite installer" }
                });
        }

        /// <summary>
        /// Reverses Up: it removes the seeded rows, then reinserts the original templates.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both key columns must match, so only the ja-JP row under "general" is removed.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "ja-JP" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "ro-RO" });

            // The new templates go before the originals come back, keeping one row per template
            // type at every step.
            migrationBuilder.DeleteData(
                table: "EmailTemplates",
                keyColumn: "EmailTemplateID",
                keyValue: new Guid("dc1bbf4e-57c6-4913-9df1-344579a37a2a"));

            migrationBuilder.DeleteData(
                table: "EmailTemplates",
                keyColumn: "EmailTemplateID",
                keyValue: new Guid("f55a0f2d-30cf-4946-8ddd-2894519979bd"));

            // The original GUID is restored, so running Up again finds and deletes this exact row.
            migrationBuilder.InsertData(
                table: "EmailTemplates",
                columns: new[] { "EmailTemplateID", "BindCarbonCopy", "CarbonCopy", "EmailTemplateTypeID", "FileID", "Subject" },
                values: new object[] { new Guid("6ccb95d3-28d2-48ed-a181-c2e6a57eecae"), null, null, 0, null, "Invite cardholder" });

            migrationBuilder.InsertData(
                table: "EmailTemplates",
                columns: new[] { "EmailTemplateID", "BindCarbonCopy", "CarbonCopy", "EmailTemplateTypeID", "FileID", "Subject" },
                values: new object[] { new Guid("1f654164-2ed8-49f2-a871-eaab48acde71"), null, null, 1, null, "Invite installer" });
        }
    }
}
