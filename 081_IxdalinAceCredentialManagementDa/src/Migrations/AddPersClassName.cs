/*
 * Adds an optional PersClassName text column to the Persons table, and removes it again on
 * rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddPersClassName : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Persons rows need no default value; nvarchar(max) sets no
            // length limit.
            migrationBuilder.AddColumn<string>(
                name: "PersClassName",
                table: "Persons",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column also discards any values stored in it.
            migrationBuilder.DropColumn(
                name: "PersClassName",
                table: "Persons");
        }
    }
}
