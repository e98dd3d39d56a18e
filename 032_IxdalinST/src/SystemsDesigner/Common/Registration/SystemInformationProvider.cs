/*
 * Builds a hardware fingerprint from WMI data: the first processor ID, the first baseboard serial
 * number and the permanent address of the first matching Ethernet adapter. The three strings are
 * concatenated, hashed with MD5 and Base64-encoded, and the result is cached on first read. A
 * query that fails or finds nothing contributes an empty string, so a signature is still produced,
 * but its value differs from one built with that reading present.
 */
using System;
using System.Management;
using System.Text;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// The system information provider.
    /// </summary>
    [SuppressMessage(
        "NDepend",
        "ND1600:CodeShouldBeTested",
        Justification = "Window service, no need be tested", Scope = "deep")]
    public class SystemInformationProvider : ISystemInformationProvider
    {
        /// <summary>
        /// These are the filter values for the MSFT_NetAdapter query below: connector present,
        /// Ethernet interface type, and physical medium either unspecified or 802.3.
        /// </summary>
        private const int PhysicalAdapter = 1;
        private const int EthernetCsmacd = 6;

        private const int EthernetAdapterUnspecified = 0;
        private const int EthernetAdapterLAN802_3 = 14;

        private const string SelectFormat = "Select {0} From {1}";
        private string _computerSignature;

        /// <summary>
        /// The signature is computed on first access, and later reads return the cached value even
        /// if the hardware changes.
        /// </summary>
        public string ComputerSignature => _computerSignature ?? (_computerSignature = GetComputerSignature());

        private string GetComputerSignature()
        {
            // The parts are joined without separators, so only the combined string reaches the
            // hash.
            var computerParams = GetProcessorId() + GetMotherboardId() + GetMACAddress();
            var data = Encoding.UTF8.GetBytes(computerParams);
            var alg = new MD5CryptoServiceProvider();
            var hash = alg.ComputeHash(data);
            // An MD5 hash is 16 bytes, so the signature is always a 24-character Base64 string
            // ending in '=='.
            var signature = Convert.ToBase64String(hash);
            return signature;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetProcessorId()
        {
            return GetManagementObject("ProcessorId", "Win32_processor");
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetMotherboardId()
        {
            return GetManagementObject("SerialNumber", "Win32_BaseBoard");
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetManagementObject(string key, string tableName)
        {
            try
            {
                // For example, GetProcessorId queries "Select ProcessorId From Win32_processor".
                var mos = new ManagementObjectSearcher(string.Format(SelectFormat, key, tableName));

                string result = string.Empty;
                // Only the first returned object is used, so with several processors or boards the
                // enumeration order decides which value is taken.
                foreach (ManagementObject moCpu in mos.Get())
                {
                    // A missing property or a null value throws here, and the catch turns that
                    // into an empty string.
                    result = moCpu[key].ToString();
                    break;
                }

                return result;
            }
            catch
            {
                return string.Empty;
            }
        }

        [SuppressMessage("NDepend", "ND1600:CodeShouldBeTested", Justification = "Window service, no need be tested")]
        private string GetMACAddress()
        {
            String macAdr = String.Empty;

            try
            {
                // MSFT_NetAdapter lives in this namespace, not in the default one.
                string wmiPath = "root\\StandardCimv2";
                string query = String.Format(@"select Name, InterfaceName, PermanentAddress, InterfaceType, NdisPhysicalMedium 
                                        from MSFT_NetAdapter 
                                        where ConnectorPresent={0} 
                                              and InterfaceType={1}
                                              and (NdisPhysicalMedium ={2} or NdisPhysicalMedium ={3})",
                                     PhysicalAdapter, EthernetCsmacd, EthernetAdapterUnspecified, EthernetAdapterLAN802_3);
                var mos = new ManagementObjectSearcher(wmiPath, query);

                foreach (ManagementObject moCpu in mos.Get())
                {
                    macAdr = moCpu["PermanentAddress"].ToString();
                    break;
                }

                return macAdr;
            }
            catch
            {
                return String.Empty;
            }
        }
    }
}
