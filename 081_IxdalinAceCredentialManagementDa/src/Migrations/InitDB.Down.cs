/*
 * Undoes the InitDB migration by dropping its eleven tables, one after another, in the order
 * listed, which leaves the schema without them.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    public partial class InitDB : Migration
    {
        /// <summary>
        /// EF Core runs this when the migration is rolled back, performing each DropTable in
        /// sequence.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ConfigurationSystems");

            migrationBuilder.DropTable(
                name: "ConfigurationSystemTexts");

            migrationBuilder.DropTable(
                name: "EmailTemplates");

            migrationBuilder.DropTable(
                name: "PersonCards");

            migrationBuilder.DropTable(
                name: "PreviewConfigurationSystems");

            migrationBuilder.DropTable(
                name: "PreviewConfigurationSystemTexts");

            migrationBuilder.DropTable(
                name: "Settings");

            // Cards and Persons are dropped after PersonCards, so any foreign key from that table
            // to them is already gone.
            migrationBuilder.DropTable(
                name: "Cards");

            migrationBuilder.DropTable(
                name: "Persons");

            migrationBuilder.DropTable(
                name: "Files");

            migrationBuilder.DropTable(
                name: "LegalDocuments");
        }
    }
}
