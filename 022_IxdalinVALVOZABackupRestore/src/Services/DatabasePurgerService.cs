/*
 * Removes all rows from a fixed set of tables in the valvoza schema. It builds raw DELETE
 * statements and runs them through the injected EF Core context. Table names come from a static
 * array and go into the SQL text as they stand, so each must be a valid identifier in that schema.
 */
using System.Text;

using Ixdalin.VALVOZA.Infrastructure;

using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

/// <summary>
/// Empties the listed tables in the valvoza schema so a backup can be restored into an empty database.
/// </summary>
internal sealed class DatabasePurgerService : IDatabasePurgerService
{
    private readonly VALVOZAContext _context;

    public DatabasePurgerService(VALVOZAContext context)
    {
        // A null context is rejected here, so the failure shows at construction rather than during
        // a purge.
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public async Task PurgeDatabaseAsync(CancellationToken cancellationToken)
    {
        var builder = new StringBuilder();

        foreach (var tableName in GetAllTableNamesToBeDeleted())
        {
            builder.AppendLine($"DELETE FROM {"valvoza"}.{tableName};");

            // The cancellation token is passed to each database call.
            await _context.Database.ExecuteSqlRawAsync(builder.ToString(), cancellationToken);
        }
    }


    /// <summary>
    /// DELETE statements are built in array order, so moving an entry changes when its table is
    /// emptied.
    /// </summary>
    private static string[] GetAllTableNamesToBeDeleted() =>
        new[]
        {
            "configurations",
            "deviceAssignments",
            "deviceNetworkAddresses",
            "deviceProductIds",
            "devices",
            "deviceGroups",
            "personNames",
            "personSmartKeys",
            "personAccesses",
            "personPasscodes",
            "personLanguages",
            "persons2sync",
            "persons",
            "smartKeyProfiles",
            "accessProfiles",
        };
}
