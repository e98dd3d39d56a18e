/*
 * Builds the initial SQL Server database layout for the application in the "valvoza" schema as an
 * EF Core migration. Up first ensures the schema exists. It then creates each referenced table
 * (the small int-keyed lookups, device groups, devices, persons and profiles) before any table
 * whose foreign key points at it, seeds the lookup rows, and adds indexes last. Most entity tables
 * share a rowversion column that EF Core uses as a concurrency token, a CreationDate the server
 * fills in, and a nullable ModificationDate. Down undoes Up by dropping child tables before the
 * tables they reference.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Ixdalin.VALVOZA.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.VALVOZA.Infrastructure.Migrations
{
    public partial class Initial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // EnsureSchema emits SQL that creates the schema only when it is missing, so a
            // database where "valvoza" already exists does not make this step fail; every table
            // below names this schema explicitly.
            migrationBuilder.EnsureSchema(
                name: "valvoza");

            // Access profiles have a Guid key with no server default, so the inserting code
            // supplies it, and a 64-character Name made unique by IX_accessProfiles_Name further
            // down. RowVersion is a SQL Server rowversion: the server writes a new value on every
            // insert and update, and rowVersion: true makes EF Core include it in UPDATE and
            // DELETE conditions. A save against a row changed since it was read then affects zero
            // rows and surfaces as a concurrency exception. CreationDate falls back to
            // SYSUTCDATETIME() when an INSERT leaves the column out.
            migrationBuilder.CreateTable(
                name: "accessProfiles",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_accessProfiles", x => x.Id);
                });

            // Backup and restore history rows stand alone: no foreign key points into or out of
            // this table. Action is a plain int with no lookup table or check constraint limiting
            // its values. The error fields are optional, with the message capped at 2048
            // characters and the localization key at 200. Acknowledged is a required bit, so every
            // insert must give it a value.
            migrationBuilder.CreateTable(
                name: "backupRestoreHistory",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    HistoryTime = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    Action = table.Column<int>(type: "int", nullable: false),
                    ErrorLocalizationKey = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    ErrorMessage = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    Username = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Acknowledged = table.Column<bool>(type: "bit", nullable: false),
                    BackupDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_backupRestoreHistory", x => x.Id);
                });

            // Key/value settings table. Key is at most 64 characters and unique through
            // IX_configurations_Key, so inserting a second row with an existing key fails; Value
            // is nvarchar(max) and may not be null.
            migrationBuilder.CreateTable(
                name: "configurations",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_configurations", x => x.Id);
                });

            // Lookup table whose int Id has no identity annotation, so the server does not
            // generate ids and each insert must give one explicitly, as the InsertData call below
            // does with ids 1 and 2. deviceAssignments.DeviceAssignmentTypeId points here.
            migrationBuilder.CreateTable(
                name: "deviceAssignmentTypes",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_deviceAssignmentTypes", x => x.Id);
                });

            // Device groups form a tree through the nullable ParentDeviceGroupId, and a null
            // parent marks a top-level group. Order is a SMALLINT, so its values range from -32768
            // to 32767. Group names are unique across the whole table through
            // IX_deviceGroups_Name, not just among groups that share a parent.
            migrationBuilder.CreateTable(
                name: "deviceGroups",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    Order = table.Column<short>(type: "SMALLINT", nullable: false),
                    ParentDeviceGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_deviceGroups", x => x.Id);
                    // This self-referencing key gives no onDelete, which means no action: SQL
                    // Server rejects deleting a group while any child group still names it as
                    // parent, so the children must be re-parented or deleted first.
                    table.ForeignKey(
                        name: "FK_deviceGroups_deviceGroups_ParentDeviceGroupId",
                        column: x => x.ParentDeviceGroupId,
                        principalSchema: "valvoza",
                        principalTable: "deviceGroups",
                        principalColumn: "Id");
                });

            // Device history keeps DeviceId as a plain indexed column with no foreign key, so the
            // database neither checks that the device exists nor removes these rows when a device
            // is deleted. Action and ErrorType are ints with no lookup table, and ErrorType may be
            // null.
            migrationBuilder.CreateTable(
                name: "deviceHistory",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    DeviceId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    HistoryTime = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    Action = table.Column<int>(type: "int", nullable: false),
                    ErrorType = table.Column<int>(type: "int", nullable: true),
                    ErrorLocalizationKey = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    ErrorMessage = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_deviceHistory", x => x.Id);
                });

            // Seeded with ids 1 to 4 below. devices.DeviceSynchronizationStatusId must hold one of
            // these ids because of the foreign key declared with the devices table.
            migrationBuilder.CreateTable(
                name: "deviceSynchronizationStatusConfigurations",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_deviceSynchronizationStatusConfigurations", x => x.Id);
                });

            // Seeded with ids 1 to 6 below; personAccesses.PersonAccessTypeId references it.
            migrationBuilder.CreateTable(
                name: "personAccessTypes",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_personAccessTypes", x => x.Id);
                });

            // Seeded with ids 1 to 14 below. Every persons row must reference one of them because
            // PersonLanguageId is required.
            migrationBuilder.CreateTable(
                name: "personLanguages",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_personLanguages", x => x.Id);
                });

            // Holds ACE person ids of up to 16 characters. The unique index
            // IX_persons2sync_ACEPersonId lets each id appear at most once, so inserting a
            // duplicate fails rather than adding a second entry. No foreign key ties these rows to
            // persons.
            migrationBuilder.CreateTable(
                name: "persons2sync",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ACEPersonId = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: false),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_persons2sync", x => x.Id);
                });

            // Seeded with ids 1 to 3 below and referenced by personSmartKeys.PersonSmartKeyTypeId.
            migrationBuilder.CreateTable(
                name: "personSmartKeyTypes",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_personSmartKeyTypes", x => x.Id);
                });

            // Same shape as accessProfiles: a Guid key, a unique 64-character Name through
            // IX_smartKeyProfiles_Name, and the shared rowversion and audit date columns.
            migrationBuilder.CreateTable(
                name: "smartKeyProfiles",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_smartKeyProfiles", x => x.Id);
                });

            // Devices are created after deviceGroups and deviceSynchronizationStatusConfigurations
            // because both are referenced here. Name is required and unique through
            // IX_devices_Name, and Thumbprint is required. Secure gets the server default of 1
            // when an insert omits it. DeviceGroupId is optional, so a device may belong to no
            // group, while DeviceSynchronizationStatusId is required and must match a seeded
            // status id.
            migrationBuilder.CreateTable(
                name: "devices",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    Order = table.Column<short>(type: "SMALLINT", nullable: false),
                    Thumbprint = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    Username = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Password = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Secure = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    DeviceGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DeviceSynchronizationStatusId = table.Column<int>(type: "int", nullable: false),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_devices", x => x.Id);
                    // No onDelete is given, so SQL Server refuses to delete a group that still has
                    // devices; first change those devices' DeviceGroupId or set it to null, or
                    // remove the devices.
                    table.ForeignKey(
                        name: "FK_devices_deviceGroups_DeviceGroupId",
                        column: x => x.DeviceGroupId,
                        principalSchema: "valvoza",
                        principalTable: "deviceGroups",
                        principalColumn: "Id");
                    // Cascade means deleting a status row also deletes every device in that
                    // status, and the cascades on deviceNetworkAddresses and deviceProductIds
                    // carry that on to their rows. Because deviceAssignments references devices
                    // with no action, the whole delete is refused while any assignment points at
                    // one of those devices.
                    table.ForeignKey(
                        name: "FK_devices_deviceSynchronizationStatusConfigurations_DeviceSynchronizationStatusId",
                        column: x => x.DeviceSynchronizationStatusId,
                        principalSchema: "valvoza",
                        principalTable: "deviceSynchronizationStatusConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // persons is created after personLanguages, which it references. ACEPersonId is
            // optional and, unlike in persons2sync, has no unique index, so several persons may
            // share one value. IsMultiDeviceUser is a nullable bit with three possible states
            // (null, 0, 1), while IsReferencePanelUser is required.
            migrationBuilder.CreateTable(
                name: "persons",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ACEPersonId = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: true),
                    IsMultiDeviceUser = table.Column<bool>(type: "bit", nullable: true),
                    IsReferencePanelUser = table.Column<bool>(type: "bit", nullable: false),
                    PhoneNumber = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    PersonLanguageId = table.Column<int>(type: "int", nullable: false),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_persons", x => x.Id);
                    // Cascade: removing a language row deletes every person using it, and the
                    // cascades on personAccesses, personNames, personPasscodes and personSmartKeys
                    // carry on to those rows. The delete is refused while any of those persons
                    // still has deviceAssignments rows.
                    table.ForeignKey(
                        name: "FK_persons_personLanguages_PersonLanguageId",
                        column: x => x.PersonLanguageId,
                        principalSchema: "valvoza",
                        principalTable: "personLanguages",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The primary key is DeviceId itself, so a device has at most one network address row,
            // and the cascade removes that row together with the device. The unique index on
            // (IPV4, Port) forbids two rows with the same pair: one IPV4 value may appear with two
            // different ports, but not twice with the same port. Hostname is optional and plays no
            // part in that uniqueness.
            migrationBuilder.CreateTable(
                name: "deviceNetworkAddresses",
                schema: "valvoza",
                columns: table => new
                {
                    DeviceId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    IPV4 = table.Column<string>(type: "nvarchar(25)", maxLength: 25, nullable: false),
                    Hostname = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Port = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_deviceNetworkAddresses", x => x.DeviceId);
                    table.ForeignKey(
                        name: "FK_deviceNetworkAddresses_devices_DeviceId",
                        column: x => x.DeviceId,
                        principalSchema: "valvoza",
                        principalTable: "devices",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Keyed by DeviceId like deviceNetworkAddresses, giving each device at most one
            // product id of up to 17 characters, deleted along with the device. ProductId itself
            // is not unique, so two devices may carry the same value.
            migrationBuilder.CreateTable(
                name: "deviceProductIds",
                schema: "valvoza",
                columns: table => new
                {
                    DeviceId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ProductId = table.Column<string>(type: "nvarchar(17)", maxLength: 17, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_deviceProductIds", x => x.DeviceId);
                    table.ForeignKey(
                        name: "FK_deviceProductIds_devices_DeviceId",
                        column: x => x.DeviceId,
                        principalSchema: "valvoza",
                        principalTable: "devices",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each assignment row carries optional references to a person, a device and a device
            // group, plus a required type (ids 1 and 2 in the seed data). No check constraint ties
            // which of the three references is filled to the type, so the writer decides that.
            // Deleted is a required bit stored on the row; the database applies no filtering based
            // on it.
            migrationBuilder.CreateTable(
                name: "deviceAssignments",
                schema: "valvoza",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Deleted = table.Column<bool>(type: "bit", nullable: false),
                    PersonId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DeviceId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DeviceGroupId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    DeviceAssignmentTypeId = table.Column<int>(type: "int", nullable: false),
                    RowVersion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    ModificationDate = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_deviceAssignments", x => x.Id);
                    // Deleting an assignment type row cascades to every assignment of that type.
                    table.ForeignKey(
                        name: "FK_deviceAssignments_deviceAssignmentTypes_DeviceAssignmentTypeId",
                        column: x => x.DeviceAssignmentTypeId,
                        principalSchema: "valvoza",
                        principalTable: "deviceAssignmentTypes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The three optional references from here on use no action. A device group,
                    // device or person therefore cannot be deleted while any assignment row still
                    // points at it, including rows flagged Deleted. Those rows must be removed, or
                    // their column set to null, first.
                    table.ForeignKey(
                        name: "FK_deviceAssignments_deviceGroups_DeviceGroupId",
                        column: x => x.DeviceGroupId,
                        principalSchema: "valvoza",
                        principalTable: "deviceGroups",
                        principalColumn: "Id");
                    // Same no-action rule as the group reference: a referenced device cannot be
                    // deleted while this row points at it.
                    table.ForeignKey(
                        name: "FK_deviceAssignments_devices_DeviceId",
                        column: x => x.DeviceId,
                        principalSchema: "valvoza",
                        principalTable: "devices",
                        principalColumn: "Id");
                    // Same no-action rule for persons; this is what can block deletes that would
                    // otherwise cascade from personLanguages down to persons.
                    table.ForeignKey(
                        name: "FK_deviceAssignments_persons_PersonId",
                        column: x => x.PersonId,
                        principalSchema: "valvoza",
                        principalTable: "persons",
                        principalColumn: "Id");
                });

            // One row per person: PersonId is both the primary key and a cascading foreign key, so
            // the person must exist first and this row is removed with it. AccessStartDate and
            // AccessEndDate are datetime2 without an offset, unlike the datetimeoffset audit
            // columns, so no time zone is stored with them. LoginID holds at most 3 characters.
            migrationBuilder.CreateTable(
                name: "personAccesses",
                schema: "valvoza",
                columns: table => new
                {
                    PersonId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AccessStartDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    AccessEndDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    IsForcedPasswordChange = table.Column<bool>(type: "bit", nullable: false),
                    IsUseExtendedDelay = table.Column<bool>(type: "bit", nullable: false),
                    LoginID = table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: true),
                    PersonAccessTypeId = table.Column<int>(type: "int", nullable: false),
                    AccessProfileId = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_personAccesses", x => x.PersonId);
                    // AccessProfileId is optional with no action on delete, so an access profile
                    // still referenced here cannot be deleted until those rows drop the reference.
                    table.ForeignKey(
                        name: "FK_personAccesses_accessProfiles_AccessProfileId",
                        column: x => x.AccessProfileId,
                        principalSchema: "valvoza",
                        principalTable: "accessProfiles",
                        principalColumn: "Id");
                    // Cascade: deleting an access type row deletes every personAccesses row of
                    // that type.
                    table.ForeignKey(
                        name: "FK_personAccesses_personAccessTypes_PersonAccessTypeId",
                        column: x => x.PersonAccessTypeId,
                        principalSchema: "valvoza",
                        principalTable: "personAccessTypes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_personAccesses_persons_PersonId",
                        column: x => x.PersonId,
                        principalSchema: "valvoza",
                        principalTable: "persons",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Shares the person's key, giving at most one name row per person. Both parts are
            // required and capped at 32 characters, and the cascade deletes the row with its
            // person.
            migrationBuilder.CreateTable(
                name: "personNames",
                schema: "valvoza",
                columns: table => new
                {
                    PersonId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FirstName = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                    LastName = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_personNames", x => x.PersonId);
                    table.ForeignKey(
                        name: "FK_personNames_persons_PersonId",
                        column: x => x.PersonId,
                        principalSchema: "valvoza",
                        principalTable: "persons",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Another one-to-one child of persons, removed by cascade with it. Both Value and
            // PreviousValue are NOT NULL, so an insert must supply both.
            migrationBuilder.CreateTable(
                name: "personPasscodes",
                schema: "valvoza",
                columns: table => new
                {
                    PersonId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    PreviousValue = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_personPasscodes", x => x.PersonId);
                    table.ForeignKey(
                        name: "FK_personPasscodes_persons_PersonId",
                        column: x => x.PersonId,
                        principalSchema: "valvoza",
                        principalTable: "persons",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Keyed by PersonId, so a person can hold only one smart key row. That row has a
            // required profile, a required key type (1 to 3 in the seed data) and an optional
            // Token.
            migrationBuilder.CreateTable(
                name: "personSmartKeys",
                schema: "valvoza",
                columns: table => new
                {
                    PersonId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    SmartKeyProfileId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PersonSmartKeyTypeId = table.Column<int>(type: "int", nullable: false),
                    Token = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_personSmartKeys", x => x.PersonId);
                    // All three foreign keys on this table cascade, so the row disappears when its
                    // type, its person or its profile is deleted. Deleting a smart key profile,
                    // for example, removes the smart key of every person that used it.
                    table.ForeignKey(
                        name: "FK_personSmartKeys_personSmartKeyTypes_PersonSmartKeyTypeId",
                        column: x => x.PersonSmartKeyTypeId,
                        principalSchema: "valvoza",
                        principalTable: "personSmartKeyTypes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_personSmartKeys_persons_PersonId",
                        column: x => x.PersonId,
                        principalSchema: "valvoza",
                        principalTable: "persons",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_personSmartKeys_smartKeyProfiles_SmartKeyProfileId",
                        column: x => x.SmartKeyProfileId,
                        principalSchema: "valvoza",
                        principalTable: "smartKeyProfiles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Seed rows are written with explicit ids, which works because these lookup Ids are
            // not identity columns. The names are stored exactly as written.
            migrationBuilder.InsertData(
                schema: "valvoza",
                table: "deviceAssignmentTypes",
                columns: new[] { "Id", "Name" },
                values: new object[,]
                {
                    { 1, "specificdeviceassignment" },
                    { 2, "groupassignment" }
                });

            // Four statuses with ids 1 to 4. A devices row must use one of them, so these rows
            // have to exist before any device is inserted.
            migrationBuilder.InsertData(
                schema: "valvoza",
                table: "deviceSynchronizationStatusConfigurations",
                columns: new[] { "Id", "Name" },
                values: new object[,]
                {
                    { 1, "inprogress" },
                    { 2, "success" },
                    { 3, "error" },
                    { 4, "pending" }
                });

            // Six access types: ids 1 to 3 carry the "user" prefix and 4 to 6 the "installer"
            // prefix, each with standard, temporary and one-time variants.
            migrationBuilder.InsertData(
                schema: "valvoza",
                table: "personAccessTypes",
                columns: new[] { "Id", "Name" },
                values: new object[,]
                {
                    { 1, "userstandard" },
                    { 2, "usertemporary" },
                    { 3, "useronetime" },
                    { 4, "installerstandard" },
                    { 5, "installertemporary" },
                    { 6, "installeronetime" }
                });

            // Fourteen languages keyed 1 to 14 by short lowercase codes. Persons need one of these
            // ids before they can be inserted.
            migrationBuilder.InsertData(
                schema: "valvoza",
                table: "personLanguages",
                columns: new[] { "Id", "Name" },
                values: new object[,]
                {
                    { 1, "en" },
                    { 2, "de" },
                    { 3, "fr" },
                    { 4, "nl" },
                    { 5, "hu" },
                    { 6, "pl" },
                    { 7, "it" },
                    { 8, "ru" },
                    { 9, "es" },
                    { 10, "cz" },
                    { 11, "pt" },
                    { 12, "lv" },
                    { 13, "ro" },
                    { 14, "lt" }
                });

            // Three smart key types with ids 1 to 3, referenced by
            // personSmartKeys.PersonSmartKeyTypeId.
            migrationBuilder.InsertData(
                schema: "valvoza",
                table: "personSmartKeyTypes",
                columns: new[] { "Id", "Name" },
                values: new object[,]
                {
                    { 1, "pinpadonly" },
                    { 2, "tokenonly" },
                    { 3, "pinpadandtoken" }
                });

            // Unique, so two access profiles cannot share a Name; an insert or update that would
            // duplicate one fails.
            migrationBuilder.CreateIndex(
                name: "IX_accessProfiles_Name",
                schema: "valvoza",
                table: "accessProfiles",
                column: "Name",
                unique: true);

            // This index enforces the one-row-per-Key rule of configurations.
            migrationBuilder.CreateIndex(
                name: "IX_configurations_Key",
                schema: "valvoza",
                table: "configurations",
                column: "Key",
                unique: true);

            // The non-unique indexes on deviceAssignments cover each of its foreign key columns.
            // They speed up lookups by type, group, device or person, and the reference checks SQL
            // Server runs when a referenced row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_deviceAssignments_DeviceAssignmentTypeId",
                schema: "valvoza",
                table: "deviceAssignments",
                column: "DeviceAssignmentTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_deviceAssignments_DeviceGroupId",
                schema: "valvoza",
                table: "deviceAssignments",
                column: "DeviceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_deviceAssignments_DeviceId",
                schema: "valvoza",
                table: "deviceAssignments",
                column: "DeviceId");

            migrationBuilder.CreateIndex(
                name: "IX_deviceAssignments_PersonId",
                schema: "valvoza",
                table: "deviceAssignments",
                column: "PersonId");

            // Makes group names unique across the whole table, whatever the parent.
            migrationBuilder.CreateIndex(
                name: "IX_deviceGroups_Name",
                schema: "valvoza",
                table: "deviceGroups",
                column: "Name",
                unique: true);

            // Supports finding a group's children and the check that blocks deleting a parent that
            // still has them.
            migrationBuilder.CreateIndex(
                name: "IX_deviceGroups_ParentDeviceGroupId",
                schema: "valvoza",
                table: "deviceGroups",
                column: "ParentDeviceGroupId");

            // Indexes DeviceId for per-device history queries even though no foreign key exists on
            // that column.
            migrationBuilder.CreateIndex(
                name: "IX_deviceHistory_DeviceId",
                schema: "valvoza",
                table: "deviceHistory",
                column: "DeviceId");

            // Composite unique index: the pair (IPV4, Port) must be unique, not each column on its
            // own.
            migrationBuilder.CreateIndex(
                name: "IX_deviceNetworkAddresses_IPV4_Port",
                schema: "valvoza",
                table: "deviceNetworkAddresses",
                columns: new[] { "IPV4", "Port" },
                unique: true);

            // Foreign key index used when listing or checking a group's devices.
            migrationBuilder.CreateIndex(
                name: "IX_devices_DeviceGroupId",
                schema: "valvoza",
                table: "devices",
                column: "DeviceGroupId");

            // Foreign key index for the cascading status reference.
            migrationBuilder.CreateIndex(
                name: "IX_devices_DeviceSynchronizationStatusId",
                schema: "valvoza",
                table: "devices",
                column: "DeviceSynchronizationStatusId");

            // Device names must be unique across all devices, regardless of group.
            migrationBuilder.CreateIndex(
                name: "IX_devices_Name",
                schema: "valvoza",
                table: "devices",
                column: "Name",
                unique: true);

            // Only non-key foreign keys get indexes. PersonId is already covered by the primary
            // key, so personAccesses, personNames, personPasscodes and personSmartKeys get no
            // separate PersonId index.
            migrationBuilder.CreateIndex(
                name: "IX_personAccesses_AccessProfileId",
                schema: "valvoza",
                table: "personAccesses",
                column: "AccessProfileId");

            migrationBuilder.CreateIndex(
                name: "IX_personAccesses_PersonAccessTypeId",
                schema: "valvoza",
                table: "personAccesses",
                column: "PersonAccessTypeId");

            // Foreign key index for the cascading language reference on persons.
            migrationBuilder.CreateIndex(
                name: "IX_persons_PersonLanguageId",
                schema: "valvoza",
                table: "persons",
                column: "PersonLanguageId");

            // This unique index is what enforces one row per ACEPersonId in persons2sync.
            migrationBuilder.CreateIndex(
                name: "IX_persons2sync_ACEPersonId",
                schema: "valvoza",
                table: "persons2sync",
                column: "ACEPersonId",
                unique: true);

            // Foreign key index for the cascading smart key type reference.
            migrationBuilder.CreateIndex(
                name: "IX_personSmartKeys_PersonSmartKeyTypeId",
                schema: "valvoza",
                table: "personSmartKeys",
                column: "PersonSmartKeyTypeId");

            // Foreign key index for the cascading smart key profile reference.
            migrationBuilder.CreateIndex(
                name: "IX_personSmartKeys_SmartKeyProfileId",
                schema: "valvoza",
                table: "personSmartKeys",
                column: "SmartKeyProfileId");

            // Smart key profile names must be unique.
            migrationBuilder.CreateIndex(
                name: "IX_smartKeyProfiles_Name",
                schema: "valvoza",
                table: "smartKeyProfiles",
                column: "Name",
                unique: true);
        }

        /// <summary>
        /// Reverts this migration by dropping every table in the "valvoza" schema, which loses all
        /// their rows. The schema itself is not dropped here.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables that reference others are dropped first, because SQL Server refuses to drop a
            // table still referenced by another table's foreign key. So deviceAssignments and the
            // other child tables go before devices, persons, deviceGroups and the lookups they
            // point at. Dropping a table also removes its indexes, constraints and seeded rows.
            migrationBuilder.DropTable(
                name: "configurations",
                schema: "valvoza");

            // deviceAssignments must go before deviceAssignmentTypes, devices, persons and
            // deviceGroups, all of which it references.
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

            // personAccesses, personNames, personPasscodes and personSmartKeys are dropped before
            // persons, accessProfiles and the lookup tables they reference.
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

            // deviceAssignmentTypes can be dropped now that deviceAssignments is gone.
            migrationBuilder.DropTable(
                name: "deviceAssignmentTypes",
                schema: "valvoza");

            // devices goes after deviceNetworkAddresses, deviceProductIds and deviceAssignments,
            // and before deviceGroups and deviceSynchronizationStatusConfigurations, which it
            // references.
            migrationBuilder.DropTable(
                name: "devices",
                schema: "valvoza");

            // accessProfiles is dropped only after personAccesses, which referenced it.
            migrationBuilder.DropTable(
                name: "accessProfiles",
                schema: "valvoza");

            // personAccessTypes can go because personAccesses has already been dropped.
            migrationBuilder.DropTable(
                name: "personAccessTypes",
                schema: "valvoza");

            // persons goes after its four child tables and deviceAssignments, and before
            // personLanguages.
            migrationBuilder.DropTable(
                name: "persons",
                schema: "valvoza");

            // personSmartKeyTypes follows personSmartKeys, its only referencing table.
            migrationBuilder.DropTable(
                name: "personSmartKeyTypes",
                schema: "valvoza");

            // smartKeyProfiles is safe to drop once personSmartKeys is gone.
            migrationBuilder.DropTable(
                name: "smartKeyProfiles",
                schema: "valvoza");

            // The self-referencing key on deviceGroups does not block dropping the table itself;
            // only references from other tables would, and devices and deviceAssignments are
            // already gone.
            migrationBuilder.DropTable(
                name: "deviceGroups",
                schema: "valvoza");

            // The status lookup can be dropped now that devices, which referenced it, is gone.
            migrationBuilder.DropTable(
                name: "deviceSynchronizationStatusConfigurations",
                schema: "valvoza");

            // personLanguages is dropped last because persons, the only table that referenced it,
            // has already been dropped.
            migrationBuilder.DropTable(
                name: "personLanguages",
                schema: "valvoza");
        }
    }
}
