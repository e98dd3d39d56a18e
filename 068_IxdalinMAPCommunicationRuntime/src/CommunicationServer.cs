/*
 * Sets up log4net logging and .NET Remoting from the application's configuration file on Start;
 * Stop does nothing.
 */
namespace Ixdalin.MAP.Communication.Runtime
{
    using System;
    using log4net.Config;
    using System.Runtime.Remoting;

    public class CommunicationServer
    {
        public void Start()
        {
            XmlConfigurator.Configure();
            // Remoting channels and services come from the same config file, and true turns on
            // security for them.
            RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, true);
        }
        public void Stop() { }
    }
}
