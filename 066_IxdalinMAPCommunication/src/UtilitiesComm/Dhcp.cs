namespace Ixdalin.UtilitiesComm
{
    /// <summary>
    /// A BOOTP/DHCP message (RFC 2131) field by field, multi-byte fields in wire order; the
    /// options follow the magic cookie as code, length, value triples ended by 255.
    /// </summary>
    public struct DhcpStruct
    {
        public byte D_op;
        public byte D_htype;
        public byte D_hlen;
        public byte D_hops;
        public byte[] D_xid;
        public byte[] D_secs;
        public byte[] D_flags;
        public byte[] D_ciaddr;
        public byte[] D_yiaddr;
        public byte[] D_siaddr;
        public byte[] D_giaddr;
        public byte[] D_chaddr;
        public byte[] D_sname;
        public byte[] D_file;
        public byte[] M_Cookie;
        public byte[] D_options;
    }

    /// <summary>
    /// DHCP option codes (RFC 2132) that the commissioning server reads or writes.
    /// </summary>
    public enum DhcpOptionTypes : byte
    {
        SubnetMask = 1,
        Router = 3,
        HostName = 12,
        IPAddressLeaseTime = 51,
        DHCPMessageTYPE = 53,
        ServerIdentifier = 54,
        ParameterRequestList = 55,
        RenewalTimeValue_T1 = 58,
        RebindingTimeValue_T2 = 59
    }

    /// <summary>
    /// Values of the DHCP message type option (RFC 2132, option 53).
    /// </summary>
    public enum DhcpMsgTypes : byte
    {
        DHCPDISCOVER = 1,
        DHCPOFFER = 2,
        DHCPREQUEST = 3,
        DHCPDECLINE = 4,
        DHCPACK = 5,
        DHCPNAK = 6,
        DHCPRELEASE = 7,
        DHCPINFORM = 8
    }
}
