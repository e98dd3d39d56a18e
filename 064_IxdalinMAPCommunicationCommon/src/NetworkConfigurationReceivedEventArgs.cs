using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding network configuration info
   /// </summary>
   [Serializable()]
   public class NetworkConfigurationReceivedEventArgs 
   {
      /// <summary>
      /// This class does not derive from EventArgs.
      /// </summary>
      private string m_IpAddress;
      private string m_Gateway;
      private string m_NetMask;
      private string m_HostName;
      private string m_preferredDNS;
      private string m_alternateDNS;
      /// <summary>
      /// Initializes a new instance of the <see cref="NetworkConfigurationReceivedEventArgs"/> class.
      /// </summary>
      /// <param name="ipAddress">The ip address.</param>
      /// <param name="gateway">The gateway.</param>
      /// <param name="netMask">The net mask.</param>
      /// <param name="hostName">Name of the host.</param>
      public NetworkConfigurationReceivedEventArgs(string ipAddress,
          string gateway,
          string netMask,
      string hostName)
      {
         m_IpAddress = ipAddress;
         m_Gateway = gateway;
         m_NetMask = netMask;
         m_HostName = hostName;
      }

      /// <summary>
      /// Use this overload to supply DNS servers as well.
      /// </summary>
      public NetworkConfigurationReceivedEventArgs(string ipAddress,
          string gateway,
          string netMask,
      string hostName, string preferredDNS, string alternateDNS)
      {
         // Duplicates the assignments in the four-argument constructor, so a field added to one
         // must also be added to the other.
         m_IpAddress = ipAddress;
         m_Gateway = gateway;
         m_NetMask = netMask;
         m_HostName = hostName;
         m_preferredDNS = preferredDNS;
         // When the four-argument constructor is used, both DNS properties stay null.
         m_alternateDNS = alternateDNS;
      }

      /// <summary>
      /// Gets the ip address.
      /// </summary>
      public string IpAddress
      {
         // Addresses are strings and are not parsed or validated here.
         get { return m_IpAddress; }
      }

      /// <summary>
      /// Gets the gateway.
      /// </summary>
      public string Gateway
      {
         get { return m_Gateway; }
      }

      /// <summary>
      /// Gets the net mask.
      /// </summary>
      public string NetMask
      {
         get { return m_NetMask; }
      }

      /// <summary>
      /// Gets the name of the host.
      /// </summary>
      public string HostName
      {
         get { return m_HostName; }
      }

      
      public string PreferredDNS
      {
         get { return m_preferredDNS; }
      }

      public string AlternateDNS
      {
         get { return m_alternateDNS; }
      }
   }
}
