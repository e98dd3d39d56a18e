/*
 * Reshapes the seeded rows of the ConfigurationSystems table, where each row is addressed by its
 * Group and Key pair and carries a string Value and an optional AdditionalValue. Up removes four
 * rows, sets five host PersonalData rows to "0", gives both VisitAccessProfile rows an
 * AdditionalValue of "1", and adds four new rows. Down runs the same kinds of steps in reverse: it
 * removes the four added rows, sets the five PersonalData rows back to "1", clears the two
 * AdditionalValue cells to null, and re-adds the four removed rows. Each operation touches one
 * row.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class UpdateConfigurationFields : Migration
    {
        /// <summary>
        /// Applies the changes in four blocks: deletes, Value updates, AdditionalValue updates,
        /// then inserts. Each call names a fixed Group and Key pair, so a pair that matches no row
        /// changes nothing in that step.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Removes two host rows and two receptionist rows by their Group and Key pair. The
            // host keys here are spelled differently from each other, one with an underscore after
            // "Visit" and one without, and each must match the stored key exactly. Down re-adds
            // all four rows with the same spellings.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "Visit_VisitDetailAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitVisitDetailArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitArrivalTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitDepartureTime" });

            // Sets Value to the string "0" on five host rows whose keys start with PersonalData.
            // Value is written as text, so "0" here and "1" in Down are stored as strings and not
            // as numbers.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocumentArea" },
                column: "Value",
                value: "0");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocumentAreaHeader" },
                column: "Value",
                value: "0");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataNdaSigned" },
                column: "Value",
                value: "0");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataScanDocument" },
                column: "Value",
                value: "0");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataTermsOfUseSigned" },
                column: "Value",
                value: "0");

            // Writes into the AdditionalValue column, not Value, so the Value already held by the
            // host VisitAccessProfile row is left as it is. The receptionist row with the same key
            // gets the same change in the next step.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitAccessProfile" },
                column: "AdditionalValue",
                value: "1");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitAccessProfile" },
                column: "AdditionalValue",
                value: "1");

            // Adds CanAssignmentCard under both groups with different Values: "1" for receptionist
            // and "0" for host. Leaving AdditionalValue null matches the other inserted rows. Down
            // deletes these two rows, along with the two VisitCurrentVisitArea rows added below.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "CanAssignmentCard", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "CanAssignmentCard", null, "0" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitCurrentVisitArea", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitCurrentVisitAreaHeader", null, "1" });
        }

        /// <summary>
        /// Reverses Up by deleting the four inserted rows first, then restoring Values, clearing
        /// AdditionalValue, and finally re-inserting the four rows that Up deleted.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Deletes exactly the four Group and Key pairs that Up inserts: host
            // CanAssignmentCard, host VisitCurrentVisitArea, host VisitCurrentVisitAreaHeader, and
            // receptionist CanAssignmentCard. The order differs from Up, but every step targets a
            // separate row.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "CanAssignmentCard" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitCurrentVisitArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitCurrentVisitAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "CanAssignmentCard" });

            // Sets the five host PersonalData rows back to "1". For example, PersonalDataNdaSigned
            // becomes "0" after Up and "1" after Down, whatever value it held before Up ran.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocumentArea" },
                column: "Value",
                value: "1");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocumentAreaHeader" },
                column: "Value",
                value: "1");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataNdaSigned" },
                column: "Value",
                value: "1");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataScanDocument" },
                column: "Value",
                value: "1");

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataTermsOfUseSigned" },
                column: "Value",
                value: "1");

            // Writes null into AdditionalValue for both VisitAccessProfile rows, which undoes the
            // "1" that Up stored there.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitAccessProfile" },
                column: "AdditionalValue",
                value: null);

            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitAccessProfile" },
                column: "AdditionalValue",
                value: null);

            // Re-creates the rows that Up deleted, using fixed data: Value "1" and a null
            // AdditionalValue for each of the four. The receptionist time rows and the host
            // detail-area rows use the same key spellings that Up deleted.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "VisitArrivalTime", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "VisitDepartureTime", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitVisitDetailArea", null, "1" });

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "Visit_VisitDetailAreaHeader", null, "1" });
        }
    }
}
