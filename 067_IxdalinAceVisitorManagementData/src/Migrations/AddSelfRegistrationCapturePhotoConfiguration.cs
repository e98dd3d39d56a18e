/*
 * Brings the seeded ConfigurationSystems rows in line with the target model. Up switches two
 * visitor advanced-auth note settings to "0" and adds three visitor capture-photo settings set to
 * "1", and Down undoes both. Rows are matched by the composite key (Group, Key), so each call
 * touches one row.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddSelfRegistrationCapturePhotoConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each UpdateData writes only the Value column and leaves AdditionalValue as stored.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthNoteHelpText" },
                column: "Value",
                value: "0");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthNoteTitle" },
                column: "Value",
                value: "0");

            // Inserting fails if any of these (Group, Key) pairs already exists, because the pair
            // is the primary key. AdditionalValue is null for all three, matching the seed entries
            // that omit it.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "visitor", "VisitorCapturePhotoEnabled", null, "1" },
                    { "visitor", "VisitorCapturePhotoHeader", null, "1" },
                    { "visitor", "VisitorCapturePhotoNextButtonHover", null, "1" }
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the three rows Up inserted, matched by Group and Key.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCapturePhotoEnabled" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCapturePhotoHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorCapturePhotoNextButtonHover" });

            // Sets the two settings back to "1" whatever value they hold when Down runs.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthNoteHelpText" },
                column: "Value",
                value: "1");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthNoteTitle" },
                column: "Value",
                value: "1");
        }
    }
}
