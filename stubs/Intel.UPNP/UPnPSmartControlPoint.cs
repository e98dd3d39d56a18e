// Stand-in for the Intel UPnP stack (Intel.UPNP), which no registry serves: the members that the
// DVR proxy's UPnPDeviceFinder calls. It does the real work: an SSDP M-SEARCH on the local network,
// the device description read from each answer's LOCATION, and one OnAddedDevice per device.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Intel.UPNP
{
    /// <summary>
    /// A UPnP root device as its description document tells it.
    /// </summary>
    public class UPnPDevice
    {
        public string DeviceURN { get; set; }
        public string Manufacturer { get; set; }
        public string ModelName { get; set; }
        public string ModelDescription { get; set; }
        public string FriendlyName { get; set; }
        public IPEndPoint RemoteEndPoint { get; set; }
        public Uri LocationURL { get; set; }

        /// <summary>
        /// Reads a device description document (UPnP Device Architecture, root device element).
        /// </summary>
        public static UPnPDevice Parse(string descriptionXml, Uri location, IPEndPoint remoteEndPoint)
        {
            XElement root = XElement.Parse(descriptionXml);
            XNamespace ns = root.Name.Namespace;
            XElement device = root.Element(ns + "device");
            if (device == null)
            {
                return null;
            }
            return new UPnPDevice
            {
                DeviceURN = (string)device.Element(ns + "deviceType"),
                Manufacturer = (string)device.Element(ns + "manufacturer") ?? string.Empty,
                ModelName = (string)device.Element(ns + "modelName"),
                ModelDescription = (string)device.Element(ns + "modelDescription"),
                FriendlyName = (string)device.Element(ns + "friendlyName"),
                LocationURL = location,
                RemoteEndPoint = remoteEndPoint,
            };
        }
    }

    /// <summary>
    /// Searches the network for devices matching a URN filter and reports each device once.
    /// </summary>
    public class UPnPSmartControlPoint
    {
        public delegate void DeviceHandler(UPnPSmartControlPoint sender, UPnPDevice device);

        public static readonly IPEndPoint SsdpMulticast = new IPEndPoint(IPAddress.Parse("239.255.255.250"), 1900);

        private readonly string filter;
        private readonly HashSet<string> seenLocations = new HashSet<string>();

        public event DeviceHandler OnAddedDevice;

        /// <summary>
        /// Starts the search at once; found devices are reported on a pool thread.
        /// </summary>
        public UPnPSmartControlPoint(DeviceHandler onAddedDevice, string filter)
            : this(onAddedDevice, filter, SsdpMulticast, TimeSpan.FromSeconds(3))
        {
        }

        /// <summary>
        /// Searches at the given SSDP address (the multicast group, or one host) for the given time.
        /// </summary>
        public UPnPSmartControlPoint(DeviceHandler onAddedDevice, string filter, IPEndPoint searchTarget, TimeSpan searchTime)
        {
            this.filter = string.IsNullOrEmpty(filter) ? "upnp:rootdevice" : filter;
            if (onAddedDevice != null)
            {
                this.OnAddedDevice += onAddedDevice;
            }
            ThreadPool.QueueUserWorkItem(state => Search(searchTarget, searchTime));
        }

        public string Filter
        {
            get { return filter; }
        }

        private void Search(IPEndPoint target, TimeSpan searchTime)
        {
            try
            {
                using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
                {
                    string request = "M-SEARCH * HTTP/1.1\r\n" +
                                     "HOST: 239.255.255.250:1900\r\n" +
                                     "MAN: \"ssdp:discover\"\r\n" +
                                     "MX: " + Math.Max(1, (int)searchTime.TotalSeconds) + "\r\n" +
                                     "ST: " + filter + "\r\n\r\n";
                    byte[] bytes = Encoding.ASCII.GetBytes(request);
                    udp.Send(bytes, bytes.Length, target);

                    DateTime end = DateTime.UtcNow + searchTime;
                    while (DateTime.UtcNow < end)
                    {
                        udp.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.UtcNow).TotalMilliseconds);
                        IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                        byte[] answer;
                        try
                        {
                            answer = udp.Receive(ref remote);
                        }
                        catch (SocketException)
                        {
                            break;
                        }
                        HandleAnswer(Encoding.ASCII.GetString(answer), remote);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("UPnPSmartControlPoint search failed: " + ex);
            }
        }

        private void HandleAnswer(string answer, IPEndPoint remote)
        {
            string location = null;
            foreach (string line in answer.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("LOCATION", StringComparison.OrdinalIgnoreCase))
                {
                    location = line.Substring(colon + 1).Trim();
                }
            }
            if (location == null)
            {
                return;
            }
            lock (seenLocations)
            {
                if (!seenLocations.Add(location))
                {
                    return;
                }
            }
            try
            {
                Uri uri = new Uri(location);
                string xml;
                using (WebClient web = new WebClient())
                {
                    xml = web.DownloadString(uri);
                }
                UPnPDevice device = UPnPDevice.Parse(xml, uri, new IPEndPoint(remote.Address, uri.Port));
                DeviceHandler handler = OnAddedDevice;
                if (device != null && handler != null)
                {
                    handler(this, device);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("UPnPSmartControlPoint: description at " + location + " not read: " + ex.Message);
            }
        }
    }
}
