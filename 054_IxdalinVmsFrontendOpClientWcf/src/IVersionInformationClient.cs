using System;
using Ixdalin.Vms.Shared.WebServices.Contracts.VersionInformation;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Reads version information and the list of available services from the server.
    /// </summary>
    public interface IVersionInformationClient
    {
         ///<summary>
         ///Gets the server version
         ///</summary>
        Version GetServerVersion();

        ///<summary>
        ///Gets the available services
        ///</summary>
        ServiceDescription[] GetAvailableServices();
        
        ///<summary>
        /// Gets the version of the service.
        ///</summary>
        Version GetVersion();

    }
}
