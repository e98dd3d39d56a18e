using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Interop.DVRProxyInterfaces;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    using IAppDataQuery = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IAppDataQuery;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.ServiceModel;

  internal class AppDataQuery : IAppDataQuery
  {
    private DVRProxy dvrProxy;
    private Guid id;

    internal AppDataQuery(DVRProxy dvrProxy, Guid id)
    {
      this.dvrProxy = dvrProxy;
      this.id = id;
    }

    private AppDataQueryClient CreateClient()
    {
      // A new channel is opened for each query and initialized with the user's credentials and the
      // subdevice id before use.
      EndpointAddress endPointAddress = new EndpointAddress(this.dvrProxy.ConnectionMgr.Uri + @"/AppDataQuery");
      AppDataQueryClient client = new AppDataQueryClient(this.dvrProxy.ConnectionMgr.Binding, endPointAddress);
      client.Open();

      // Initialize the query data
      client.Initialize(this.dvrProxy.ConnectionMgr.UserCredentials, this.id);

      return client;
    }

    private VideoSDKs.DVR.DVRService.DataContracts.AppDataField[] Convert(System.Array fields)
    {
      // Null and empty input both become null, and null entries are skipped, so the service never
      // receives an empty array.
      if (fields != null && fields.Length > 0)
      {
        List<VideoSDKs.DVR.DVRService.DataContracts.AppDataField> list = new List<VideoSDKs.DVR.DVRService.DataContracts.AppDataField>();

        foreach (IAppDataField source in fields)
        {
          if (source != null)
          {
            list.Add(Converter.Convert(source));
          }
        }

        return list.ToArray();
      }

      return null;
    }

    public IAppDataQueryTask Execute(Interop.DVRProxyInterfaces.AppDataField[] fields, DateTime from, DateTime to)
    {
      AppDataQueryClient client = null;

      try
      {
        client = CreateClient();
        client.Execute(Convert(fields), from, to);
        // On success the open client passes to the task, which owns it and releases it on Dispose.
        return new AppDataQueryTask(client);
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        if (client != null)
        {
          // Abort rather than Close, because a faulted channel may throw from Close and hide the
          // first exception.
          client.Abort();
        }

        throw;
      }
    }

    public string[] GetFieldNames()
    {
      AppDataQueryClient client = null;

      try
      {
        client = CreateClient();

        string[] retVal = client.GetFieldNames();
        // This client is used for a single call, so it is closed before the names are returned.
        client.Close();
        return retVal;
      }
      catch (Exception exc)
      {
        Trace.WriteLine(exc);
        if (client != null)
        {
          client.Abort();
        }

        throw;
      }
    }
  }
}
