/*
 * Adds a PersonAuthorizations table where each row belongs to one Persons row through PersonID,
 * and removes it again on rollback. Up creates the table with its primary and foreign keys, then
 * an index on PersonID. Down drops the table, which takes that index and the constraints with it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddPersonAuthorizations : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // PersonID is non-nullable and bound by the foreign key below, so each row must point
            // at an existing Persons row. The three text columns may be null.
            migrationBuilder.CreateTable(
                name: "PersonAuthorizations",
                columns: table => new
                {
                    PersonAuthorizationID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PersonID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AuthorizationID = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PersonAuthorizations", x => x.PersonAuthorizationID);
                    table.ForeignKey(
                        name: "FK_PersonAuthorizations_Persons_PersonID",
                        column: x => x.PersonID,
                        principalTable: "Persons",
                        principalColumn: "PersonID",
                        onDelete: ReferentialAction.NoAction);
                });

            // Lets lookups of a person's authorizations by PersonID use an index instead of
            // scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_PersonAuthorizations_PersonID",
                table: "PersonAuthorizations",
                column: "PersonID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "PersonAuthorizations");
        }
    }
}
