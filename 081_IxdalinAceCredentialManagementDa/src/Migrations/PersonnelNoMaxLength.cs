/*
 * Changes the Persons.PersNo column from nvarchar(450) to nvarchar(12), matching HasMaxLength(12)
 * in the model snapshot. Down restores the wider type, and the column stays nullable in both
 * directions.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <inheritdoc />
    public partial class PersonnelNoMaxLength : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old* arguments describe the column as Up finds it, and they must mirror what
            // Down creates.
            migrationBuilder.AlterColumn<string>(
                name: "PersNo",
                table: "Persons",
                type: "nvarchar(12)",
                maxLength: 12,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(450)",
                oldNullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Widening back to 450 characters cannot cut off stored values.
            migrationBuilder.AlterColumn<string>(
                name: "PersNo",
                table: "Persons",
                type: "nvarchar(450)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(12)",
                oldMaxLength: 12,
                oldNullable: true);
        }
    }
}
