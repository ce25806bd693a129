/*
 * Base fields shared by each connection kind: link type, receive-thread flag, receive timeout and
 * response wait limits.
 */
namespace SydaLia.Parameters
{
    public abstract class ConnectionParams
    {
        public CONNECTION_TYPE connection_type;
        public bool hasReceiveThread;
        public int recievieTimeOut = 500;
        public long ResponseWaitInSeconds = 10;
        public long ResponseBufferWaitInSeconds = 5;
    }
}
