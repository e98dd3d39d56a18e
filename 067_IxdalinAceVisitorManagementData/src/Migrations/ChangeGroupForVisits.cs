/*
 * Moves eighteen Visit* field settings in the ConfigurationSystems table from the "visitor" group
 * to the "receptionist" group, and moves them back on rollback. Up deletes each visitor row by its
 * Group and Key, then inserts a receptionist row with the same Key, a null AdditionalValue and
 * Value "1". Down is the mirror image: it deletes the receptionist rows and reinserts the visitor
 * rows. The class is partial, and its other half supplies the context and migration attributes and
 * the model snapshot that results once Up has run.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class ChangeGroupForVisits : Migration
    {
        /// <summary>
        /// Each DeleteData call here removes exactly one row, because Group and Key together make
        /// up the composite primary key of ConfigurationSystems in the target model. Only the
        /// eighteen Visit* keys are touched. Other "visitor" rows, such as IxdalinSupergraphic and
        /// IxdalinLogo, stay in place, which matches the snapshot, where "visitor" keeps only those
        /// two keys.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every call passes its key columns in the order Group, Key, so each keyValues pair
            // must list the group name first and the setting key second. Swapping them would match
            // no row.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitAccessProfile" });

            // The deletes run in alphabetical order by Key. The order between them does not
            // matter, because each one targets a separate primary key row.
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

            // VisitCurrentVisitArea and its Header row are deleted like the field keys. The
            // receptionist side of the snapshot keeps both, while the host group uses a different
            // area key, VisitVisitDetailArea.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitCurrentVisitArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitCurrentVisitAreaHeader" });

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

            // This is the last of the eighteen visitor deletes. The set of keys deleted here must
            // match the set inserted below, so that the migration moves rows rather than dropping
            // or duplicating settings.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "visitor", "VisitReason" });

            // A single InsertData call adds all eighteen receptionist rows through a
            // two-dimensional array. Each row is written as Group, Key, AdditionalValue, Value,
            // following the columns array. Group differs from the deleted rows, so these inserts
            // never collide with them. They would fail with a primary key violation if a
            // receptionist row with the same Key already existed in the database. AdditionalValue
            // is left null for every row, and Value is set to "1".
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "receptionist", "VisitCurrentVisitArea", null, "1" },
                    { "receptionist", "VisitArrivalTime", null, "1" },
                    { "receptionist", "VisitDeparture", null, "1" },
                    { "receptionist", "VisitArrival", null, "1" },
                    { "receptionist", "VisitAttendant", null, "1" },
                    { "receptionist", "VisitExtendedDoorOpeningTimes", null, "1" },
                    { "receptionist", "VisitReason", null, "1" },
                    { "receptionist", "VisitBaggage", null, "1" },
                    { "receptionist", "VisitLocation", null, "1" },
                    { "receptionist", "VisitExpectedDepartureTime", null, "1" },
                    { "receptionist", "VisitExpectedArrivalTime", null, "1" },
                    { "receptionist", "VisitExpectedDeparture", null, "1" },
                    { "receptionist", "VisitExpectedArrival", null, "1" },
                    { "receptionist", "VisitHost", null, "1" },
                    { "receptionist", "VisitAccessProfile", null, "1" },
                    { "receptionist", "VisitCurrentVisitAreaHeader", null, "1" },
                    { "receptionist", "VisitDepartureTime", null, "1" },
                    { "receptionist", "VisitNotes", null, "1" }
                });
        }

        /// <summary>
        /// Down undoes Up by deleting the receptionist rows Up added and inserting visitor rows
        /// with the same fixed column values. Because it writes constants instead of copying the
        /// current rows, any change made to these receptionist rows after Up ran is not carried
        /// back to the visitor rows.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // These are the same eighteen keys as in Up, with only the group changed to
            // "receptionist". Adding a key to Up without adding it here would leave an extra
            // receptionist row after rollback.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitAccessProfile" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitArrival" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitArrivalTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitAttendant" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitBaggage" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitCurrentVisitArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitCurrentVisitAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitDeparture" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitDepartureTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitExpectedArrival" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitExpectedArrivalTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitExpectedDeparture" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitExpectedDepartureTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitExtendedDoorOpeningTimes" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitHost" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitLocation" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitNotes" });

            // This is the last receptionist delete. After it, none of the moved keys exists under
            // either group until the insert below runs.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitReason" });

            // This restores the visitor rows in the same row order and with the same values that
            // Up used for the receptionist rows: a null AdditionalValue and Value "1". If any of
            // these visitor keys were still present, the insert would hit the composite primary
            // key and fail.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "visitor", "VisitCurrentVisitArea", null, "1" },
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
                    { "visitor", "VisitCurrentVisitAreaHeader", null, "1" },
                    { "visitor", "VisitDepartureTime", null, "1" },
                    { "visitor", "VisitNotes", null, "1" }
                });
        }
    }
}
