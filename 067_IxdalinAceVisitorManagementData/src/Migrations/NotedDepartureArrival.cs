/*
 * Adds two nullable timestamp columns, NotedArrival and NotedDeparture, to Visits, and seeds
 * matching VisitNotedArrival and VisitNotedDeparture settings for the receptionist and host groups
 * in ConfigurationSystems, each with Value "0". Up applies both changes and Down removes the
 * seeded rows, then drops the columns. BuildTargetModel in the partial class lists the same four
 * rows, so the applied data matches the model.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class NotedDepartureArrival : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column can be added to a Visits table that already holds rows
            // without a default value, and existing visits read null.
            migrationBuilder.AddColumn<DateTimeOffset>(
                name: "NotedArrival",
                table: "Visits",
                nullable: true);

            migrationBuilder.AddColumn<DateTimeOffset>(
                name: "NotedDeparture",
                table: "Visits",
                nullable: true);

            // ConfigurationSystems is keyed on (Group, Key), so inserting a pair that already
            // exists fails on the primary key and stops the migration.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "VisitNotedArrival", null, "0" }
                );

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "VisitNotedDeparture", null, "0" }
                );


            // Group is part of the key, so the host group needs its own rows alongside the
            // receptionist ones.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitNotedArrival", null, "0" }
                );

            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "host", "VisitNotedDeparture", null, "0" }
                );
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rows are deleted by the same (Group, Key) key that Up inserted.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key"},
                keyValues: new object[] { "host", "VisitNotedArrival" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitNotedDeparture" });


            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitNotedArrival"});


            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitNotedDeparture"});

            migrationBuilder.DropColumn(
                name: "NotedArrival",
                table: "Visits");

            migrationBuilder.DropColumn(
                name: "NotedDeparture",
                table: "Visits");
        }
    }
}
