/*
 * Removes twelve tables and the database-level collation annotation when the migration is applied,
 * and rebuilds the same tables' schema when it is reverted. EF Core's migrations runner calls Up
 * on apply and Down on revert. Each method changes the collation annotation first and then works
 * through the tables. Down creates primary keys but no foreign keys, so no table depends on
 * another and neither method relies on the order of the tables. Reverting restores only the table
 * definitions: any rows dropped by Up are gone, and Down recreates empty tables.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <inheritdoc />
    public partial class RemoveAceTables : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // OldAnnotation only records the value before the change. With no matching Annotation
            // call, the target state declares no database collation, so the change is from
            // Japanese_CI_AS to none. Down does the reverse and sets the same value as the new
            // annotation.
            migrationBuilder.AlterDatabase()
                .OldAnnotation("Relational:Collation", "Japanese_CI_AS");

            // DropTable removes the table's rows along with its definition and its
            // PK_MasterAccessGroup key. Applying and then reverting this migration leaves
            // AccessGroupMaster with the right columns but no data.
            migrationBuilder.DropTable(
                name: "AccessGroupMaster");

            // ACUMaster's key is the tinyint UnitCode. CredentialMaster also stores a tinyint
            // UnitCode, but Down declares no foreign key between them, so this drop is not blocked
            // by rows that still hold a matching unit code.
            migrationBuilder.DropTable(
                name: "ACUMaster");

            // CardholderMaster holds CardholderGroupId values of the same char(12) type as this
            // table's key, but it refers to them only by value. For that reason this table can be
            // dropped before CardholderMaster without a constraint error.
            migrationBuilder.DropTable(
                name: "CardholderGroupMaster");

            // Dropping CardholderMaster also loses its IsActive and DeletionFlag values. A
            // rollback cannot restore them, so every cardholder row would have to be reloaded from
            // another source.
            migrationBuilder.DropTable(
                name: "CardholderMaster");

            // CredentialMaster and PersonalCredentialMaster share the CredentialId type, and
            // either table can be dropped first because nothing links them by constraint.
            migrationBuilder.DropTable(
                name: "CredentialMaster");

            // DoorMaster has the widest column set of the door-related tables. Dropping it
            // discards every per-door flag and timer value together with the key.
            migrationBuilder.DropTable(
                name: "DoorMaster");

            // EventLogMaster has no primary key, so it is dropped as a plain table with no key
            // constraint. Its logged rows are lost like the others.
            migrationBuilder.DropTable(
                name: "EventLogMaster");

            // Dropping OperatorGroupMaster does not touch OperatorMaster's OperatorGroupId values,
            // which refer to it only by matching char(12) text.
            migrationBuilder.DropTable(
                name: "OperatorGroupMaster");

            // OperatorMaster is dropped with all its columns, including the char(33)
            // OperatorPassword column. Down recreates that column empty along with the rest.
            migrationBuilder.DropTable(
                name: "OperatorMaster");

            // PersonalCredentialMaster pairs cardholder and credential IDs. Dropping it removes
            // every such pairing and its composite key.
            migrationBuilder.DropTable(
                name: "PersonalCredentialMaster");

            // SchedulerMaster's IDs are referenced by value from TimeSetMaster.SchedulerId. With
            // no foreign key between them, this drop succeeds even while TimeSetMaster still
            // exists.
            migrationBuilder.DropTable(
                name: "SchedulerMaster");

            // TimeSetMaster is dropped last, but that order is not required. The char(12)
            // TimeSetId columns in AccessGroupMaster and DoorMaster match its key type without a
            // constraint.
            migrationBuilder.DropTable(
                name: "TimeSetMaster");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Restoring the annotation before any CreateTable call returns the database setting to
            // Japanese_CI_AS. Every string column below also names Japanese_CI_AS explicitly, so
            // column comparisons do not depend on this setting. The CI_AS suffix makes comparisons
            // case-insensitive and accent-sensitive: 'ag01' equals 'AG01', but accented and
            // unaccented forms differ.
            migrationBuilder.AlterDatabase()
                .Annotation("Relational:Collation", "Japanese_CI_AS");

            // Every column here is non-nullable and none has a default, so each insert must supply
            // all twelve values. The ID columns are fixed-length non-Unicode char(12): an 'AG1'
            // value is stored as 'AG1' followed by nine spaces, and SQL Server ignores those
            // trailing spaces when comparing for equality. AccessGroupName is nvarchar(16) and
            // holds at most 16 characters.
            migrationBuilder.CreateTable(
                name: "AccessGroupMaster",
                columns: table => new
                {
                    AccessGroupId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfAccessGroupId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    StaffCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    AccessGroupName = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: false, collation: "Japanese_CI_AS"),
                    AccessGroupInformation = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false, collation: "Japanese_CI_AS"),
                    TimeSetId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    AccessGroupDownloadFlag = table.Column<byte>(type: "tinyint", nullable: false),
                    HashOfTimeSet = table.Column<int>(type: "int", nullable: false),
                    HashOfStaff = table.Column<int>(type: "int", nullable: false),
                    NumberOfDoor = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is on AccessGroupId alone. Under the case-insensitive collation,
                    // 'ag0001' and 'AG0001' count as the same key, so inserting the second one
                    // fails as a duplicate. The constraint name does not follow the table name, so
                    // anything that refers to the key by name must use PK_MasterAccessGroup
                    // exactly.
                    table.PrimaryKey("PK_MasterAccessGroup", x => x.AccessGroupId);
                });

            // All columns are non-nullable. C# byte maps to tinyint (0 to 255), bool to bit, and
            // int to int. DeviceCodeUnused and the rest of the byte columns must therefore be
            // given a value on every insert even if nothing reads them. The table's column order
            // follows the order of the anonymous type's members here, not the key.
            migrationBuilder.CreateTable(
                name: "ACUMaster",
                columns: table => new
                {
                    ADetailA1 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailA2 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailA3 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB1 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB2 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB3 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB4 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB5 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB6 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB7 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailB8 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC1 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC2 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC3 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC4 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC5 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC6 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC7 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailC8 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD1 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD2 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD3 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD4 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD5 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD6 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD7 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailD8 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailG1 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailG2 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailG3 = table.Column<byte>(type: "tinyint", nullable: false),
                    ADetailI1 = table.Column<bool>(type: "bit", nullable: false),
                    ADetailI2 = table.Column<bool>(type: "bit", nullable: false),
                    ADetailI3 = table.Column<bool>(type: "bit", nullable: false),
                    ADetailJ1 = table.Column<int>(type: "int", nullable: false),
                    ADetailJ2 = table.Column<bool>(type: "bit", nullable: false),
                    AId = table.Column<int>(type: "int", nullable: false),
                    DeviceCode1 = table.Column<byte>(type: "tinyint", nullable: false),
                    DeviceCode2 = table.Column<byte>(type: "tinyint", nullable: false),
                    DeviceCodeUnused = table.Column<byte>(type: "tinyint", nullable: false),
                    GId = table.Column<int>(type: "int", nullable: false),
                    MultiExtA = table.Column<byte>(type: "tinyint", nullable: false),
                    MultiExtD = table.Column<byte>(type: "tinyint", nullable: false),
                    MultiExtH = table.Column<byte>(type: "tinyint", nullable: false),
                    MultiExtJ = table.Column<byte>(type: "tinyint", nullable: false),
                    NetworkInformationA = table.Column<int>(type: "int", nullable: false),
                    NetworkInformationB = table.Column<int>(type: "int", nullable: false),
                    NetworkInformationC = table.Column<int>(type: "int", nullable: false),
                    SendFrameInterval = table.Column<int>(type: "int", nullable: false),
                    SupportedFeaturesA1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesA2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesA3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesA4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesB1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesB2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesB3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesB4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesC1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesC2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesC3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesC4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesD1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesD2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesD3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesD4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesE1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesE2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesE3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesE4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesF1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesF2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesF3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesF4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesG1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesG2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesG3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesG4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesH1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesH2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesH3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesH4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesI1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesI2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesI3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesI4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesJ1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesJ2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesJ3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesJ4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesK1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesK2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesK3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesK4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesL1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesL2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesL3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesL4 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesM1 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesM2 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesM3 = table.Column<bool>(type: "bit", nullable: false),
                    SupportedFeaturesM4 = table.Column<bool>(type: "bit", nullable: false),
                    UnitCode = table.Column<byte>(type: "tinyint", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false)
                },
                constraints: table =>
                {
                    // UnitCode is a tinyint, so the key allows at most 256 distinct rows, from 0
                    // to 255. A value such as 256 cannot be stored, and a C# byte cannot hold it
                    // either. The key is declared at the end of the column list but still
                    // identifies each row by itself.
                    table.PrimaryKey("PK_MasterAcu", x => x.UnitCode);
                });

            // CardholderGroup is nchar(16), which is fixed-length Unicode. A five-character group
            // name is padded with eleven spaces and comes back padded when read, unlike the
            // nvarchar name columns in AccessGroupMaster and DoorMaster.
            // CardholderGroupInformation is variable-length, up to 80 characters.
            migrationBuilder.CreateTable(
                name: "CardholderGroupMaster",
                columns: table => new
                {
                    CardholderGroupId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfCardholderGroupId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    StaffCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    CardholderGroup = table.Column<string>(type: "nchar(16)", fixedLength: true, maxLength: 16, nullable: false, collation: "Japanese_CI_AS"),
                    CardholderGroupInformation = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false, collation: "Japanese_CI_AS")
                },
                constraints: table =>
                {
                    // The key is on CardholderGroupId. Like the other char(12) keys, it compares
                    // case-insensitively and ignores trailing spaces, so 'G1' and 'g1' collide.
                    table.PrimaryKey("PK_MasterCardholderGroup", x => x.CardholderGroupId);
                });

            // AdditionalPersonalInformation is nchar(80). Even an empty value is stored as 80
            // spaces, because fixed-length columns always pad to their full width.
            // CardholderGroupId has the same char(12) type as CardholderGroupMaster's key, but
            // with no foreign key a cardholder can name a group that does not exist. Both IsActive
            // and DeletionFlag are required bit columns.
            migrationBuilder.CreateTable(
                name: "CardholderMaster",
                columns: table => new
                {
                    CardholderId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfCardholderId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    AdditionalPersonalInformation = table.Column<string>(type: "nchar(80)", fixedLength: true, maxLength: 80, nullable: false, collation: "Japanese_CI_AS"),
                    CardholderGroupId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    PersonalName = table.Column<string>(type: "nchar(16)", fixedLength: true, maxLength: 16, nullable: false, collation: "Japanese_CI_AS"),
                    DeletionFlag = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The constraint is named PK_MasterPersonal rather than after
                    // CardholderMaster, and any script that drops or alters the key by name must
                    // use that name. The key is CardholderId only, so one cardholder row exists
                    // per ID.
                    table.PrimaryKey("PK_MasterPersonal", x => x.CardholderId);
                });

            // CredentialMaster holds only the ID, its hash, timestamps, two flags and a tinyint
            // UnitCode. UnitCode shares ACUMaster's key type and range (0 to 255), but no
            // constraint checks that a matching ACUMaster row exists. The datetime type cannot
            // hold a default DateTime value because that value falls below the column type's
            // range, so UpdateDateTime must be set before insert.
            migrationBuilder.CreateTable(
                name: "CredentialMaster",
                columns: table => new
                {
                    CredentialId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfCredentialId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    DeletionFlag = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    UnitCode = table.Column<byte>(type: "tinyint", nullable: false)
                },
                constraints: table =>
                {
                    // The key is on CredentialId, which means a credential ID appears at most once
                    // in this table. PersonalCredentialMaster can still pair the same credential
                    // with several cardholders.
                    table.PrimaryKey("PK_MasterCredential", x => x.CredentialId);
                });

            // Every column here is non-nullable and has no default. The time-like settings are
            // split between int (the *TimeOver columns) and tinyint (RingingModeBuzzerOutputTime,
            // AutoUnlockTime, ExtensionTimeDay, ExtensionTimeNight). A tinyint value is capped at
            // 255, so, for example, 300 fits in AccessDeniedTimeOver but not in AutoUnlockTime.
            // CounterId is char(24), twice the width of the other IDs.
            migrationBuilder.CreateTable(
                name: "DoorMaster",
                columns: table => new
                {
                    DoorId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfDoorId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    DoorDownloadFlag = table.Column<byte>(type: "tinyint", nullable: false),
                    TimeSetId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    DoorName = table.Column<string>(type: "nvarchar(16)", maxLength: 16, nullable: false, collation: "Japanese_CI_AS"),
                    DoorInformation = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfTimeSet = table.Column<int>(type: "int", nullable: false),
                    StaffCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfStaff = table.Column<int>(type: "int", nullable: false),
                    InternalDetailsA = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsB = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsC = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsD = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsE = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsF = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsG = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsH = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsI = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsJ = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsK = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsL = table.Column<bool>(type: "bit", nullable: false),
                    RingingTimeOver = table.Column<int>(type: "int", nullable: false),
                    AccessDeniedTimeOver = table.Column<int>(type: "int", nullable: false),
                    InvalidPinTimeOver = table.Column<int>(type: "int", nullable: false),
                    InvalidPinCountOver = table.Column<int>(type: "int", nullable: false),
                    DoorOpenTimeOver = table.Column<int>(type: "int", nullable: false),
                    InternalDetailsGT = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsGU = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsGV = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsGW = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsGX = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsGY = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsGZ = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHA = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHB = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHC = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHD = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHE = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHF = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHG = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHI = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHJ = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHK = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHL = table.Column<bool>(type: "bit", nullable: false),
                    RingingModeBuzzerOutputTime = table.Column<byte>(type: "tinyint", nullable: false),
                    AutoUnlockTime = table.Column<byte>(type: "tinyint", nullable: false),
                    ExtensionTimeDay = table.Column<byte>(type: "tinyint", nullable: false),
                    ExtensionTimeNight = table.Column<byte>(type: "tinyint", nullable: false),
                    InternalDetailsHQ = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHR = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHS = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHT = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHU = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHV = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHW = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHX = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHY = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsHZ = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIA = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIB = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIC = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsID = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIE = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIF = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIG = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIH = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsII = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIJ = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIK = table.Column<bool>(type: "bit", nullable: false),
                    InternalDetailsIL = table.Column<bool>(type: "bit", nullable: false),
                    CounterId = table.Column<string>(type: "char(24)", unicode: false, fixedLength: true, maxLength: 24, nullable: false, collation: "Japanese_CI_AS"),
                    EnableDI = table.Column<bool>(type: "bit", nullable: false),
                    EnableDO = table.Column<bool>(type: "bit", nullable: false),
                    EnableCC = table.Column<bool>(type: "bit", nullable: false),
                    EnableAlarm = table.Column<bool>(type: "bit", nullable: false),
                    AcquisitionDoorStatus = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is on DoorId alone. TimeSetId and StaffCode are plain char(12)
                    // columns with no constraint, so a door may reference time sets or staff codes
                    // that are not present.
                    table.PrimaryKey("PK_MasterDoor", x => x.DoorId);
                });

            // There is no constraints argument, so this table gets no primary key and identical
            // rows can be stored more than once. An EF Core entity mapped to it needs either a key
            // configured in the model or to be declared keyless. Most columns are nullable. Only
            // LogDateTime, UpdateDateTime, EventCode, DoorEventCode and IssueType are required.
            // EventLongMessage (nvarchar(80)), EventMassage (nvarchar(40)) and EventShortMessage
            // (nvarchar(20)) have different size limits.
            migrationBuilder.CreateTable(
                name: "EventLogMaster",
                columns: table => new
                {
                    LogDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    AccessGroupCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    AlarmName = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true, collation: "Japanese_CI_AS"),
                    AlarmTypeCode = table.Column<string>(type: "char(1)", unicode: false, fixedLength: true, maxLength: 1, nullable: true, collation: "Japanese_CI_AS"),
                    CardholderName = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true, collation: "Japanese_CI_AS"),
                    EventCode = table.Column<byte>(type: "tinyint", nullable: false),
                    EventLongMessage = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: true, collation: "Japanese_CI_AS"),
                    CredentialCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    PersonalCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    DoorName = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true, collation: "Japanese_CI_AS"),
                    DoorCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    DoorEventCode = table.Column<byte>(type: "tinyint", nullable: false),
                    EventMassage = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: true, collation: "Japanese_CI_AS"),
                    IssueType = table.Column<byte>(type: "tinyint", nullable: false),
                    AlarmCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    AcuCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    ActiveForOperator = table.Column<bool>(type: "bit", nullable: true),
                    AlarmStatus = table.Column<byte>(type: "tinyint", nullable: true),
                    EventShortMessage = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true, collation: "Japanese_CI_AS"),
                    OperatorCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    OperatorGroupCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: true, collation: "Japanese_CI_AS"),
                    OperatorGroupName = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true, collation: "Japanese_CI_AS"),
                    OperatorManagementMode = table.Column<byte>(type: "tinyint", nullable: true),
                    OperatorName = table.Column<string>(type: "char(16)", unicode: false, fixedLength: true, maxLength: 16, nullable: true, collation: "Japanese_CI_AS"),
                    OperatorPriority = table.Column<byte>(type: "tinyint", nullable: true),
                    ProcessingSystemCreateTime = table.Column<string>(type: "char(6)", unicode: false, fixedLength: true, maxLength: 6, nullable: true, collation: "Japanese_CI_AS")
                });

            // OperatorGroupName is nchar(16), so short names are stored padded with spaces. Every
            // column is required.
            migrationBuilder.CreateTable(
                name: "OperatorGroupMaster",
                columns: table => new
                {
                    OperatorGroupId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfOperatorGroupId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    StaffCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    OperatorGroupName = table.Column<string>(type: "nchar(16)", fixedLength: true, maxLength: 16, nullable: false, collation: "Japanese_CI_AS")
                },
                constraints: table =>
                {
                    // The key is on OperatorGroupId. OperatorMaster stores a char(12)
                    // OperatorGroupId and a separate int OperatorGroupId2, and only the char
                    // column has this key's type.
                    table.PrimaryKey("PK_MasterOperatorGroup", x => x.OperatorGroupId);
                });

            // Several ID columns here have different types from the keys of the tables they share
            // names with. AccessGroupId, DoorId and TimeSetId are int, while AccessGroupMaster,
            // DoorMaster and TimeSetMaster use char(12) keys. A value such as 'AG0001' therefore
            // cannot be copied into this AccessGroupId without conversion. TimeSetId2 is the
            // char(12) counterpart. All 28 columns are required.
            migrationBuilder.CreateTable(
                name: "OperatorMaster",
                columns: table => new
                {
                    OperatorId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfOperatorId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    StaffCode = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    OperatorName = table.Column<string>(type: "nchar(16)", fixedLength: true, maxLength: 16, nullable: false, collation: "Japanese_CI_AS"),
                    OperatorGroupId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    Priority = table.Column<byte>(type: "tinyint", nullable: false),
                    OperatorPassword = table.Column<string>(type: "char(33)", unicode: false, fixedLength: true, maxLength: 33, nullable: false, collation: "Japanese_CI_AS"),
                    OperationManagement = table.Column<byte>(type: "tinyint", nullable: false),
                    AccessGroupId = table.Column<int>(type: "int", nullable: false),
                    EnrollmentId = table.Column<int>(type: "int", nullable: false),
                    ACUId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    UnitId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    OperationMenuId = table.Column<int>(type: "int", nullable: false),
                    ADUserAuthenticationId = table.Column<string>(type: "char(59)", unicode: false, fixedLength: true, maxLength: 59, nullable: false, collation: "Japanese_CI_AS"),
                    AuthorizationId = table.Column<int>(type: "int", nullable: false),
                    BadgeDesignId = table.Column<int>(type: "int", nullable: false),
                    DoorId = table.Column<int>(type: "int", nullable: false),
                    EventId = table.Column<int>(type: "int", nullable: false),
                    OperatorId2 = table.Column<int>(type: "int", nullable: false),
                    OperatorGroupId2 = table.Column<int>(type: "int", nullable: false),
                    Settings = table.Column<int>(type: "int", nullable: false),
                    SystemSettings = table.Column<int>(type: "int", nullable: false),
                    ApplicationSettingsId = table.Column<string>(type: "char(25)", unicode: false, fixedLength: true, maxLength: 25, nullable: false, collation: "Japanese_CI_AS"),
                    TimeSetId = table.Column<int>(type: "int", nullable: false),
                    TimeSetId2 = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS")
                },
                constraints: table =>
                {
                    // The key is on OperatorId. OperatorId2 is a separate int column and is not
                    // part of the key.
                    table.PrimaryKey("PK_MasterOperator", x => x.OperatorId);
                });

            // AccessGroupId is char(12) here, matching AccessGroupMaster's key type, unlike
            // OperatorMaster's int column of the same name. CredentialEndDate is stored as an int
            // rather than a date type, so the database does no date checking or date arithmetic on
            // it.
            migrationBuilder.CreateTable(
                name: "PersonalCredentialMaster",
                columns: table => new
                {
                    CardholderId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    CredentialId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    AccessGroupId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    CredentialEndDate = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The key is composite, with CardholderId first, so each cardholder-credential
                    // pair can appear only once. For example, ('C1','K1') and ('C1','K2') can both
                    // be stored, but a second ('C1','K1') is rejected. Because CardholderId leads,
                    // the key's index is ordered by cardholder first.
                    table.PrimaryKey("PK_MasterPersonalCredential", x => new { x.CardholderId, x.CredentialId });
                });

            // SchedulerInformation is the only Information column in these tables that allows
            // null, so code that reads it must expect a null. Each day, holiday and special-day
            // column is a required tinyint (0 to 255), and Calendar is a required int.
            migrationBuilder.CreateTable(
                name: "SchedulerMaster",
                columns: table => new
                {
                    SchedulerId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfSchedulerId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    SchedulerInformation = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: true, collation: "Japanese_CI_AS"),
                    Tue = table.Column<byte>(type: "tinyint", nullable: false),
                    Wed = table.Column<byte>(type: "tinyint", nullable: false),
                    HolidayT = table.Column<byte>(type: "tinyint", nullable: false),
                    HolidayA = table.Column<byte>(type: "tinyint", nullable: false),
                    LastDay = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay1 = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay2 = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay3 = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay4 = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay5 = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay6 = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay7 = table.Column<byte>(type: "tinyint", nullable: false),
                    SpecialDay8 = table.Column<byte>(type: "tinyint", nullable: false),
                    Sun = table.Column<byte>(type: "tinyint", nullable: false),
                    Mon = table.Column<byte>(type: "tinyint", nullable: false),
                    Thu = table.Column<byte>(type: "tinyint", nullable: false),
                    Fri = table.Column<byte>(type: "tinyint", nullable: false),
                    Sat = table.Column<byte>(type: "tinyint", nullable: false),
                    HolidayK = table.Column<byte>(type: "tinyint", nullable: false),
                    HolidayR = table.Column<byte>(type: "tinyint", nullable: false),
                    HolidayJ = table.Column<byte>(type: "tinyint", nullable: false),
                    Calendar = table.Column<int>(type: "int", unicode: false, nullable: false)
                },
                constraints: table =>
                {
                    // The key is on SchedulerId. TimeSetMaster.SchedulerId uses the same char(12)
                    // type but is not constrained to existing rows.
                    table.PrimaryKey("PK_MasterScheduler", x => x.SchedulerId);
                });

            // Every column is required, including TimeSetInformation. This differs from
            // SchedulerMaster, whose information column is nullable, so an insert without
            // TimeSetInformation fails here.
            migrationBuilder.CreateTable(
                name: "TimeSetMaster",
                columns: table => new
                {
                    TimeSetId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    HashOfTimeSetId = table.Column<int>(type: "int", nullable: false),
                    UpdateDateTime = table.Column<DateTime>(type: "datetime", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    SchedulerId = table.Column<string>(type: "char(12)", unicode: false, fixedLength: true, maxLength: 12, nullable: false, collation: "Japanese_CI_AS"),
                    TimeSetInformation = table.Column<string>(type: "nvarchar(80)", maxLength: 80, nullable: false, collation: "Japanese_CI_AS")
                },
                constraints: table =>
                {
                    // This is the last table created. Since none of these tables has a foreign key
                    // to another, the CreateTable calls could run in any order without failing on
                    // a missing referenced table.
                    table.PrimaryKey("PK_MasterTimeSet", x => x.TimeSetId);
                });
        }
    }
}
