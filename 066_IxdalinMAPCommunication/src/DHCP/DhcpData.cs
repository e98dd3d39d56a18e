/*
 * Plain value holder for one DHCP lease's address settings, host name, server address and lease
 * length.
 */
namespace Ixdalin.MAP.Communication.DHCP
{
	public struct DhcpData
	{ 
		public string IpAddress; 
		public string SubnetMask; 
		public string DefaultGateway; 
		public string HostName; 
		public string ServerIpAddress; 
		public uint LeaseTimeSeconds; 
	}
}
