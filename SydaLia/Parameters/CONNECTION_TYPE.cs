/*
 * Defines four connection transport kinds: UDP, TCP, USB and serial.
 */
using SydaLia.Protocols;

namespace SydaLia.Parameters
{
    public enum CONNECTION_TYPE
    {
        UDP, TCP, USB, SERIAL
    }

}
