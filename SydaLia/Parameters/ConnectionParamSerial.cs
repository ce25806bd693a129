/*
 * Holds the serial line settings Connect passes to SerialPort, defaulting to COM1, 115200 baud, 8
 * data bits, one stop bit.
 */
using SydaLia.Protocols;
using System.IO.Ports;

namespace SydaLia.Parameters
{
    public class ConnectionParamSerial : ConnectionParams
    {
        public Parity parity;
        public string Port = "COM1";
        public int baud = 115200;
        public int dataSize = 8;
        public StopBits stopBits = StopBits.One;
    }
}
