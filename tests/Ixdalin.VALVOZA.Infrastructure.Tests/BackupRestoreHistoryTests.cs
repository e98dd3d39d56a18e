using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreHistory;
using Ixdalin.VALVOZA.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

public sealed class BackupRestoreHistoryTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public async Task HistoryIsListedNewestFirstAndAcknowledged()
    {
        var start = new DateTimeOffset(2026, 1, 1, 2, 0, 0, TimeSpan.FromHours(1));
        await InRequestAsync(history => history.CreateAsync(start, BackupRestoreAction.AutomaticBackupSuccess));
        await InRequestAsync(history => history.CreateAsync(start.AddHours(2), BackupRestoreAction.RestoreFailed, "operator", "Error_DatabaseException"));
        await InRequestAsync(history => history.CreateAsync(start.AddHours(1), BackupRestoreAction.OnDemandBackupSuccess, "operator"));

        IReadOnlyList<BackupRestoreHistory> page = [];
        await InRequestAsync(async history => page = await history.GetAsync(0, 2, CancellationToken.None));
        Assert.Equal([BackupRestoreAction.RestoreFailed, BackupRestoreAction.OnDemandBackupSuccess], page.Select(x => x.Action));

        await InRequestAsync(history => history.AcknowledgeAsync(page[0].Id, page[0].RowVersion, CancellationToken.None));
        await Assert.ThrowsAsync<DbUpdateConcurrencyException>(
            () => InRequestAsync(history => history.AcknowledgeAsync(page[0].Id, page[0].RowVersion, CancellationToken.None)));
        await InRequestAsync(history => { Assert.Equal(2, history.NumberOfUnacknowledged()); return Task.CompletedTask; });

        await InRequestAsync(history => history.AcknowledgeAllAsync(CancellationToken.None));
        await Assert.ThrowsAsync<BackupRestoreHistoryUnacknowledgedNotFoundException>(
            () => InRequestAsync(history => history.AcknowledgeAllAsync(CancellationToken.None)));
    }

    private async Task InRequestAsync(Func<IBackupRestoreHistoryService, Task> action)
    {
        using var scope = _database.BeginRequest();
        await action(scope.Resolve<IBackupRestoreHistoryService>());
    }
}
