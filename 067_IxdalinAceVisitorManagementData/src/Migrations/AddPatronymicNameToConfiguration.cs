/*
 * Adds a "PersonalDataPatronymic" row with Value "1" and no AdditionalValue to
 * ConfigurationSystems for the receptionist, host and visitor groups. Down removes those same
 * three rows.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddPatronymicNameToConfiguration : Migration
    {
        /// <summary>
        /// Group and Key form the table's primary key, so Up fails if any of these three pairs
        /// already exists.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.InsertData(
                "ConfigurationSystems",
                new[] {"Group", "Key", "AdditionalValue", "Value"},
                new object[] {"receptionist", "PersonalDataPatronymic", null, "1"}
            );
            migrationBuilder.InsertData(
                "ConfigurationSystems",
                new[] {"Group", "Key", "AdditionalValue", "Value"},
                new object[] {"host", "PersonalDataPatronymic", null, "1"}
            );
            migrationBuilder.InsertData(
                "ConfigurationSystems",
                new[] {"Group", "Key", "AdditionalValue", "Value"},
                new object[] {"visitor", "PersonalDataPatronymic", null, "1"}
            );
        }

        /// <summary>
        /// Each delete matches the full Group and Key key, so it removes at most one row. The three
        /// rows don't depend on each other, so their order doesn't matter.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DeleteData(
                "ConfigurationSystems",
                new[] {"Group", "Key"},
                new object[] {"host", "PersonalDataPatronymic"}
            );

            migrationBuilder.DeleteData(
                "ConfigurationSystems",
                new[] {"Group", "Key"},
                new object[] {"receptionist", "PersonalDataPatronymic"}
            );
            migrationBuilder.DeleteData(
                "ConfigurationSystems",
                new[] {"Group", "Key"},
                new object[] {"visitor", "PersonalDataPatronymic"}
            );
        }
    }
}
