/*
 * Entity Framework unit of work for the application's aggregates. SaveEntitiesAsync stamps
 * modification data, collects domain events, saves, and then publishes the events in the
 * background. It reports an active restore mode and any failure as a failed response instead of
 * throwing. The restore and query helpers run their work inside one transaction under the
 * provider's execution strategy. On SQLite, model building replaces server defaults, row versions
 * and DateTimeOffset columns with values set in code, and a command interceptor strips the schema
 * name from raw non-query SQL.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.Exceptions;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;
using Ixdalin.VALVOZA.Infrastructure.Exceptions;
using Ixdalin.VALVOZA.Infrastructure.Extensions;
using Ixdalin.VALVOZA.Infrastructure.Services;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Infrastructure;

public sealed class VALVOZAContext: DbContext, IUnitOfWork
{
    public DbSet<Person> Persons { get; set; } = null!;

    public DbSet<Device> Devices { get; set; } = null!;

    public DbSet<DeviceGroup> DeviceGroups { get; set; } = null!;

    public DbSet<DeviceAssignment> DeviceAssignments { get; set; } = null!;

    public DbSet<DeviceHistory> DeviceHistories { get; set; } = null!;

    public DbSet<AccessProfile> AccessProfiles { get; set; } = null!;

    public DbSet<SmartKeyProfile> SmartKeyProfiles { get; set; } = null!;

    public DbSet<PersonToSync> Persons2Sync { get; set; } = null!;

    public DbSet<Configuration> Configurations { get; set; } = null!;

    public DbSet<BackupRestoreHistory> BackupRestoreHistories { get; set; } = null!;

    private readonly ILogger<VALVOZAContext> _logger;
    private readonly IMediator _mediator;
    private readonly IEncryptionProvider _encryptionProvider;
    private readonly IDateTimeProvider _dateTimeProvider;
    /// <summary>
    /// Holds the shared restore state; its running flag and cancellation token decide whether a
    /// save is allowed.
    /// </summary>
    private readonly IRestoreMode _restoreMode;

    public VALVOZAContext(DbContextOptions<VALVOZAContext> options,
                      ILogger<VALVOZAContext> logger,
                      IMediator mediator,
                      IEncryptionProvider encryptionProvider,
                      IDateTimeProvider dateTimeProvider,
                      IRestoreMode restoreMode) : base(options)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
        _encryptionProvider = encryptionProvider ?? throw new ArgumentNullException(nameof(encryptionProvider));
        _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        _restoreMode = restoreMode ?? throw new ArgumentNullException(nameof(restoreMode));
    }

    /// <summary>
    /// Does not throw. It returns 409 for restore mode or a concurrency conflict, 500 for any other
    /// failure, and Success otherwise.
    /// </summary>
    public async Task<DomainResponse> SaveEntitiesAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // This check runs before anything is stamped or saved, so a refused call leaves the
            // tracked entities untouched.
            if (DisableDataChanges(cancellationToken))
            {
                return DomainResponse.Failed(409,
                                             new RestoreModeException("Restore mode is active, the data cannot be changed."));
            }

            // Timestamps and, on SQLite, row versions must be set before SaveChangesAsync so that
            // they are written in the same save.
            UpdateDateModified();
            // The events are gathered before the save, but if the save throws they are never
            // published.
            var domainEvents = CollectDomainEvents(this);

            await SaveChangesAsync(cancellationToken);

            // Events are published only after a successful save. The task is not awaited, so it
            // has to handle its own errors.
            if (domainEvents.Count > 0)
            {
                // This should happen fire and forget style 
                // so that domain events handlers run in the background.
                // This will ensure that the SaveChanges operation is not blocked by the event handlers.
                _ = PublishDomainEventsAsync(domainEvents);
            }
        }
        catch (DbUpdateConcurrencyException e)
        {
            // An update whose concurrency token no longer matches the stored row is reported as a
            // 409 conflict, not as a server error.
            return DomainResponse.Failed(409, e);
        }
        catch (Exception e)
        {
            return DomainResponse.Failed(500, e);
        }

        return DomainResponse.Success;
    }

    /// <summary>
    /// SQLite has no snapshot isolation; its transactions are serializable.
    /// </summary>
    private IsolationLevel TransactionIsolationLevel => Database.IsSqlite() ? IsolationLevel.Serializable : IsolationLevel.Snapshot;

    /// <summary>
    /// Runs the restore work and its save in one transaction. If the execution strategy retries, it
    /// reruns the whole lambda, including func.
    /// </summary>
    public Task ExecuteRestoreAsync(Func<Task> func, CancellationToken cancellationToken = default)
    {
        return Database.CreateExecutionStrategy().ExecuteAsync(async () =>
        {
            using var transaction = await Database.BeginTransactionAsync(TransactionIsolationLevel, cancellationToken);
            try
            {
                await func();
                // The same token is passed on, so during restore mode the save is allowed only
                // when the caller supplied the restore's own token. Any other token gets a 409,
                // which leads to the exception below and a rollback.
                var response = await SaveEntitiesAsync(cancellationToken);
                if (!DomainResponse.Success.Equals(response))
                {
                    throw new InvalidOperationException("The restored data could not be saved.");
                }

                await transaction.CommitAsync(cancellationToken);
            }
            catch (Exception)
            {
                await transaction.RollbackAsync(cancellationToken);
                // The original exception is rethrown after the rollback, so both the execution
                // strategy and the caller see the failure.
                throw;
            }
        });
    }
    /// <summary>
    /// Runs a group of reads inside one transaction at the provider's isolation level, so they see
    /// one consistent state, then commits and returns the result.
    /// </summary>
    public Task<T> ExecuteQueriesInTransactionAsync<T>(Func<Task<T>> func, CancellationToken cancellationToken = default)
    {
        return Database.CreateExecutionStrategy().ExecuteAsync(async () =>
        {
            using var transaction = await Database.BeginTransactionAsync(TransactionIsolationLevel, cancellationToken);
            try
            {
                var result = await func();
                await transaction.CommitAsync(cancellationToken);

                return result;
            }
            catch (Exception)
            {
                await transaction.RollbackAsync(cancellationToken);
                throw;
            }
        });
    }


    /// <summary>
    /// Uses CancellationToken.None because the caller's token may be cancelled once the save has
    /// returned. Errors are only logged, because nothing awaits this task.
    /// </summary>
    private async Task PublishDomainEventsAsync(IReadOnlyCollection<IDomainEvent> domainEvents)
    {
        // fire and forget the event publishing, don't block the save operation
        try
        {
            await _mediator.PublishAsync(domainEvents, CancellationToken.None);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to publish domain events");
        }
    }

    /// <summary>
    /// SQLite has no schemas: EF leaves "valvoza." out of the SQL it makes, and the interceptor does the
    /// same for the raw SQL that names the schema (the restore's purge).
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        => optionsBuilder.AddInterceptors(new SqliteSchemaInterceptor());

    /// <summary>
    /// Registered for every provider, but it only rewrites commands whose connection is a SQLite
    /// connection, and only non-query commands pass through it.
    /// </summary>
    private sealed class SqliteSchemaInterceptor : DbCommandInterceptor
    {
        public override InterceptionResult<int> NonQueryExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<int> result)
        {
            LeaveOutSchema(command);
            return result;
        }

        public override ValueTask<InterceptionResult<int>> NonQueryExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<int> result, CancellationToken cancellationToken = default)
        {
            LeaveOutSchema(command);
            return ValueTask.FromResult(result);
        }

        private static void LeaveOutSchema(DbCommand command)
        {
            if (command.Connection is Microsoft.Data.Sqlite.SqliteConnection)
            {
                // The match is ordinal and case-sensitive. For example, "DELETE FROM
                // valvoza.Persons" becomes "DELETE FROM Persons", while "from valvoza." or other
                // clauses that name the schema are left unchanged.
                command.CommandText = command.CommandText.Replace("FROM valvoza.", "FROM ", StringComparison.Ordinal);
            }
        }
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.UseColumnEncryption(_encryptionProvider);

        modelBuilder.ApplyConfiguration(new DeviceAssignmentConfiguration());
        modelBuilder.ApplyConfiguration(new DeviceAssignmentTypeConfiguration());
        modelBuilder.ApplyConfiguration(new DeviceConfiguration());
        modelBuilder.ApplyConfiguration(new DeviceGroupConfiguration());
        modelBuilder.ApplyConfiguration(new DeviceSynchronizationStatusConfiguration());
        modelBuilder.ApplyConfiguration(new DeviceHistoryConfiguration());
        modelBuilder.ApplyConfiguration(new PersonAccessTypeConfiguration());
        modelBuilder.ApplyConfiguration(new PersonConfiguration());
        modelBuilder.ApplyConfiguration(new PersonLanguageConfiguration());
        modelBuilder.ApplyConfiguration(new PersonSmartKeyTypeConfiguration());
        modelBuilder.ApplyConfiguration(new PersonToSyncConfiguration());
        modelBuilder.ApplyConfiguration(new AccessProfileConfiguration());
        modelBuilder.ApplyConfiguration(new SmartKeyProfileConfiguration());
        modelBuilder.ApplyConfiguration(new ConfigurationConfiguration());
        modelBuilder.ApplyConfiguration(new BackupRestoreHistoryConfiguration());

        modelBuilder.SeedDefaultData();

        // Runs after every configuration and the seed data have been applied, so the SQLite
        // changes reach every property those steps defined.
        if (Database.IsSqlite())
        {
            UseSqliteColumns(modelBuilder);
        }
    }

    /// <summary>
    /// SQLite has no SYSUTCDATETIME() and no rowversion column, and it can neither order nor
    /// compare DateTimeOffset values. There the dates are stored as numbers, and the creation date
    /// and the row version are set when the entities are saved.
    /// </summary>
    private static void UseSqliteColumns(ModelBuilder modelBuilder)
    {
        foreach (var property in modelBuilder.Model.GetEntityTypes().SelectMany(e => e.GetProperties()))
        {
            if (property.GetDefaultValueSql() is not null)
            {
                // Clearing the SQL default and marking the property as never generated makes EF
                // send the value from code instead of expecting the database to supply it.
                property.SetDefaultValueSql(null);
                property.ValueGenerated = ValueGenerated.Never;
            }

            if (property.IsConcurrencyToken && property.ClrType == typeof(byte[]))
            {
                // Byte-array concurrency tokens are then written by UpdateDateModified instead of
                // being generated by the database.
                property.ValueGenerated = ValueGenerated.Never;
            }

            if (property.ClrType == typeof(DateTimeOffset) || property.ClrType == typeof(DateTimeOffset?))
            {
                // The converter stores each DateTimeOffset as a 64-bit integer.
                property.SetValueConverter(new DateTimeOffsetToBinaryConverter());
            }
        }
    }

    private void UpdateDateModified()
    {
        // ChangeTracker.Entries runs change detection first, so the states below include property
        // edits made since the entities were loaded.
        IEnumerable<EntityEntry<Entity>>? entriesToTrack = ChangeTracker.Entries<Entity>();
        if (entriesToTrack == null)
        {
            return;
        }

        // One timestamp is shared by every entry in this save, so all entities changed together
        // carry the same time.
        var timestamp = _dateTimeProvider.DateTimeOffsetUtcNow;

        foreach (var entry in entriesToTrack.Where(e => e.State == EntityState.Modified))
        {
            entry.Entity.ModificationDate = timestamp;
        }

        if (Database.IsSqlite())
        {
            foreach (var entry in entriesToTrack.Where(e => e.State is EntityState.Added or EntityState.Modified))
            {
                // A creation date already set in code is kept; only the default value is replaced.
                if (entry.State == EntityState.Added && entry.Entity.CreationDate == default)
                {
                    entry.Entity.CreationDate = timestamp;
                }

                // A fresh 16-byte value is set for each added or modified entity in every save.
                // Where the row version is a concurrency token, an update matches only if the
                // stored value equals the one read earlier, and a mismatch becomes
                // DbUpdateConcurrencyException.
                entry.Entity.RowVersion = Guid.NewGuid().ToByteArray();
            }
        }
    }

    /// <summary>
    /// Flattens the pending events of all tracked entities into one read-only list. ToList copies
    /// them, so later changes to the entities' own lists do not alter it.
    /// </summary>
    private static ReadOnlyCollection<IDomainEvent> CollectDomainEvents(DbContext context)
    {
        return context.ChangeTracker.Entries<Entity>()
                                    .Where(e => e.Entity.DomainEvents?.Count > 0)
                                    .SelectMany(e => e.Entity.DomainEvents!)
                                    .ToList()
                                    .AsReadOnly();
    }

    private bool DisableDataChanges(CancellationToken cancellationToken)
    {
        // if a restore is running, we don't allow data changes, unless the restore is the one starting the changes
        if (_restoreMode.RestoreIsRunning)
        {
            // Tokens taken from the same source compare equal, so saves that carry the restore's
            // token pass and other saves are refused.
            return !_restoreMode.RestoreCancellationToken.Equals(cancellationToken);
        }

        return false;
    }
}
