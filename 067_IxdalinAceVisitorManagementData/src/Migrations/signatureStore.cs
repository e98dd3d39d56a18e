/*
 * EF Core migration that links each visitor file to an optional signature stored in the Files
 * table and seeds two visitor configuration settings, both with Value "1". Up adds the column,
 * inserts the settings, then indexes the column and adds the foreign key. Down undoes these steps
 * in reverse order so no constraint outlives the column it depends on.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class signatureStore : Migration
    {
       
        /// <summary>
        /// The column must exist before the index and the foreign key can refer to it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing visitor files get null and need no signature.
            migrationBuilder.AddColumn<Guid>(
                name: "SignatureID",
                table: "VisitorFiles",
                nullable: true);

            // Down removes this row and the next one by their Group and Key pair.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "VisitAccessProfile", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "visitor", "PersonalDataDocumentArea", null, "1" });

            migrationBuilder.CreateIndex(
                name: "IX_VisitorFiles_SignatureID",
                table: "VisitorFiles",
                column: "SignatureID");

            // Restrict blocks deleting a Files row while any visitor file still points at it
            // through SignatureID.
            migrationBuilder.AddForeignKey(
                name: "FK_VisitorFiles_Files_SignatureID",
                table: "VisitorFiles",
                column: "SignatureID",
                principalTable: "Files",
                principalColumn: "FileID",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first because it depends on both the index and the column.
            migrationBuilder.DropForeignKey(
                name: "FK_VisitorFiles_Files_SignatureID",
                table: "VisitorFiles");

            migrationBuilder.DropIndex(
                name: "IX_VisitorFiles_SignatureID",
                table: "VisitorFiles");

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "PersonalDataDocumentArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitAccessProfile" });

            // Dropped last, once nothing depends on it. Any stored signature links are lost.
            migrationBuilder.DropColumn(
                name: "SignatureID",
                table: "VisitorFiles");
        }
    }
}
