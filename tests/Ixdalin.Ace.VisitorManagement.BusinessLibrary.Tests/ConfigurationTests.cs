using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Microsoft.Extensions.Logging.Abstractions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>Settings pages through ConfigurationService on SQLite.</summary>
public class ConfigurationTests : IDisposable
{
    private readonly VisitorDatabase db = new();

    public void Dispose() => db.Dispose();

    [Fact]
    public async Task HostPageSavedAsLoadedKeepsTheHostConfigurationReadable()
    {
        var service = new ConfigurationService(new CryptographyService(NullLogger<CryptographyService>.Instance), NullLogger<ConfigurationService>.Instance, db.NewContext());
        var page = (await service.GetConfigurationSystemAsync("host", null, null)).Model;

        Assert.Equal(ResultCode.Success, (await service.SetConfigurationSystemAsync("host", new ConfigurationPage { ConfigurationSystems = page.ConfigurationSystems }, null)).ResultCode);

        var host = await service.GetConfigurationSystemByRoleAsync(UserRoleEnum.Host, null);
        Assert.Equal(ResultCode.Success, host.ResultCode);
        Assert.Equal("365", host.Model["RetentionPeriodDays"].Value);
    }
}
