/*
 * A protocol variant that wraps table commands in "#" and "\r" and reads incoming binary packets
 * only for a kid value. Its parameter-list builders return empty strings and its text parser does
 * nothing, so only the plain and set command forms and the byte parser produce output.
 * parseData(ref byte[]) takes the fourth byte minus 128 as kid and raises dataReceived with a
 * fixed single-item array.
 */
using System;

namespace SydaLia.Protocols
{
    public class Protocol2000 : Protocol
    {
        public delegate void dataReceivedHandler(string[] data, string type, int kid);

        public event dataReceivedHandler dataReceived;

        public Protocol2000()
        {
            data_type = DATA_TYPE.READ_BYTES;
            // Four bytes per packet, read as raw bytes rather than lines.
            byteLenght = 4;
            initProtocol(ProtocolName.P2000);
        }

        public override string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            // Unlike the text protocols, "#" and "\r" are added here even when a response pattern
            // is requested.
            return "#" + xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            return "#" + xmlParser.GetCommand(commandName, false, true) + " " + newvalue + "\r";
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {
            return string.Empty;
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest,
            int kid)
        {
            return string.Empty;
        }

        public override string GetCommandResponse(string commandName, bool isGet)
        {
            if (isGet)
            {
                return xmlParser.GetCommand(commandName, isGet, false);
            }
            return xmlParser.GetCommand(commandName, isGet, false);
        }

        public override string parseResponse(string response, string expectedResponse)
        {
            // Compares the text before the first space with expectedResponse and returns the
            // remainder, including its leading space. For example, "ABC 12" with expected "ABC"
            // gives " 12". No space, or a space at position 0, gives an empty string.
            var index = response.IndexOf(" ");
            if (index < 1)
            {
                return string.Empty;
            }
            if (response.Substring(0, index).Equals(expectedResponse))
            {
                return response.Substring(index);
            }
            return string.Empty;
        }

        public override void parseData(string data)
        {
        }

        public override void parseData(ref byte[] data)
        {
            var kid = 0;
            var type = "UNKNOWN";
            // For example, a fourth byte of 129 gives kid 1. A buffer shorter than four bytes
            // throws, because there is no catch here. The caller's array is left unchanged.
            kid = data[3] - 128;
            var ret = new[] {"P2k"};
            if (dataReceived != null)
            {
                dataReceived(ret, type, kid);
            }
        }

        public override byte[] handshake()
        {
            // The handshake and security requests are the same bare "#\r".
            var hand = "#\r";
            var te = new System.Text.UTF8Encoding();
            return te.GetBytes(hand);
        }

        public override byte[] security()
        {
            var sec = "#\r";
            var te = new System.Text.UTF8Encoding();
            return te.GetBytes(sec);
        }
    }
}
