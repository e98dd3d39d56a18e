/*
 * Adds two tables holding per-person variants of the configuration settings and configuration
 * texts, using the same Group, Key and Language columns as the existing configuration tables plus
 * a PersonID that joins each primary key. Up creates both tables and Down drops them again.
 * Neither table has foreign keys, so the creation and drop order don't depend on each other.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class previewMode : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "PreviewConfigurationSystems",
                columns: table => new
                {
                    Group = table.Column<string>(maxLength: 120, nullable: false),
                    Key = table.Column<string>(maxLength: 120, nullable: false),
                    PersonID = table.Column<string>(maxLength: 120, nullable: false),
                    AdditionalValue = table.Column<string>(nullable: true),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The three-part key allows one row per group, key and person, so two people
                    // can each hold their own value for ("host", "VisitHost"), but one person
                    // cannot hold two.
                    table.PrimaryKey("PK_PreviewConfigurationSystems", x => new { x.Group, x.Key, x.PersonID });
                });

            migrationBuilder.CreateTable(
                name: "PreviewConfigurationSystemTexts",
                columns: table => new
                {
                    Group = table.Column<string>(maxLength: 120, nullable: false),
                    Key = table.Column<string>(maxLength: 120, nullable: false),
                    Language = table.Column<string>(maxLength: 50, nullable: false),
                    PersonID = table.Column<string>(maxLength: 120, nullable: false),
                    Value = table.Column<string>(nullable: true),
                    IsEnabled = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // Adding Language to the key lets each person keep one text per language for
                    // the same setting.
                    table.PrimaryKey("PK_PreviewConfigurationSystemTexts", x => new { x.Group, x.Key, x.Language, x.PersonID });
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these tables discards every per-person value stored in them.
            migrationBuilder.DropTable(
                name: "PreviewConfigurationSystems");

            migrationBuilder.DropTable(
                name: "PreviewConfigurationSystemTexts");
        }
    }
}
