/*
 * Changes seed rows in the ConfigurationSystems table, whose primary key is the pair (Group, Key).
 * Up removes the "host" rows for VisitDeparture and VisitDepartureTime and adds twenty rows:
 * eighteen "visitor" visit-field keys plus "host" VisitExpectedDeparture and
 * VisitExpectedDepartureTime, each with Value "1" and a null AdditionalValue. Down reverses this
 * exactly by deleting those twenty rows and restoring the two removed host rows. The companion
 * partial class records the model after Up, so its seed list has the new host and visitor keys and
 * not the two deleted host ones.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddVsitConfiguration : Migration
    {
        /// <summary>
        /// The deleted and inserted key pairs do not overlap, so neither step depends on the other.
        /// The insert fails with a primary key conflict if any of the twenty (Group, Key) pairs
        /// already exists in the table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows are matched on both key columns. Deleting ("host", "VisitDeparture") leaves
            // ("visitor", "VisitDeparture") and every other group's row with the same Key
            // untouched.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDeparture" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDepartureTime" });

            // A single multi-row insert. Each inner row follows the columns array by position, so
            // the third slot is AdditionalValue (null here) and the fourth is Value. Adding a
            // column to this call means widening every row to match.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "visitor", "VisitVisitDetailArea", null, "1" },
                    { "visitor", "VisitNotes", null, "1" },
                    { "visitor", "VisitDepartureTime", null, "1" },
                    { "visitor", "VisitArrivalTime", null, "1" },
                    { "visitor", "VisitDeparture", null, "1" },
                    { "visitor", "VisitArrival", null, "1" },
                    { "visitor", "VisitAttendant", null, "1" },
                    { "visitor", "VisitExtendedDoorOpeningTimes", null, "1" },
                    { "visitor", "VisitReason", null, "1" },
                    { "visitor", "VisitBaggage", null, "1" },
                    { "visitor", "VisitLocation", null, "1" },
                    { "visitor", "VisitExpectedDepartureTime", null, "1" },
                    { "visitor", "VisitExpectedArrivalTime", null, "1" },
                    { "visitor", "VisitExpectedDeparture", null, "1" },
                    { "visitor", "VisitExpectedArrival", null, "1" },
                    { "visitor", "VisitHost", null, "1" },
                    { "visitor", "VisitAccessProfile", null, "1" },
                    { "visitor", "Visit_VisitDetailAreaHeader", null, "1" },
                    { "host", "VisitExpectedDeparture", null, "1" },
                    { "host", "VisitExpectedDepartureTime", null, "1" }
                });
        }

        /// <summary>
        /// Restores the seed set from before Up: the twenty added rows are removed, then the two
        /// host departure rows are put back. Deletion is by key only, so a row edited after Up is
        /// still removed here.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The host group loses only the two expected-departure rows added by Up. Other host
            // rows such as VisitHost and VisitLocation are not touched by this migration, so they
            // stay.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitExpectedDeparture" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitExpectedDepartureTime" });

            // These eighteen visitor deletions match the eighteen visitor rows inserted by Up, in
            // a different order. The order does not matter because each call targets one distinct
            // key.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "Visit_VisitDetailAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitAccessProfile" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitArrival" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitArrivalTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitAttendant" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitBaggage" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitDeparture" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitDepartureTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitExpectedArrival" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitExpectedArrivalTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitExpectedDeparture" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitExpectedDepartureTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitExtendedDoorOpeningTimes" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitHost" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitLocation" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitNotes" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitReason" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitVisitDetailArea" });

            // Reinserted in the same shape Up deletes: AdditionalValue null, Value "1". This lets
            // Up run again cleanly after Down, since the keys are present for its deletes.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitDeparture", null, "1" });

            // Each reinsert is a separate call with a one-dimensional values array, which inserts
            // exactly one row.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitDepartureTime", null, "1" });
        }
    }
}
