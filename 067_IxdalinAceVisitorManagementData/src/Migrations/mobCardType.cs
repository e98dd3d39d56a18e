/*
 * Adds the CardTypeID and MobileInvite columns to Cards in Up and drops them in Down, matching the
 * Card model in the paired snapshot.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class mobCardType : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so rows that already exist receive 0.
            migrationBuilder.AddColumn<int>(
                name: "CardTypeID",
                table: "Cards",
                nullable: false,
                defaultValue: 0);

            // Nullable, so rows that already exist get NULL.
            migrationBuilder.AddColumn<string>(
                name: "MobileInvite",
                table: "Cards",
                nullable: true);
        }

        /// <summary>
        /// Dropping the columns discards any values stored in them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CardTypeID",
                table: "Cards");

            migrationBuilder.DropColumn(
                name: "MobileInvite",
                table: "Cards");
        }
    }
}
