/*
 * Builds request strings and parses replies for a text protocol whose commands come from an XML
 * command table loaded through initProtocol. Requests end with a carriage return, and any
 * parameters are separated by spaces. The byte parser cuts the buffer at the last '>' prompt,
 * leaves the tail in the caller's array, splits the text on "\r\n>" and feeds each line to
 * parseData(string). That method normalises a line and looks up its first three tokens as a
 * response in the table. It sets handShakeReceived for HANDSHAKE and raises dataReceived with the
 * tokens and the command id it found.
 */
using System;
using System.Text.RegularExpressions;

namespace SydaLia.Protocols
{
    public class PTeltavexNative : Protocol
    {
        public delegate void dataReceivedHandler(string[] data, string type, int kid);

        /// <summary>
        /// Raised once per parsed line. The kid argument is always 1 in this class, and the type is
        /// the matched command id, or empty when no table response matched.
        /// </summary>
        public event dataReceivedHandler dataReceived;

        /// <summary>
        /// Uses the PTeltavex747 command table by default. A byteLenght of 0 pairs with READ_BYTES
        /// for this text-over-bytes format.
        /// </summary>
        public PTeltavexNative()
        {
            data_type = DATA_TYPE.READ_BYTES;
            byteLenght = 0;
            initProtocol(ProtocolName.PTeltavex747);
        }

        /// <summary>
        /// Same setup as the default constructor, but the command table is chosen by protocolName.
        /// </summary>
        public PTeltavexNative(ProtocolName protocolName)
        {
            data_type = DATA_TYPE.READ_BYTES;
            byteLenght = 0;
            initProtocol(protocolName);
        }

        #region Create Commands

        public override string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            // Only request text gets the trailing "\r". Response patterns are returned bare so
            // they can be compared with incoming text.
            if (isRequest)
            {
                return xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
            }
            return xmlParser.GetCommand(commandName, isGet, isRequest);
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            // Always uses the Set request. For example, a Set request "CMD" with newvalue "5"
            // gives "CMD 5\r".
            return xmlParser.GetCommand(commandName, false, true) + " " + newvalue + "\r";
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {
            var cmd = xmlParser.GetCommand(commandName, isGet, isRequest);
            if (parameterList == null || parameterList.Length == 0)
            {
                return cmd + "\r";
            }
            var pars = "";
            for (var index = 0; index < parameterList.Length; index++)
            {
                pars += parameterList[index] + " ";
            }
            // Drops the trailing space left by the loop. For example, ["1","2"] gives "1 2", and
            // the method returns "CMD 1 2\r".
            pars = pars.Substring(0, pars.Length - 1);
            return cmd + " " + pars + "\r";
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest,
            int kid)
        {
            // kid does not appear in the result, so this returns the same text as the
            // four-argument overload.
            var cmd = xmlParser.GetCommand(commandName, isGet, isRequest);
            if (parameterList == null || parameterList.Length == 0)
            {
                return cmd + "\r";
            }
            var pars = "";
            for (var index = 0; index < parameterList.Length; index++)
            {
                pars += parameterList[index] + " ";
            }
            pars = pars.Substring(0, pars.Length - 1);
            return cmd + " " + pars + "\r";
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
            // Using the position returned by Utils.checkEquals, this returns the text just past
            // expectedResponse, up to the first "\r". A position of 0 or below, or a match that
            // ends at the end of the string, gives an empty string.
            var index = Utils.checkEquals(response, expectedResponse, 0);
            var indexEnd = index + expectedResponse.Length;
            if (index > 0 && indexEnd < response.Length)
            {
                // If "\r" is missing, or lies before the match end, length goes negative and the
                // rest of the string is taken instead. For example, with indexEnd 5 and "\r" at 9,
                // the result is Substring(5, 4).
                var length = response.IndexOf("\r") - indexEnd;
                if (length < 0)
                {
                    length = response.Length - indexEnd;
                }
                return response.Substring(indexEnd, length);
            }
            return string.Empty;
        }

        public override void parseData(string data)
        {
            if (data == "")
            {
                return;
            }
            // Lines with neither a "Z" reply marker nor "ERR" are dropped without raising
            // anything.
            if (data.IndexOf("Z") == -1 && data.IndexOf("ERR") == -1)
            {
                return;
            }
            if (data.IndexOf("Z") >= 0)
            {
                // Anything before the first "Z" is discarded, so the reply starts at the marker.
                data = data.Substring(data.IndexOf("Z"));
            }
            Console.WriteLine("PTeltavexNative:" + data);
            try
            {
                var kid = 1;
                var type = "UNKNOWN";
                // Collapses double spaces in a single pass. Runs of three or more spaces can still
                // leave empty tokens after the split.
                data = data.Replace("  ", " ");
                data = data.Replace(">", "");
                var split = data.Split(' ');
                for (var i = 0; i < split.Length; i++)
                {
                    split[i] = split[i].Trim();
                }
                // The first three tokens form the lookup key. A line with fewer than three tokens
                // throws here, and the empty catch drops it.
                var responseTocheck = split[0] + " " + split[1] + " " + split[2];
                if (split[0].Equals("Y"))
                {
                    // A reply starting with "Y" is looked up as if it began with "Z", so both
                    // prefixes map to the same table entry.
                    responseTocheck = "Z " + split[1] + " " + split[2];
                }
                var isGet = false;
                var cmd = GetXmlParser().FindCommandByResponse(responseTocheck, ref isGet);
                if (cmd == "HANDSHAKE")
                {
                    handShakeReceived = true;
                }

                if (dataReceived != null)
                {
                    // type is never changed from "UNKNOWN" in this method, so the else branch runs
                    // and handlers receive cmd as the type.
                    if (type == "HANDSHAKE")
                    {
                        dataReceived(split, type, kid);
                    }
                    else
                    {
                        dataReceived(split, cmd, kid);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override void parseData(ref byte[] data)
        {
            try
            {
                if (data.Length == 0)
                {
                    return;
                }
                var s = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
                // The last '>' prompt marks where complete replies end. When there is none, the
                // last byte's index is used instead.
                var lastIndex = s.LastIndexOf(">");
                if (lastIndex == -1)
                {
                    lastIndex = s.Length - 1;
                }
                // Parsing starts at whichever of the first "Y" or first "Z" comes earlier.
                var startIndex = s.IndexOf("Y");
                if (startIndex == -1 || (s.IndexOf("Z") >= 0 && s.IndexOf("Z") < startIndex))
                {
                    startIndex = s.IndexOf("Z");
                }
                if (lastIndex < 0 || startIndex < 0)
                {
                    return;
                }
                // Replaces the caller's buffer with the bytes from the last '>' to the end. For
                // example, 20 bytes with the last '>' at 15 leave a 5-byte array.
                var newdata = new byte[data.Length - lastIndex];
                Array.Copy(data, lastIndex, newdata, 0, data.Length - lastIndex);
                data = newdata;
                // Takes the text from the start marker up to, but not including, the last '>'. If
                // the start lies past that point, Substring throws and the empty catch ends the
                // call.
                s = s.Substring(startIndex, lastIndex - startIndex);
                var lines = Regex.Split(s, "\r\n>");
                if (lines.Length > 0)
                {
                    foreach (var line in lines)
                    {
                        parseData(line);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override byte[] handshake()
        {
            // The HANDSHAKE Get request from the table, terminated with "\r" and ASCII-encoded.
            var hand = xmlParser.GetCommand("HANDSHAKE", true, true);
            var te = new System.Text.ASCIIEncoding();
            return te.GetBytes(hand + "\r");
        }

        public override byte[] security()
        {
            // A fixed security query, sent without any table lookup.
            var sec = "#SECUR?\r";
            var te = new System.Text.UTF8Encoding();
            return te.GetBytes(sec);
        }

        #endregion
    }
}
