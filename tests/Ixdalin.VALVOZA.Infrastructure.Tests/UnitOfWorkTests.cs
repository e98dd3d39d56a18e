using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

/// <summary>
/// The unit of work's transactions, which backup reads and restore writes run in.
/// </summary>
public sealed class UnitOfWorkTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public async Task FailedRestoreLeavesTheDataAsItWas()
    {
        using var scope = _database.BeginRequest();
        var repository = scope.Resolve<IConfigurationRepository>();
        repository.Add(new Configuration("Kept", "1"));
        await repository.UnitOfWork.SaveEntitiesAsync();

        await Assert.ThrowsAsync<InvalidOperationException>(() => repository.UnitOfWork.ExecuteRestoreAsync(async () =>
        {
            await repository.DeleteAsync("Kept", (await repository.GetAsync("Kept", CancellationToken.None)).RowVersion, CancellationToken.None);
            await repository.UnitOfWork.SaveEntitiesAsync();
            throw new InvalidOperationException("restore failed");
        }));

        using var check = _database.BeginRequest();
        var keys = await check.Resolve<IConfigurationRepository>().UnitOfWork.ExecuteQueriesInTransactionAsync(
            () => check.Resolve<IConfigurationRepository>().AllConfigurations.Select(x => x.Key).ToListAsync());
        Assert.Equal(["Kept"], keys);
    }

    [Fact]
    public async Task RestoreWhoseLastSaveFailsIsRolledBack()
    {
        using (var first = _database.BeginRequest())
        {
            first.Resolve<IConfigurationRepository>().Add(new Configuration("Kept", "1"));
            await first.Resolve<IConfigurationRepository>().UnitOfWork.SaveEntitiesAsync();
        }

        using var scope = _database.BeginRequest();
        var repository = scope.Resolve<IConfigurationRepository>();
        await Assert.ThrowsAsync<InvalidOperationException>(() => repository.UnitOfWork.ExecuteRestoreAsync(async () =>
        {
            repository.Add(new Configuration("Restored", "1"));
            await repository.UnitOfWork.SaveEntitiesAsync();
            // The key is taken, so the restore's own last save fails.
            repository.Add(new Configuration("Kept", "2"));
        }));

        using var check = _database.BeginRequest();
        Assert.Equal(["Kept"], await check.Resolve<IConfigurationRepository>().AllConfigurations.Select(x => x.Key).ToListAsync());
    }
}
