using System;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public partial class ServerInformationClient
    {
        public Version GetVersion()
        {
            return Client.Session.CallOperation(proxy => ((IVersion)proxy).GetVersion());
        }
    }
}
