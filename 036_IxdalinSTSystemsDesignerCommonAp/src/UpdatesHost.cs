/*
 * Supplies the updater with a fixed application id and the server base URL read from
 * configuration. It also stores update data in configuration under a fixed key, so the stored list
 * can be read back later.
 */
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

public class UpdatesHost : IUpdatesHost
{
    private const string ServerURLConfigKey = "ServerURL";
    private const string UpdatesConfigKey = "Updates";

    private readonly IConfiguration _config;

    public UpdatesHost(IConfiguration config)
    {
        _config = config;
    }

    public string ApplicationId => "SSD";

    public string ReadBaseUrl()
    {
        return _config.GetValue<string>(ServerURLConfigKey);
    }

    public List<UpdateDataDTO> ReadStoredUpdates()
    {
        return _config.Get<List<UpdateDataDTO>>(UpdatesConfigKey);
    }

    public void StoreUpdatesData(List<UpdateDataDTO> updates)
    {
        _config.Set(updates, UpdatesConfigKey);
    }
}
