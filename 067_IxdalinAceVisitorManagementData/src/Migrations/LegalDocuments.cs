/*
 * Adds a LegalDocuments table and a nullable LegalDocumentID column on Files that points to it,
 * with an index and a foreign key, and Down reverses each step. Up creates the column and the
 * table before the constraint, so both ends exist when the key is added. Down drops the key first,
 * because LegalDocuments cannot be dropped while Files still refers to it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class LegalDocuments : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Files rows stay valid and keep null until they are linked to a
            // document.
            migrationBuilder.AddColumn<Guid>(
                name: "LegalDocumentID",
                table: "Files",
                nullable: true);

            migrationBuilder.CreateTable(
                name: "LegalDocuments",
                columns: table => new
                {
                    LegalDocumentID = table.Column<Guid>(nullable: false),
                    IsActiveVersion = table.Column<bool>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    CreationDate = table.Column<DateTime>(type: "datetime", nullable: false),
                    PathName = table.Column<string>(nullable: true),
                    VersionNumber = table.Column<string>(nullable: true),
                    LegalDocumentTypeID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LegalDocuments", x => x.LegalDocumentID);
                });

            migrationBuilder.CreateIndex(
                name: "IX_Files_LegalDocumentID",
                table: "Files",
                column: "LegalDocumentID");

            // Restrict makes the database refuse to delete a LegalDocument that any File still
            // references, instead of cascading or setting the column to null.
            migrationBuilder.AddForeignKey(
                name: "FK_Files_LegalDocuments_LegalDocumentID",
                table: "Files",
                column: "LegalDocumentID",
                principalTable: "LegalDocuments",
                principalColumn: "LegalDocumentID",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_Files_LegalDocuments_LegalDocumentID",
                table: "Files");

            migrationBuilder.DropTable(
                name: "LegalDocuments");

            // The index is built on LegalDocumentID, so it is removed before that column is
            // dropped.
            migrationBuilder.DropIndex(
                name: "IX_Files_LegalDocumentID",
                table: "Files");

            migrationBuilder.DropColumn(
                name: "LegalDocumentID",
                table: "Files");
        }
    }
}
