/*
 * Adds three nullable text columns, MobileEmail, MobileInvite and Number, to the Cards table, and
 * Down drops the same three. Its ID sorts after MigrationCreateIDFromCard's, so it runs after that
 * migration adds the other Card columns.
 */
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    [DbContext(typeof(VMContext))]
    [Migration("20211206162706_MigrationAddMobileAccess")]
    public class MigrationAddMobileAccess : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // nullable: true lets existing Card rows take NULL, so the column can be added to a
            // populated table without a default value.
            migrationBuilder.AddColumn<string>(
                name: "MobileEmail",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true
            );

            migrationBuilder.AddColumn<string>(
                name: "MobileInvite",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true
            );

            migrationBuilder.AddColumn<string>(
                name: "Number",
                table: "Cards",
                type: "nvarchar(max)",
                nullable: true
            );
        }

        /// <summary>
        /// Dropping the columns deletes whatever was stored in them. Running Up again restores only
        /// empty columns.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "MobileEmail",
                table: "Cards"
            );

            migrationBuilder.DropColumn(
                name: "MobileInvite",
                table: "Cards"
            );

            migrationBuilder.DropColumn(
                name: "Number",
                table: "Cards"
            );
        }
    }
}
