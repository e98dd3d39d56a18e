/*
 * Builds a client proxy for IConnection from remoting configuration. It looks up a well-known
 * client type registered for IConnection and, if there is one, activates a proxy at its configured
 * URL.
 */
using System;
using System.Runtime.Remoting;

namespace Ixdalin.MAP.Communication.Common
{
    public class CommunicationFactory
    {
        /// <summary>
        /// Get Connection Object
        /// </summary>
        /// <returns></returns>
        public static IConnection CreateConnectionObject()
        {
            WellKnownClientTypeEntry connectionObjectType = RemotingConfiguration.IsWellKnownClientType(typeof(IConnection));
            if (connectionObjectType != null)
            {
                return (IConnection)Activator.GetObject(typeof(IConnection), connectionObjectType.ObjectUrl);
            }
            
            // Reached when remoting configuration registers nothing for IConnection, so callers
            // must handle null.
            return null;
        }

    }
}
