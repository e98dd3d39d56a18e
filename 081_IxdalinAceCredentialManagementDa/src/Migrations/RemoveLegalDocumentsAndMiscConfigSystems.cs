/*
 * Removes the LegalDocuments table and the LegalDocumentID column on Files that links to it, and
 * deletes two operator rows from ConfigurationSystems, keyed by Group and Key. Up works in
 * dependency order: each constraint goes before the object it depends on. Down rebuilds the schema
 * in reverse and reinserts the two rows, but the document rows and link values dropped by Up are
 * not recovered.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <inheritdoc />
    public partial class RemoveLegalDocumentsAndMiscConfigSystems : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key must be dropped first, because LegalDocuments cannot be dropped
            // while Files still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_Files_LegalDocuments_LegalDocumentID",
                table: "Files");

            migrationBuilder.DropTable(
                name: "LegalDocuments");

            // The index covers LegalDocumentID, so it must go before that column is dropped.
            migrationBuilder.DropIndex(
                name: "IX_Files_LegalDocumentID",
                table: "Files");

            // Rows are matched on the composite key Group plus Key.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonManager" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonOfficeAssistant" });

            migrationBuilder.DropColumn(
                name: "LegalDocumentID",
                table: "Files");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is nullable because existing Files rows get no value for it.
            migrationBuilder.AddColumn<Guid>(
                name: "LegalDocumentID",
                table: "Files",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateTable(
                name: "LegalDocuments",
                columns: table => new
                {
                    LegalDocumentID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Date = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    LegalDocument = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    Person = table.Column<bool>(type: "bit", nullable: false),
                    PersonID = table.Column<int>(type: "int", nullable: false),
                    Type = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key on LegalDocumentID gives the foreign key added below a
                    // column to point at.
                    table.PrimaryKey("PK_LegalDocuments", x => x.LegalDocumentID);
                });

            // Both rows are restored with Value "1" and a null AdditionalValue, whatever they held
            // before Up ran.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "operator", "PersonManager", null, "1" },
                    { "operator", "PersonOfficeAssistant", null, "1" }
                });

            migrationBuilder.CreateIndex(
                name: "IX_Files_LegalDocumentID",
                table: "Files",
                column: "LegalDocumentID");

            // This comes last because it needs both the column and the recreated table in place.
            migrationBuilder.AddForeignKey(
                name: "FK_Files_LegalDocuments_LegalDocumentID",
                table: "Files",
                column: "LegalDocumentID",
                principalTable: "LegalDocuments",
                principalColumn: "LegalDocumentID");
        }
    }
}
