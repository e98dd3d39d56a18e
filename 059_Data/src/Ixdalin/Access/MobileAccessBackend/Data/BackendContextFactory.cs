/*
 * Builds a BackendContext for Entity Framework Core design-time tooling, choosing the database
 * provider from a "Provider" command-line argument. Each provider gets its own connection string
 * and its own migrations assembly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;

namespace Ixdalin.Access.MobileAccessBackend.Data;

/// <inheritdoc />
public class BackendContextFactory : IDesignTimeDbContextFactory<BackendContext>
{
    /// <inheritdoc />
    public BackendContext CreateDbContext(string[] args)
    {
        // Only the command-line arguments are read, so passing "--Provider Sqlite" selects SQLite.
        var config = new ConfigurationBuilder()
            .AddCommandLine(args)
            .Build();

        var builder = new DbContextOptionsBuilder<BackendContext>();

        // Without the argument this falls back to SqlServer; the match is case-sensitive, so
        // "sqlite" throws.
        switch (config.GetValue("Provider", "SqlServer"))
        {
            case "SqlServer":
                builder.UseSqlServer(
                    "Server=(localdb)\\mssqllocaldb;Database=dbMobileAccessBackend;Trusted_Connection=True;ConnectRetryCount=0",
                    options =>
                    {
                        // Keeping migrations in a separate assembly per provider gives each
                        // database its own migration history.
                        options.MigrationsAssembly("Ixdalin.Access.MobileAccessBackend.MigrationsSqlServer");
                    });
                break;

            case "Sqlite":
                builder.UseSqlite(
                    "Data Source=data.sqlite",
                    options =>
                    {
                        options.MigrationsAssembly("Ixdalin.Access.MobileAccessBackend.MigrationsSqlite");
                    });
                break;

            default:
                // Any other provider value is rejected instead of silently defaulting.
                throw new NotSupportedException();
        }

        return new BackendContext(builder.Options);
    }
}
