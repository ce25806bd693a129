/*
 * Enumerates protocol names; UNKNOWN is first, so it is the default value.
 */
namespace SydaLia.Protocols
{
    public enum ProtocolName
    {
        UNKNOWN,
        P3000,
        P2000,
        PTeltavex,
        PTeltavex747,
        PTeltavex728
    }
}
