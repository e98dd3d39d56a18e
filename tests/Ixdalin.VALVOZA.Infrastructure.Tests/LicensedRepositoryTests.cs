using Autofac;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Exceptions.Licenses;
using Ixdalin.VALVOZA.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Ixdalin.VALVOZA.Infrastructure.Tests;

public sealed class LicensedRepositoryTests : IDisposable
{
    private readonly ValvozaDatabase _database = new();

    public void Dispose() => _database.Dispose();

    [Fact]
    public async Task PersonBeyondTheLicenceIsRefused()
    {
        _database.License.Model = _database.License.Model with { NumberOfUsers = 1 };

        await CreatePersonAsync("Smith");
        await Assert.ThrowsAsync<LicenseExceededException>(() => CreatePersonAsync("Jones"));

        Assert.Equal(["Smith"], await PersonLastNamesAsync());
    }

    [Fact]
    public async Task WithoutLicenceNoPersonIsAdded()
    {
        _database.License.Model = _database.License.Model with { HasLicense = false };

        await Assert.ThrowsAsync<NoLicenseException>(() => CreatePersonAsync("Smith"));

        Assert.Empty(await PersonLastNamesAsync());
    }

    [Fact]
    public async Task PersonsAddedTogetherAreCountedTogether()
    {
        _database.License.Model = _database.License.Model with { NumberOfUsers = 2 };
        await CreatePersonAsync("Smith");

        using var scope = _database.BeginRequest();
        var repository = scope.Resolve<IPersonRepository>();
        Person[] persons = [NewPerson("Jones"), NewPerson("Brown")];

        await Assert.ThrowsAsync<LicenseExceededException>(() => repository.AddManyAsync(persons, CancellationToken.None));
    }

    [Fact]
    public async Task DeviceBeyondTheLicenceIsRefused()
    {
        _database.License.Model = _database.License.Model with { NumberOfDevices = 1 };

        await CreateDeviceAsync("Panel 1", "10.0.0.1");
        await Assert.ThrowsAsync<LicenseExceededException>(() => CreateDeviceAsync("Panel 2", "10.0.0.2"));

        using var scope = _database.BeginRequest();
        var devices = await scope.Resolve<IDeviceRepository>().AllDevices.Select(x => x.Name).ToListAsync();
        Assert.Equal(["Panel 1"], devices);
    }

    [Fact]
    public async Task DeviceNameAndAddressAreUnique()
    {
        await CreateDeviceAsync("Panel 1", "10.0.0.1");

        var sameName = await Assert.ThrowsAsync<DeviceWithSameNameAlreadyExistsException>(() => CreateDeviceAsync("Panel 1", "10.0.0.2"));
        Assert.Equal("Panel 1", sameName.DeviceName);
        await Assert.ThrowsAsync<DeviceWithSameNetworkAddressAlreadyExistsException>(() => CreateDeviceAsync("Panel 2", "10.0.0.1"));
    }

    internal static Person NewPerson(string lastName) => new(null, null!, null!, new PersonName(lastName), null!, null!, null!, PersonLanguage.EN, []);

    private async Task CreatePersonAsync(string lastName)
    {
        using var scope = _database.BeginRequest();
        await scope.Resolve<IPersonService>().CreateAsync(new PersonName("Ann", lastName), effectivateChanges: true);
    }

    private async Task<List<string>> PersonLastNamesAsync()
    {
        using var scope = _database.BeginRequest();
        return await scope.Resolve<IPersonRepository>().AllPersons.Select(x => x.Name.LastName).ToListAsync();
    }

    private async Task CreateDeviceAsync(string name, string ipv4)
    {
        using var scope = _database.BeginRequest();
        await scope.Resolve<IDeviceService>().CreateDeviceAsync(
            name, "Entrance", 1, "AB12CD34", "installer", "Secret#Pass123", null!,
            new DeviceNetworkAddress(ipv4, "panel.local", 443), new DeviceProductId("12345.12345678901"), effectivateChanges: true);
    }
}
