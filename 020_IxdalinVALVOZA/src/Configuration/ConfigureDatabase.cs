/*
 * Registers the Entity Framework Core context and prepares its database at startup. AddDatabase
 * picks the provider each time a context's options are built, reading DatabaseOptions (bound in
 * ConfigureOptions): SQLite when Provider is "Sqlite", SQL Server otherwise. MigrateDatabase runs
 * on the built app, resolves one context in a temporary scope and either creates the SQLite schema
 * straight from the model or applies SQL Server migrations.
 */
using Ixdalin.VALVOZA.Models;
using Ixdalin.VALVOZA.Infrastructure;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureDatabase
    {
        public static WebApplicationBuilder AddDatabase(this WebApplicationBuilder builder)
        {
            builder.Services.AddDbContext<VALVOZAContext>((ctx, options) =>
            {
                // Both the context and its options are scoped, so this callback runs inside a
                // request or service scope and may resolve the scoped IOptionsSnapshot; a changed
                // setting is picked up by the next scope.
                var databaseOptions = ctx.GetRequiredService<IOptionsSnapshot<DatabaseOptions>>();
                // With Provider=Sqlite the schema comes from the model, see MigrateDatabase.
                if (databaseOptions.Value.Provider == "Sqlite")
                {
                    // Reached only for the exact, case-sensitive value "Sqlite"; "sqlite" or a
                    // null Provider falls through to SQL Server.
                    options.UseSqlite(databaseOptions.Value.ConnectionString);
                    // Returning here keeps the SQL Server-only settings below off the SQLite
                    // configuration.
                    return;
                }

                options.UseSqlServer(databaseOptions.Value.ConnectionString, sqlOptions =>
                {
                    // Migrations are looked up in the assembly that holds VALVOZAContext itself.
                    var migrationAssemblyName = typeof(VALVOZAContext).Assembly.GetName().Name;
                    sqlOptions.MigrationsAssembly(migrationAssemblyName);
                    // 300 seconds, so one command may run up to five minutes; the retry setting
                    // that follows allows 10 retries, waiting at most 30 seconds between them, for
                    // the provider's default transient errors only.
                    sqlOptions.CommandTimeout(300);

                    // Enable execution resiliency.
                    // See https://docs.microsoft.com/en-us/ef/core/miscellaneous/connection-resiliency
                    sqlOptions.EnableRetryOnFailure(maxRetryCount: 10, maxRetryDelay: TimeSpan.FromSeconds(30), errorNumbersToAdd: null);

                });

            }, ServiceLifetime.Scoped, ServiceLifetime.Scoped);

            return builder;
        }

        public static WebApplication MigrateDatabase(this WebApplication app)
        {
            using (var scope = app.Services.CreateScope())
            {
                var services = scope.ServiceProvider;
                var context = services.GetRequiredService<VALVOZAContext>();
                // Tests the provider actually configured, so it follows the same Provider choice
                // made in AddDatabase.
                if (context.Database.IsSqlite())
                {
                    // Builds the schema from the model without migrations; on an existing database
                    // it does nothing, so later model changes are not applied.
                    context.Database.EnsureCreated();
                }
                else
                {
                    // Applies pending migrations from the assembly named in AddDatabase.
                    context?.Database.Migrate();
                }
            }

            return app;
        }
    }
}
