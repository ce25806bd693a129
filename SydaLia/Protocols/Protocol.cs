/*
 * Defines the base that every protocol class extends: command builders, reply parsers, handshake
 * and security request bytes, and state the parsers update. initProtocol must run before any
 * command lookup. It creates the XML command table that GetXmlParser returns and that derived
 * classes read through xmlParser.
 */
namespace SydaLia.Protocols
{
    #region Protocol Abstract class

    public abstract class Protocol
    {
        public enum DATA_TYPE
        {
            READ_LINE,
            READ_BYTES
        }

        public enum LOGIN
        {
            NONE,
            USER,
            ADMIN
        }

        public enum SECURITY
        {
            NONE,
            ON,
            OFF
        }


        protected ProtocolXmlParser xmlParser;
        public ProtocolName protocol_name;

        public Protocol.DATA_TYPE data_type;
        /// <summary>
        /// Each derived constructor overwrites this: 4 for Protocol2000, 0 for the text protocols.
        /// </summary>
        public int byteLenght = 4;
        /// <summary>
        /// Set to true by a parser when it recognises a handshake reply. Nothing here clears it.
        /// </summary>
        public bool handShakeReceived = false;

        /// <summary>
        /// Updated by Protocol3000 from SECUR replies.
        /// </summary>
        public Protocol.SECURITY securityReceived = SECURITY.NONE;
        public Protocol.LOGIN loginType = LOGIN.NONE;

        public abstract string GetCommandResponse(string commandName, bool isGet);

        public abstract string GetCommand(string commandName, bool isGet, bool isRequest);

        public abstract string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest);

        public abstract string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest,
            int kid);

        public abstract string GetSetCommand(string commandName, string newvalue);

        public abstract void parseData(string data);
        public abstract string parseResponse(string response, string expectedResponse);

        public abstract void parseData(ref byte[] data);

        public abstract byte[] handshake();

        public abstract byte[] security();

        public ProtocolXmlParser GetXmlParser()
        {
            return xmlParser;
        }

        /// <summary>
        /// Replaces any previously loaded command table.
        /// </summary>
        public void initProtocol(ProtocolName filename)
        {
            xmlParser = new ProtocolXmlParser(filename);
        }
    }

    #endregion
}
