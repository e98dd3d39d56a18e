/*
 * Builds a context for the Entity Framework design-time tools, such as migrations, without the
 * application's service container. It configures the SQL Server provider with a LocalDB connection
 * string. It supplies no-op implementations for logging, mediation and encryption, plus a restore
 * state that is never running. As a result, the model is built on the non-SQLite path.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;
using Ixdalin.VALVOZA.Infrastructure.Services;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Infrastructure;

[ExcludeFromCodeCoverage]
public sealed class VALVOZAContextDesignFactory : IDesignTimeDbContextFactory<VALVOZAContext>
{
    /// <summary>
    /// Creates a new VALVOZAContext instance for design time operations (migrations, etc.)
    /// The connection string is not used for actual database operations but is required for the factory.
    /// </summary>
    public VALVOZAContext CreateDbContext(string[] args)
    {
        // ConnectRetryCount=0 turns off SqlClient's connection retries, so an unreachable server
        // fails at once.
        var connectionString = "Server=(localdb)\\mssqllocaldb;Database=Ixdalin.VALVOZADb;Trusted_Connection=True;ConnectRetryCount=0";
        var optionsBuilder = new DbContextOptionsBuilder<VALVOZAContext>();
        // With SQL Server as the provider, the context's SQLite checks are false, so the model
        // keeps the database defaults, database-generated row versions and unconverted
        // DateTimeOffset columns.
        optionsBuilder.UseSqlServer(connectionString);
        var logger = new NullLogger();
        var mediator = new NullMediator();
        // The constructor rejects null and OnModelCreating passes this to the column encryption
        // setup, so a non-null provider is required. This one returns text unchanged.
        var encryptionProvider = new NullEncryptionProvider();
        var dateTimeProvider = new DateTimeProvider();
        var restoreMode = new RestoreMode();

        return new VALVOZAContext(optionsBuilder.Options, logger, mediator, encryptionProvider, dateTimeProvider, restoreMode);
    }

    /// <summary>
    /// Reports every log level as disabled and drops all messages.
    /// </summary>
    private sealed class NullLogger : ILogger<VALVOZAContext>
    {
        public IDisposable BeginScope<TState>(TState state) => new NullDisposable();
        public bool IsEnabled(LogLevel logLevel) => false;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter) { }
    }

    private sealed class NullDisposable : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>
    /// Publishing completes at once and Send returns a default result, so no event or request has
    /// any effect. Creating a stream throws NotImplementedException.
    /// </summary>
    private sealed class NullMediator : IMediator
    {
        public IAsyncEnumerable<TResponse> CreateStream<TResponse>(IStreamRequest<TResponse> request, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public IAsyncEnumerable<object?> CreateStream(object request, CancellationToken cancellationToken = default)
        {
            throw new NotImplementedException();
        }

        public Task Publish(object notification, CancellationToken cancellationToken = default)
        {
            return Task.CompletedTask;
        }

        public Task Publish<TNotification>(TNotification notification, CancellationToken cancellationToken = default) where TNotification : INotification
        {
            return Task.CompletedTask;
        }

        public Task Send<TRequest>(TRequest request, CancellationToken cancellationToken = default) where TRequest : IRequest
        {
            return Task.CompletedTask;
        }

        public Task<TResponse> Send<TResponse>(IRequest<TResponse> request, CancellationToken cancellationToken = default)
        {
            // default(TResponse)! gives null for reference types and a zero-initialized value for
            // value types.
            return Task.FromResult(default(TResponse)!);
        }

        public Task<object?> Send(object request, CancellationToken cancellationToken = default)
        {
            return Task.FromResult<object?>(null);
        }
    }

    private sealed class NullEncryptionProvider : IEncryptionProvider
    {
        public string Decrypt(string dataToDecrypt) => dataToDecrypt;

        public string Encrypt(string dataToEncrypt) => dataToEncrypt;
    }

    /// <summary>
    /// Never running, so DisableDataChanges always lets saves through in this context.
    /// </summary>
    private sealed class RestoreMode : IRestoreMode
    {
        public bool RestoreIsRunning => false;

        public CancellationToken RestoreCancellationToken => CancellationToken.None;
    }
}
