/*
 * Adds two columns to the Visits table and drops them again on rollback: a nullable HostEmail
 * string and a non-null SentEmailToHostAboutCheckIn flag.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddHostEmailFieldToVisit : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "HostEmail",
                table: "Visits",
                nullable: true);

            // Rows that already exist need a value for this non-nullable column, so they start as
            // false.
            migrationBuilder.AddColumn<bool>(
                name: "SentEmailToHostAboutCheckIn",
                table: "Visits",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Dropping the columns discards any host emails and flags already stored.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "HostEmail",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "SentEmailToHostAboutCheckIn",
                table: "Visits");
        }
    }
}
