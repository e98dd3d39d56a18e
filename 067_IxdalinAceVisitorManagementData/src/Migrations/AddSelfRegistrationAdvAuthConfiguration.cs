/*
 * Adds four "visitor" rows to ConfigurationSystems, each with Value "1" and a null
 * AdditionalValue, and removes them again by their (Group, Key) key on rollback. The same four
 * rows appear in the HasData seed of this migration's target model, so the two lists must change
 * together.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddSelfRegistrationAdvAuthConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // One call inserts all rows; because (Group, Key) is the primary key, it fails if any
            // of these pairs already exists.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    {"visitor", "VisitorAdvAuthEnabled", null, "1"},
                    {"visitor", "VisitorAdvAuthQuestion", null, "1"},
                    {"visitor", "VisitorAdvAuthNoteTitle", null, "1"},
                    {"visitor", "VisitorAdvAuthNoteHelpText", null, "1"},
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are matched by key only, so each is removed even if its Value was edited after
            // Up; the deletion order is irrelevant.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthEnabled" }
                );
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthNoteHelpText" }
                );
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthNoteTitle" }
                );
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitorAdvAuthQuestion" }
                );

        }
    }
}
