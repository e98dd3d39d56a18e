/*
 * Adds four receptionist settings for the personal-data delete success and warning dialogs to the
 * ConfigurationSystems table, and removes them again on rollback. Up inserts each row with Value
 * "1" and a null AdditionalValue. Down deletes the same four rows by their composite key. These
 * rows also appear in the seed data of the target model built in BuildTargetModel.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddPersonalDataDeleteDialogsConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Group and Key together form the primary key, so this insert fails if any of these
            // four Group/Key pairs already exists.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "receptionist", "PersonalDataDeleteSuccessDialogEnabled", null, "1" },
                    { "receptionist", "PersonalDataDeleteSuccessDialogModaleText", null, "1" },
                    { "receptionist", "PersonalDataDeleteWarningDialogEnabled", null, "1" },
                    { "receptionist", "PersonalDataDeleteWarningDialogModaleText", null, "1" }
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both key columns are given because the primary key is Group plus Key. The four
            // deletes undo exactly the four inserts in Up.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataDeleteSuccessDialogEnabled" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataDeleteSuccessDialogModaleText" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataDeleteWarningDialogEnabled" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataDeleteWarningDialogModaleText" });
        }
    }
}
