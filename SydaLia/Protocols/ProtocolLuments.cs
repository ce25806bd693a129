/*
 * Builds device command strings from the XML command table and parses device replies. Requests are
 * framed as "#command params\r", optionally with a device number as "#n@". Replies are expected as
 * "~nn@command params OK". parseData extracts the device number, command and comma-separated
 * parameters, and updates the handshake, security and login flags the connection polls. It then
 * maps the reply back to a command name through the XML parser and raises dataReceived.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SydaLia.Protocols
{
    public class ProtocolLuments : Protocol
    {
        public delegate void dataReceivedHandler(string[] data, string type, int kid);
        public event dataReceivedHandler dataReceived;

        public ProtocolLuments() : base()
        {
            this.data_type = DATA_TYPE.READ_LINE;
            this.byteLenght = 0;
            initProtocol(ProtocolName.PTeltavex);
        }

        /// <summary>
        /// Only requests get the "#" prefix and the carriage return; response templates come back
        /// bare for matching.
        /// </summary>
        public override string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            if (isRequest)
            {
                return "#" + xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
            }
            else
            {
                return xmlParser.GetCommand(commandName, isGet, isRequest);
            }
        }
        /// <summary>
        /// Uses the set request template: with template A and newvalue 5 the result is "#A 5\r".
        /// </summary>
        public override string GetSetCommand(string commandName, string newvalue)
        {
            return "#" + xmlParser.GetCommand(commandName, false, true) + " " + newvalue + "\r";
        }

        /// <summary>
        /// Parameters are joined with commas after one space, e.g. template A with {"1","2"} gives
        /// "#A 1,2\r".
        /// </summary>
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {

            string commandString = xmlParser.GetCommand(commandName, isGet, isRequest);

            if (parameterList == null || parameterList.Length == 0)
            {
                return "#" + commandString + "\r";
            }
            else
            {
                string parameters = "";
                for (int i = 0; i < parameterList.Length; i++)
                {
                    parameters = parameters + parameterList[i] + ",";
                }
                parameters = parameters.Substring(0, parameters.Length - 1);
                return "#" + commandString + " " + parameters + "\r";
            }
        }

        /// <summary>
        /// Same framing with the device number after "#": kid 3 gives "#3@A 1,2\r", with kid
        /// written unpadded.
        /// </summary>
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest, int kid)
        {

            string commandString = xmlParser.GetCommand(commandName, isGet, isRequest);

            if (parameterList == null || parameterList.Length == 0)
            {
                return "#"+ kid +"@" + commandString + "\r";
            }
            else
            {
                string parameters = "";
                for (int i = 0; i < parameterList.Length; i++)
                {
                    parameters = parameters + parameterList[i] + ",";
                }
                parameters = parameters.Substring(0, parameters.Length - 1);
                return "#" + kid + "@" +commandString + " " + parameters + "\r";
            }

        }


        public override string GetCommandResponse(string commandName, bool isGet)
        {
            if (isGet)
            {
                return xmlParser.GetCommand(commandName, isGet, false);
            }
            else
            {
                return xmlParser.GetCommand(commandName, isGet, false);
            }
        }
        /// <summary>
        /// expectedResponse is used as a regular expression. The result is the text after the match
        /// up to the first carriage return, or to the end if there is none. E.g. "~01@X 5\r" with
        /// "X " matches at 4 and yields "5". A match at position 0, no match, or a match ending the
        /// string gives an empty string.
        /// </summary>
        public override string parseResponse(string response, string expectedResponse)
        {
            int index = Utils.checkEquals(response, expectedResponse, 0);
            int indexEnd = index + expectedResponse.Length;
            if (index > 0 && indexEnd < response.Length)
            {
                int length = response.IndexOf("\r") - indexEnd;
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
            
            // A chunk holding several CRLF-separated lines is parsed line by line. Empty pieces,
            // such as the one after a trailing CRLF, return at the top.
            string[] datas = Regex.Split(data, "\r\n");
            if (datas.Length > 1)
            {
                foreach (string msg in datas)
                {
                    parseData(msg);
                }
                return;
            }
            
            
            Console.WriteLine("P3000:" + data);

            try
            {
                int kId = 1;
                try
                {
                    // The reply must carry "~dd@" starting at its first tilde; "~01@" gives device
                    // 1. Text with no tilde, or too short, throws and is dropped.
                    string kID = data.Substring(data.IndexOf('~'), 4);
                    if ((kID[0] == '~') && (kID[3] == '@'))
                    {
                        kID = kID.Substring(1, 2);
                        kId = int.Parse(kID);
                    }
                    else
                    {
                        return;
                    }
                }
                catch
                {
                    Console.WriteLine("NO P3K COMMAND");
                    return;
                }

                string type = "UNKNOWN";

                // Collapses double spaces so the split on spaces below keeps the command as the
                // first token.
                data = data.Replace("  ", " ");



                string[] splited1 = data.Split(' ');

                // Parameters are everything after the first space, split on commas and trimmed.
                // With no space, the array holds one empty string.
                string par = data.Contains(" ") ? data.Substring(data.IndexOf(' ')) : "";
                string[] parameters = par.Split(',');

                for (int i = 0; i < parameters.Length; i ++ )
                {
                    parameters[i] = parameters[i].Trim();
                }

                // A handshake reply from devices 1 to 8 sets the flag that ping polls.
                if (Utils.checkEquals(data, @"~0[1-8]@ OK", 0) >= 0)
                {
                    type = "HANDSHAKE";
                    handShakeReceived = true;
                }
                else
                {
                    try
                    {
                        // Strips a trailing OK from the last parameter: "~01@VOL 5 OK" gives
                        // {"5"}. If the last parameter is just "OK", the index -1 throws and the
                        // parameter is left as it is.
                        string last = parameters[parameters.Length-1];
                        string[] s =last.Split(' ');
                        if (s[s.Length-1] == "OK\r\n" || s[s.Length-1] == "OK\r" || s[s.Length - 1] == "OK")                        
                        {
                            parameters[parameters.Length - 1] = s[s.Length - 2];
                        }

                    }
                    catch
                    {
                    }
                }


                string command = "";
                // The command is the first token after "@": "~01@VOL" gives "VOL". Without "@" it
                // stays empty.
                int index = splited1[0].IndexOf("@");
                if (index >= 0)
                {
                    command = splited1[0].Substring(index + 1); //Remove "~0#@"
                }

                // Detect if security is ON/OFF/NONE
                if (Utils.checkEquals(command, "SECUR", 0) >= 0)
                {
                    // Security is ON only when the first parameter is ON. Otherwise OFF anywhere
                    // in the reply counts, and anything else resets it to NONE, which isSecure
                    // treats as no answer.
                    if (parameters[0].ToUpper() == "ON")
                    {
                        securityReceived = SECURITY.ON;
                    }
                    else if (data.ToUpper().Contains("OFF"))
                    {
                        securityReceived = SECURITY.OFF;
                    }
                    else
                    {
                        securityReceived = SECURITY.NONE;
                    }
                }

                // Detect if login is USER/ADMIN/NONE
                if (Utils.checkEquals(command, "LOGIN", 0) >= 0)
                {
                    // ADMIN is tested before USER, so a reply containing both gives ADMIN.
                    if (data.ToUpper().Contains("ADMIN"))
                    {
                        loginType = LOGIN.ADMIN;
                    }
                    else if (data.ToUpper().Contains("USER"))
                    {
                        loginType = LOGIN.USER;
                    }
                    else
                    {
                        loginType = LOGIN.NONE;
                    }
                }


                bool isGet = false;
                // If the bare command is not a known response, the lookup is retried with the
                // first two parameters appended.
                string com = GetXmlParser().FindCommandByResponse(command,ref isGet);
                if (string.IsNullOrEmpty(com) && parameters.Length > 1)
                {
                    com = GetXmlParser().FindCommandByResponse(command+" "+parameters[0]+","+parameters[1],ref isGet);
                }

                if (dataReceived != null)
                {
                    // Handshakes are reported by type name. Other replies carry the XML command
                    // name, which may be empty when no entry matched.
                    if (type == "HANDSHAKE")
                    {
                        dataReceived(parameters, type, kId);
                    }
                    else
                    {
                        dataReceived(parameters, com,kId);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        public override void parseData(ref byte[] data)
        {
        }

        public override byte[] handshake()
        {
            string commandHandshake = xmlParser.GetCommand("HANDSHAKE", true, true);
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes("#" + commandHandshake + "\r");
        }

        public override byte[] security()
        {
            string apSecurity = "#SECUR?\r";
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetBytes(apSecurity);
        }
    }


}
