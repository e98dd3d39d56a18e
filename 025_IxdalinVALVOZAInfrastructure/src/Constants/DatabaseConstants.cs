/*
 * Holds the schema name and the table names that the entity configurations pass to ToTable,
 * grouped by aggregate. All tables share the one default schema, so changing DefaultSchema moves
 * every mapped table.
 */
namespace Ixdalin.VALVOZA.Infrastructure.Constants;
/// <summary>
/// A static class that contains values used for configuring the entity mapping for the application's database.
/// </summary>
public static class DatabaseConstants
{
    /// <summary>
    /// Default schema
    /// </summary>
    public const string DefaultSchema = "valvoza";

    // aggregate AccessProfile
    public const string AccessProfileTableName = "accessProfiles";

    // aggregate Configuration
    public const string ConfigurationTableName = "configurations";

    // aggregate DeviceAggregate
    public const string DeviceAssignmentTableName = "deviceAssignments";
    /// <summary>
    /// Changing any of these strings renames the table that the mapping targets, so an existing
    /// database needs a matching migration.
    /// </summary>
    public const string DeviceAssignmentTypeTableName = "deviceAssignmentTypes";
    public const string DeviceTableName = "devices";
    public const string DeviceNetworkAddressesTableName = "deviceNetworkAddresses";
    public const string DeviceProductIdsTableName = "deviceProductIds";
    public const string DeviceGroupTableName = "deviceGroups";
    public const string DeviceHistoryTableName = "deviceHistory";
    /// <summary>
    /// The table name ends in Configurations while the constant name does not; match existing
    /// tables by the string as it stands.
    /// </summary>
    public const string DeviceSynchronizationStatusTableName = "deviceSynchronizationStatusConfigurations";

    // aggregate PersonAggregate
    public const string PersonAccessTypeTableName = "personAccessTypes";
    public const string PersonTableName = "persons";
    public const string PersonNamesTableName = "personNames";
    public const string PersonSmartKeysTableName = "personSmartKeys";
    public const string PersonAccessesTableName = "personAccesses";
    public const string PersonPasscodesTableName = "personPasscodes";
    /// <summary>
    /// PersonLanguageConfiguration uses this with DefaultSchema; PersonSmartKeyTypeConfiguration
    /// uses the constant two lines below.
    /// </summary>
    public const string PersonLanguageTableName = "personLanguages";
    public const string PersonSmartKeyTypeTableName = "personSmartKeyTypes";

    // aggregate PersonToSyncAggregate
    public const string PersonToSyncTableName = "persons2sync";

    // aggregate SmartKeyProfileAggregate
    public const string SmartKeyProfileTableName = "smartKeyProfiles";

    // aggregate BackupRestoreHistory
    public const string BackupRestoreHistoryTableName = "backupRestoreHistory";
}
