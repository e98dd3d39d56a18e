/*
 * Migration that changes seed rows in the ConfigurationSystems table, whose rows are addressed by
 * the pair Group and Key. Up sets AdditionalValue to "1" on the receptionist PersonalDataLastName
 * row and adds three receptionist header rows with Value "1". Down deletes those three rows and
 * sets AdditionalValue back to null.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddPersonalDataConfiguratonHeaders : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the AdditionalValue column of the matched row changes; its Value stays as it
            // is.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataLastName" },
                column: "AdditionalValue",
                value: "1");

            // Each inner row maps by position onto the columns array, so the key pair comes first
            // and AdditionalValue is null. Inserting a Group and Key pair that already exists
            // fails on the composite key.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "receptionist", "PersonalDataIdentityDocumentAreaHeader", null, "1" },
                    { "receptionist", "PersonalDataGeneralInformationAreaHeader", null, "1" },
                    { "receptionist", "PersonalDataDocumentAreaHeader", null, "1" }
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down deletes the rows in the reverse order of Up's inserts.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataDocumentAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataGeneralInformationAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataIdentityDocumentAreaHeader" });

            // Setting null is the last step, so after Down none of the three header keys remain
            // and the PersonalDataLastName row has no AdditionalValue.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "PersonalDataLastName" },
                column: "AdditionalValue",
                value: null);
        }
    }
}
