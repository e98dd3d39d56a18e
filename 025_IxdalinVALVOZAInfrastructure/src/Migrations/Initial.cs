using Microsoft.EntityFrameworkCore.Infrastructure;
using Ixdalin.VALVOZA.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.VALVOZA.Infrastructure.Migrations
{
    public partial class Initial : Migration
    {
        /// <summary>
        /// Reverts this migration by dropping every table in the "valvoza" schema, which loses all
        /// their rows. The schema itself is not dropped here.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // SQL Server refuses to drop a table while a foreign key from another table still
            // references it. Each table must therefore be dropped before any table it references.
            // Any drop that is added or moved has to keep that order, or rollback stops with a
            // constraint error.
            migrationBuilder.DropTable(
                name: "configurations",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "deviceAssignments",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "deviceHistory",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "deviceNetworkAddresses",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "deviceProductIds",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "personAccesses",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "personNames",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "personPasscodes",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "persons2sync",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "personSmartKeys",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "deviceAssignmentTypes",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "devices",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "accessProfiles",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "personAccessTypes",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "persons",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "personSmartKeyTypes",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "smartKeyProfiles",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "deviceGroups",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "deviceSynchronizationStatusConfigurations",
                schema: "valvoza");

            migrationBuilder.DropTable(
                name: "personLanguages",
                schema: "valvoza");
        }
    }
}
