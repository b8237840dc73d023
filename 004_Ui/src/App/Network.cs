/*
 * Keeps one process-wide list of the machine's non-loopback network adapters that have an IPv4
 * address, and decides which local IP address and which MAC address the application uses. init
 * fills the list and marks as default the adapter whose address matches the host's first address
 * that is neither IPv6 nor loopback. init appends, so each call adds the adapters again.
 * setSelectedInterface and getSelectedInterface keep the user's choice as an index into that list.
 * getSelectedIpAddress first asks getBestIpAddress about the destination given to setDestination
 * when the AutoDetectIP setting is on, and otherwise falls back to the selected or default
 * adapter; getMacAddress does not use this state.
 */
using Common;
using NLog;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
namespace App
{
    class Network
    {
        /// <summary>
        /// Single shared instance, created on the first getInstance call.
        /// </summary>
        private static Network ourInstance;
        private List<Adapter> myInterfaces;
        private string myDestination;
        /// <summary>
        /// Index into myInterfaces chosen through setSelectedInterface; DEFAULT means no explicit
        /// choice has been made.
        /// </summary>
        private int mySelectedIdx = Network.DEFAULT;
        /// <summary>
        /// Index of the adapter whose IPv4 address equals the host's default address; stays DEFAULT
        /// when no adapter matched in init.
        /// </summary>
        private int myDefaultIdx = Network.DEFAULT;
        private static Logger ourLogger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Sentinel index meaning the default adapter; range checks against myInterfaces.Count
        /// treat it as out of range whenever the list has fewer than 65535 entries.
        /// </summary>
        public static int DEFAULT = 65535;
        private Network()
        {
            myInterfaces = new List<Adapter>();
        }
        public static Network getInstance()
        {
            if (ourInstance == null)
            {
                ourInstance = new Network();
            }
            return ourInstance;
        }
        public void init()
        {
            IPAddress[] ips = Dns.GetHostAddresses(Dns.GetHostName());
            int i = 0;
            while (i < ips.Length)
            {
                if ((ips[i].AddressFamily != AddressFamily.InterNetworkV6) && (!IPAddress.IsLoopback(ips[i])))
                {
                    break;
                }
                i++;
            }
            IPAddress defaultaddress = i != ips.Length ? ips[i] : null;
            if (null == defaultaddress)
                defaultaddress = ips[0];
            IPGlobalProperties adapterProperties = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            // j counts only the adapters actually added, so it equals their index in myInterfaces
            // and can be stored as myDefaultIdx.
            int j = 0;

            foreach (NetworkInterface adapter in adapters)
            {
                Adapter ifc = new Adapter();

                ifc.description = adapter.Description;
                ifc.name = adapter.Name;
                ifc.id = adapter.Id;
                ifc.interfaceType = adapter.NetworkInterfaceType.ToString();
                ifc.operational = adapter.OperationalStatus.ToString();
                ifc.macAddress = adapter.GetPhysicalAddress().ToString();
                // Keeps only the adapter's first IPv4 unicast address; adapters without one keep a
                // null ipAddress and are left out below.
                using (var uniAddress = adapter.GetIPProperties().UnicastAddresses.GetEnumerator())
                {
                    while(uniAddress.MoveNext())
                    {
                        UnicastIPAddressInformation unicast = uniAddress.Current;
                        if(unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            ifc.ipAddress = unicast.Address.ToString();
                            break;
                        }
                    }
                }
                if ((adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback) && (ifc.ipAddress != null))
                {
                    // Exact string match with the default address; if several adapters share it,
                    // the last one matched becomes the default.
                    if (ifc.ipAddress.CompareTo(defaultaddress.ToString()) == 0)
                    {
                        myDefaultIdx = j;
                    }
                    ourLogger.Debug("Adapter added=" + ifc.toString());
                    myInterfaces.Add(ifc);
                    j++;
                }
            }
        }
        public List<Adapter> getInterfaceList()
        {
            return myInterfaces;
        }
        public String getSelectedIpAddress()
        {
            String address;
            address = "";
            // With auto-detection on, the route to the current destination decides; a null result
            // (no destination set, or no route) drops through to the adapter list.
            if (Properties.getProperty(Properties.APP_KEY, "AutoDetectIP", true).toBool())
            {
                address = getBestIpAddress(myDestination);
                if (address != null)
                {
                    return address;
                }
            }
            if (myInterfaces.Count > 0)
            {
                int idx;
                // An out-of-range selection, including DEFAULT, falls back to myDefaultIdx. If no
                // adapter matched in init, that is still DEFAULT and no adapter address is used.
                idx = (mySelectedIdx < myInterfaces.Count) ? mySelectedIdx : myDefaultIdx;
                if (idx < myInterfaces.Count)
                {
                    address = myInterfaces[idx].ipAddress;
                }
            }
            return address;
        }
        /// <summary>
        /// Passing the default index or DEFAULT stores myDefaultIdx; any other index is stored only
        /// if it is below the list count, otherwise the previous selection stays.
        /// </summary>
        public void setSelectedInterface(int index)
        {
            if (index == myDefaultIdx || index == Network.DEFAULT)
            {
                ourLogger.Info("Default network adapter chosen");
                mySelectedIdx = myDefaultIdx;
            }
            else if (index < myInterfaces.Count)
            {
                ourLogger.Info("User chose network adapter=" + myInterfaces[index].toString());
                mySelectedIdx = index;
            }

        }
        public int getSelectedInterface()
        {
            return mySelectedIdx;
        }
        /// <summary>
        /// True for the default adapter's index and for the DEFAULT sentinel, the same two cases
        /// setSelectedInterface treats as choosing the default.
        /// </summary>
        public bool isDefault(int index)
        {
            return (myDefaultIdx == index) || (index == Network.DEFAULT);
        }
        /// <summary>
        /// The local IPv4 address the system's routing picks to reach the destination (no packet
        /// is sent); null when the destination is unknown or unreachable.
        /// </summary>
        public static String getBestIpAddress(String destination)
        {
            try
            {
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    // A null destination makes Connect throw ArgumentNullException, which the
                    // ArgumentException filter catches, so the method returns null.
                    socket.Connect(destination, 5060);
                    return ((IPEndPoint)socket.LocalEndPoint).Address.ToString();
                }
            }
            catch (Exception e) when (e is SocketException || e is ArgumentException)
            {
                ourLogger.Warn("No route to " + destination + ": " + e.Message);
                return null;
            }
        }
        public void setDestination(String destination)
        {
            myDestination = destination;
        }
        /// <summary>
        /// Precedence: in silent mode the context's unique id, then a non-empty stored
        /// SatMacAddress setting, then a scan of the adapters; returns an empty string when nothing
        /// qualifies.
        /// </summary>
        public static String getMacAddress()
        {
            if (MileTraContext.getSilentMode())
            {
                return MileTraContext.getUniqueId();
            }
            String macOld = Properties.getProperty(Properties.UI_KEY, "SatMacAddress", "").toString();
            if (!string.IsNullOrEmpty(macOld))
            {
                return macOld;
            }
            String realMAC = null;
           
            IPGlobalProperties adapterProperties = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in adapters)
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                String address = null;
                using (var uniAddress = properties.UnicastAddresses.GetEnumerator())
                {
                    while(uniAddress.MoveNext())
                    {
                        UnicastIPAddressInformation unicast = uniAddress.Current;
                        if(unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            address = unicast.Address.ToString();
                            break;
                        }
                    }
                }
                if ((adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback) && (address != null) && (address.CompareTo("127.0.0.1") != 0))
                {
                    PhysicalAddress temp = adapter.GetPhysicalAddress();
                    byte[] macBytes = temp.GetAddressBytes();

                    // At least two bytes are required because the check below reads macBytes[0]
                    // and macBytes[1].
                    if (macBytes!=null && macBytes.Length>1)
                    {
                        // A description naming one of these vendors ends the search at once,
                        // overriding any address chosen from earlier adapters.
                        if(adapter.Description.ToLower().Contains("intel") ||
                            adapter.Description.ToLower().Contains("marvell") ||
                            adapter.Description.ToLower().Contains("realtek") ||
                            adapter.Description.ToLower().Contains("broadcom") ||
                            adapter.Description.ToLower().Contains("3com"))
                        {
                            realMAC = adapter.GetPhysicalAddress().ToString();
                            ourLogger.Info("Found a physical MAC address=" + realMAC);
                            return realMAC;
                        }

                        // An address is flagged when its first byte is not 0x00 or its second is
                        // above 0x30, e.g. 02-... or 00-50-..., while 00-1A-... passes. A flagged
                        // address is taken only if nothing is chosen yet, but an unflagged one
                        // always replaces the current choice, so a later unflagged adapter wins
                        // over earlier ones.
                        if(macBytes[0]!=0x00 || macBytes[1]>0x30)
                        {
                            ourLogger.Info("Suspicious MAC address=" + temp.ToString());
                            if (realMAC != null)
                            {
                                continue;
                            }
                        }

                        realMAC = adapter.GetPhysicalAddress().ToString();
                    }
                }
            }
            ourLogger.Info("Selected MAC address="+ realMAC);
            return (realMAC != null) ? realMAC : "";
        }
        /// <summary>
        /// Snapshot of one adapter's properties taken during init; ipAddress holds its first IPv4
        /// address.
        /// </summary>
        public class Adapter
        {
            public String description;
            public String name;
            public String id;
            public String interfaceType;
            public String operational;
            public String macAddress;
            public String ipAddress;
            /// <summary>
            /// Description, IP and MAC, each followed by a space, for log lines; null fields print
            /// as empty text.
            /// </summary>
            public String toString()
            {
                System.Text.StringBuilder b = new System.Text.StringBuilder();
                b.Append(description + " ");
                b.Append(ipAddress + " ");
                b.Append(macAddress + " ");
                return b.ToString();
            }
        }

    }
}
