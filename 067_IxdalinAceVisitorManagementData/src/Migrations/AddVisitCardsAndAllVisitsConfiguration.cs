/*
 * Adds four receptionist flags to the ConfigurationSystems table and removes them on rollback. Up
 * inserts the rows with Value "1" and no AdditionalValue. Down deletes each row by its Group and
 * Key. Only data changes, not schema.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddVisitCardsAndAllVisitsConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row follows the columns order: Group, Key, AdditionalValue, Value. Group and
            // Key form the table's primary key, so inserting fails if any pair already exists.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,] {
    { "receptionist", "VisitVisitorCardsArea", null, "1" },
    { "receptionist", "VisitVisitorCardsAreaHeader", null, "1" },
    { "receptionist", "VisitShowAllVisits", null, "1" },
    { "receptionist", "VisitShowListedCards", null, "1" }});
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each call removes one row by its Group and Key. The four pairs must match those
            // inserted by Up, or rollback leaves rows behind.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitShowAllVisits" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitShowListedCards" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitVisitorCardsArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitVisitorCardsAreaHeader" });
        }
    }
}
