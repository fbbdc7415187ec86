/*
 * Reports the MAC and IPv4 address of the first network interface that is up and not loopback, in
 * the order GetAllNetworkInterfaces lists them. Both methods return an empty string when no such
 * interface exists.
 */
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MedicalInsurance.Common
{
    /// <summary>
    /// 本机信息：取第一个已启用且非回环的网卡
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 获取MAC地址，格式如 00-1A-2B-3C-4D-5E；没有网卡时为""
        /// </summary>
        public string GetMAC()
        {
            NetworkInterface nic = getNetworkInterface();
            if (nic == null)
            {
                return "";
            }
            // Each address byte becomes two uppercase hex digits joined by '-', so six bytes give
            // a 17-character string.
            return string.Join("-", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// 获取IPv4地址；没有时为""
        /// </summary>
        public string GetIP()
        {
            NetworkInterface nic = getNetworkInterface();
            if (nic == null)
            {
                return "";
            }
            // Only IPv4 addresses count, so an interface that has only IPv6 addresses yields an
            // empty string.
            UnicastIPAddressInformation ip = nic.GetIPProperties().UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            return ip == null ? "" : ip.Address.ToString();
        }

        private NetworkInterface getNetworkInterface()
        {
            return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        }
    }
}
