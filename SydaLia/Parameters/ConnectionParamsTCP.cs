/*
 * TCP connection settings that add a target IP address and port.
 */
using System.Net;

namespace SydaLia.Parameters
{
    public class ConnectionParamsTCP : ConnectionParams
    {
        public IPAddress ipAddress = IPAddress.Parse("192.168.1.39");
        public int port = 5000;
    }
}
