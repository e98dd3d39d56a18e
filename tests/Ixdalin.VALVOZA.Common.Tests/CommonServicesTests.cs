using System.Globalization;
using System.Resources;
using Autofac;
using Ixdalin.VALVOZA.Common.Infrastructure.AutofacModules;
using Ixdalin.VALVOZA.Common.Languages;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Xunit;

namespace Ixdalin.VALVOZA.Common.Tests;

/// <summary>
/// The shared services as CommonModule registers them for VALVOZA's start.
/// </summary>
public sealed class CommonServicesTests : IDisposable
{
    private readonly IContainer _container;
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "valvoza-" + Guid.NewGuid().ToString("N"));

    public CommonServicesTests()
    {
        var builder = new ContainerBuilder();
        builder.RegisterModule<CommonModule>();
        _container = builder.Build();
    }

    public void Dispose()
    {
        _container.Dispose();
        if (Directory.Exists(_folder))
        {
            Directory.Delete(_folder, true);
        }
    }

    [Fact]
    public async Task LockIsHeldByOneCallerPerKey()
    {
        var genericLock = _container.Resolve<ILock>();
        await genericLock.LockAsync("history", CancellationToken.None);

        var second = genericLock.LockAsync("history", CancellationToken.None);
        await genericLock.LockAsync("other", CancellationToken.None);
        Assert.False(second.IsCompleted);

        genericLock.Release("history");
        await second.WaitAsync(TimeSpan.FromSeconds(5));
        genericLock.Release("history");
        Assert.Throws<SemaphoreFullException>(() => genericLock.Release("history"));
    }

    [Fact]
    public void CursorCarriesTheNextPage()
    {
        var cursors = _container.Resolve<ICursorService>();

        Assert.Equal((0, 20), cursors.Decode(new NextCursor { PageSize = 20 }));
        var next = cursors.Encode(3);
        Assert.Equal((3, 50), cursors.Decode(new NextCursor { Cursor = next, PageSize = 50 }));
        Assert.Throws<FormatException>(() => cursors.Decode(new NextCursor { Cursor = "not a cursor" }));
    }

    [Fact]
    public async Task BackupFilesAreSavedListedAndDeleted()
    {
        var files = _container.Resolve<IFileService>();

        await files.SaveAsync([1, 2, 3], _folder, "2026-01-01.mbkp", CancellationToken.None);
        await files.SaveAsync([4], _folder, "notes.txt", CancellationToken.None);

        var backup = Assert.Single(files.GetFilesFromPath(_folder, ".mbkp"));
        Assert.Equal("2026-01-01.mbkp", files.GetFileName(backup));
        Assert.Equal<byte>([1, 2, 3], await files.GetFileContentAsync(backup, CancellationToken.None));
        files.Delete(backup);
        Assert.Empty(files.GetFilesFromPath(_folder, ".mbkp"));
        Assert.Empty(files.GetFilesFromPath(Path.Combine(_folder, "missing"), ".mbkp"));
    }

    [Fact]
    public void TextsAreFoundByKeyThroughTheResourceManager()
    {
        var manager = new ResourceManager(typeof(Resources));

        Assert.Equal("Device not found", manager.GetString("Error_DeviceNotFound", new CultureInfo("de-DE")));
        Assert.Equal("Login ID in use (010, Panel 1)", string.Format(manager.GetString("Error_LoginIDInUse")!, "010", "Panel 1"));
        Assert.Contains("<groupName>", Resources.EventTypeId_DeviceGroup_Created_With_Param);
    }

    [Fact]
    public void FailedResultKeepsItsException()
    {
        var failure = ResultModel<int>.FailureModelResultNotFound(new InvalidOperationException("gone"));

        Assert.Equal((Enums.ResultCode.Failure, "gone", true), (failure.ResultCode, failure.Error, failure.IsNotFound));
        Assert.Equal(Enums.ResultCode.Success, ResultModel<int>.SuccessModelResult(5).ResultCode);
        Assert.IsType<Domain.Exceptions.Database.DatabaseException>(ResultModel.FailureResult(error: null).Exception);
    }
}
