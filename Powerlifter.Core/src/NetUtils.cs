using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Java.Lang.Reflect;
using Java.Lang;

namespace Powerlifter
{
    /// <summary>
    /// Utilitare de retea.
    /// </summary>
    public static class NetUtils
    {
        /// <summary>
        /// Fixed datagram that GetNetBiosName sends unchanged to UDP port 137.
        /// </summary>
        private static byte[] NetBiosNameRequest = new byte[] { 0x80, 0x94, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x20, 0x43, 0x4B, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41,
            0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x41, 0x00, 0x00, 0x21,
            0x00, 0x01 };

        /// <summary>
        /// Disconnect a client.
        /// </summary>
        /// <param name="client">Socket for client to disconnect.</param>
        /// <remarks>Socket exceptions thrown by <see cref="Socket.Disconnect(bool)"/> or <see cref="Socket.Shutdown(SocketShutdown)"/>
        /// are caught, but an exception is not thrown to caller.</remarks>
        public static void DisconnectClient(Socket client)
        {
            if (client.Connected)
            {
                try
                {
                    client.Disconnect(false);
                }
                catch (SocketException)
                {
                }
            }
            try
            {
                client.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            client.Close();
        }

        /// <summary>
        /// Returneaza numele masinii.
        /// </summary>
        /// <returns>Numele masinii.</returns>
        public static string GetMachineName()
        {
            Java.Lang.Reflect.Method method = Class.ForName("android.os.Build").GetDeclaredMethod("getString", Class.FromType(typeof(Java.Lang.String)));
            // The method is found with GetDeclaredMethod, so Accessible is set to let Invoke call
            // it even when it is not public. The null target means a static call.
            method.Accessible = true;
            // Falls back to Environment.MachineName when the property lookup returns null.
            return method.Invoke(null, (Java.Lang.Object)"net.hostname")?.ToString() ?? Environment.MachineName;
        }
        /// <summary>
        /// Return a machine LAN address.
        /// </summary>
        /// <returns>An <see cref="IPAddress"/> containing a LAN IP address
        /// if available, <see cref="System.Net.IPAddress.Loopback"/> otherwise.</returns>
        public static IPAddress GetMachineLocalIP()
        {
            try
            {
                foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    // Only IPv4 addresses count, and loopback is excluded, so the first private or
                    // link-local address in DNS order wins.
                    if ((ip.AddressFamily == AddressFamily.InterNetwork) && IsLocalIP(ip, true))
                    {
                        return ip;
                    }
                }
                return IPAddress.Loopback;
            }
            catch (SocketException)
            {
                return IPAddress.Loopback;
            }
        }

        /// <summary>
        /// Returneaza adresa IP publica a masinii.
        /// </summary>
        /// <returns>Adresa publica ca <see cref="IPAddress"/>
        /// if available, <b>null</b> otherwise.</returns>
        public static IPAddress GetMachinePublicIP()
        {
            try
            {
                foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    // Public here means anything IsLocalIP rejects; 127.x is local and so never
                    // returned.
                    if ((ip.AddressFamily == AddressFamily.InterNetwork) && IsPublicIP(ip))
                    {
                        return ip;
                    }
                }
                return null;
            }
            catch (SocketException)
            {
                return null;
            }
        }

        /// <summary>
        /// Verifica daca IP-ul apartine masinii curente.
        /// </summary>
        /// <param name="ip">Ip-ul de verificat.</param>
        /// <returns><b>true</b> daca ip-ul apartine masinii, altfel <b>false</b>.</returns>
        public static bool IsMachineIP(IPAddress ip)
        {
            if (ip == null)
            {
                throw new ArgumentNullException("ip");
            }
            // Any address whose first byte is 127 counts without a DNS lookup, e.g. 127.0.0.2.
            if (ip.GetAddressBytes()[0] == 127)
            {
                return true;
            }
            try
            {
                IPAddress[] addresses = Dns.GetHostEntry(GetMachineName() ?? Dns.GetHostName()).AddressList;
                foreach (IPAddress address in addresses)
                {
                    if (address.Equals(ip))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Verifica daca un nume de host apartine masinii curente.
        /// </summary>
        /// <param name="name">Numele host-ului.</param>
        /// <returns>True daca hostul apartine masinii curente, altfel false.</returns>
        public static bool IsMachineName(string name)
        {
            if (Strings.IsEmpty(name))
            {
                throw new ArgumentException("Name is null or empty!", "name");
            }
            // All name comparisons ignore case.
            if (string.Compare(name, "localhost", true) == 0)
            {
                return true;
            }
            if (string.Compare(name, GetMachineName(), true) == 0)
            {
                return true;
            }
            if (string.Compare(name, Dns.GetHostName(), true) == 0)
            {
                return true;
            }
            try
            {
                // Resolves the name and accepts it if any of its addresses belongs to this
                // machine. A name resolving to 127.x therefore counts.
                IPAddress[] addresses = Dns.GetHostEntry(name).AddressList;
                foreach (IPAddress address in addresses)
                {
                    if (IsMachineIP(address))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Verifica daca un IP e local.
        /// </summary>
        /// <param name="ip"><see cref="IPAddress"/> to check.</param>
        /// <returns><b>true</b> daca IP-ul e local, altfel <b>false</b>.</returns>
        public static bool IsLocalIP(IPAddress ip)
        {
            return IsLocalIP(ip, false);
        }

        private static bool IsLocalIP(IPAddress ip, bool excludeLoopback)
        {
            if (ip == null)
            {
                throw new ArgumentNullException("ip");
            }
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                byte[] f = ip.GetAddressBytes();
                byte f1 = f[0];
                byte f2 = f[1];
                byte f3 = f[2];
                byte f4 = f[3];
                if ((f1 == 10) && (f2 >= 0) && (f2 <= 255) && (f3 >= 0) && (f3 <= 255) && (f4 >= 0) && (f4 <= 255))
                {
                    return true;
                }
                if ((f1 == 172) && (f2 >= 16) && (f2 <= 31) && (f3 >= 0) && (f3 <= 255) && (f4 >= 0) && (f4 <= 255))
                {
                    return true;
                }
                if ((f1 == 192) && (f2 == 168) && (f3 >= 0) && (f3 <= 255) && (f4 >= 0) && (f4 <= 255))
                {
                    return true;
                }
                // Link-local 169.254.x.x counts as local even when loopback is excluded.
                if ((f1 == 169) && (f2 == 254))
                {
                    return true;
                }
                if ((f1 == 127) && !excludeLoopback)
                {
                    return true;
                }
            }
            else if (ip.AddressFamily == AddressFamily.InterNetworkV6)
            {
                if (ip.IsIPv6LinkLocal || ip.IsIPv6SiteLocal)
                {
                    return true;
                }
                if (ip.Equals(IPAddress.IPv6Loopback) && !excludeLoopback)
                {
                    return true;
                }
            }
            // Address families other than IPv4 and IPv6 are never local.
            return false;
        }

        /// <summary>
        /// Verifica daca un IP dat ca string e local.
        /// </summary>
        /// <param name="ip">IP-ul ca string de verificat.</param>
        /// <returns>True daca IP-ul e local.</returns>
        public static bool IsLocalIP(string ip)
        {
            // IPAddress.Parse throws on null or malformed input rather than returning false.
            return IsLocalIP(IPAddress.Parse(ip));
        }

        /// <summary>
        /// Verifica daca un IP e public.
        /// </summary>
        /// <param name="ip"><see cref="IPAddress"/> to check.</param>
        /// <returns><b>true</b> daca nu e local, altfel <b>false</b>.</returns>
        public static bool IsPublicIP(IPAddress ip)
        {
            // Anything not matched by IsLocalIP is treated as public, including multicast
            // addresses such as 224.0.0.1.
            return !IsLocalIP(ip);
        }

        /// <summary>
        /// Verifica daca un IP dat ca string e public.
        /// </summary>
        /// <param name="ip">IP-ul ca string de verificat.</param>
        /// <returns><b>true</b> daca nu e local, altfel <b>false</b>.</returns>
        public static bool IsPublicIP(string ip)
        {
            return !IsLocalIP(ip);
        }

        /// <summary>
        /// Returneaza un <see cref="IPAddress"/> dintr-un string.
        /// </summary>
        /// <param name="value">Ip-ul sau hostname.</param>
        /// <returns>Instanta <see cref="IPAddress"/> rezultata.</returns>
        public static IPAddress GetIPAddress(string value)
        {
            return GetIPAddress(value, true);
        }

        /// <summary>
        /// Returneaza un <see cref="IPAddress"/> dintr-un string.
        /// </summary>
        /// <param name="value">IP-ul ca string sau hostname.</param>
        /// <param name="allowIPv6">Daca sunt permise adrese IPv6.</param>
        /// <returns>Instanta <see cref="IPAddress"/> la succes, altfel
        /// <b>null</b>.</returns>
        public static IPAddress GetIPAddress(string value, bool allowIPv6)
        {
            IPAddress ip = null;
            // A literal address is returned as parsed, whatever its family, even when allowIPv6 is
            // false.
            if (IPAddress.TryParse(value, out ip))
            {
                return ip;
            }
            if (allowIPv6)
            {
                // Takes the first resolved address of any family. A DNS failure is not caught
                // here.
                IPHostEntry entry = Dns.GetHostEntry(value);
                return entry.AddressList[0];
            }
            IPHostEntry ipHost = Dns.GetHostEntry(value);
            foreach (IPAddress tmpIP in ipHost.AddressList)
            {
                // For IPv4 entries the IPv6 checks are false, so the first non-IPv6 entry wins. A
                // name that resolves only to IPv6 gives null.
                if (((tmpIP.AddressFamily != AddressFamily.InterNetworkV6) && !tmpIP.IsIPv6LinkLocal) && (!tmpIP.IsIPv6Multicast && !tmpIP.IsIPv6SiteLocal))
                {
                    return tmpIP;
                }
            }
            return null;
        }

        /// <summary>
        /// Schimba un IP in familia <see cref="AddressFamily"/> data.
        /// </summary>
        /// <param name="ip">IP-ul de schimbat.</param>
        /// <param name="targetFamily">Familia dorita.</param>
        /// <returns>IP-ul schimbat, sau <b>null</b> daca nu exista o adresa in familia dorita.</returns>
        public static IPAddress TranslateIP(IPAddress ip, AddressFamily targetFamily)
        {
            if (ip.AddressFamily == targetFamily)
            {
                return ip;
            }
            // Resolves the address to its host entry and picks the first address in the target
            // family.
            IPHostEntry entry = Dns.GetHostEntry(ip);
            foreach (IPAddress currIP in entry.AddressList)
            {
                if (currIP.AddressFamily == targetFamily)
                {
                    return currIP;
                }
            }
            return null;
        }

        /// <summary>
        /// Returneaza numele NetBIOS pentru un IP dat.
        /// </summary>
        /// <param name="ip"><see cref="IPAddress"/> de interogat.</param>
        /// <returns>Numele NetBIOS, sau <b>null</b> daca nu se primeste raspuns.</returns>
        public static string GetNetBiosName(IPAddress ip)
        {
            byte[] receiveBuffer = new byte[1024];
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // The timeout is in milliseconds. Without it, ReceiveFrom would wait indefinitely for
            // a host that never answers.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);
            EndPoint remoteEP = new IPEndPoint(ip, 137);
            IPEndPoint localEP = new IPEndPoint(IPAddress.Any, 0);
            socket.Bind(localEP);
            socket.SendTo(NetBiosNameRequest, remoteEP);
            try
            {
                int receiveBytes = socket.ReceiveFrom(receiveBuffer, ref remoteEP);
                // Replies shorter than 90 bytes cannot hold the 16 name bytes read at offset 57,
                // so they yield null.
                if (receiveBytes < 90)
                {
                    return null;
                }
                // The name is taken from 16 bytes starting at offset 57, a trailing NUL is
                // dropped, and then it is trimmed.
                string netBiosName = Strings.WhitespacesToSpaces(Encoding.ASCII.GetString(receiveBuffer, 57, 16));
                if (netBiosName[netBiosName.Length - 1] == 0)
                {
                    netBiosName = netBiosName.Substring(0, netBiosName.Length - 1);
                }
                return netBiosName.Trim();
            }
            catch
            {
            }
            return null;
        }
    }
}
