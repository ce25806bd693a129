/*
 * UDP connection settings that add a target IP address and port to the shared base fields.
 */
using System.Net;
using System.Net.Sockets;

namespace SydaLia.Parameters
{
    public class ConnectionParamsUDP : ConnectionParams
    {
        public IPAddress ipAddress = IPAddress.Parse("192.168.1.39");
        public int port = 50000;
    }
}
