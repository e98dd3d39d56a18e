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
}
