/*
 * A text protocol whose requests start with "#", may carry a "kid@" prefix and end with "\r", with
 * parameters separated by commas. Replies arrive as lines through parseData(string). It splits
 * multi-line input and requires a "~NN@" prefix, from which it takes the two-digit kid. It splits
 * the parameters after the first space on commas and strips a trailing OK. It updates handshake,
 * security and login state, then raises dataReceived with the command id found by matching the
 * text after '@' against the table's responses.
 */
using System;
using System.Text.RegularExpressions;

namespace SydaLia.Protocols
{
    public class Protocol3000 : Protocol
    {
        public delegate void dataReceivedHandler(string[] data, string type, int kid);

        public event dataReceivedHandler dataReceived;

        public Protocol3000()
        {
            // Replies are consumed as lines of text, so byteLenght is 0.
            data_type = DATA_TYPE.READ_LINE;
            byteLenght = 0;
            initProtocol(ProtocolName.P3000);
        }

        #region Create Commands

        public override string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            // Only requests get "#" and "\r". Response patterns stay bare for comparison with
            // reply text.
            if (isRequest)
            {
                return "#" + xmlParser.GetCommand(commandName, isGet, isRequest) + "\r";
            }
            return xmlParser.GetCommand(commandName, isGet, isRequest);
        }

        public override string GetSetCommand(string commandName, string newvalue)
        {
            return "#" + xmlParser.GetCommand(commandName, false, true) + " " + newvalue + "\r";
        }

        /// <summary>
        /// Joins the parameters with commas. For example, ["1","2"] gives "#CMD 1,2\r".
        /// </summary>
        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest)
        {
            var cmd = xmlParser.GetCommand(commandName, isGet, isRequest);
            if (parameterList == null || parameterList.Length == 0)
            {
                return "#" + cmd + "\r";
            }
            var pars = "";
            for (var index = 0; index < parameterList.Length; index++)
            {
                pars += parameterList[index] + ",";
            }
            pars = pars.Substring(0, pars.Length - 1);
            return "#" + cmd + " " + pars + "\r";
        }

        public override string GetCommand(string commandName, string[] parameterList, bool isGet, bool isRequest,
            int kid)
        {
            // kid is written in plain decimal with no padding. For example, kid 3 with ["1"] gives
            // "#3@CMD 1\r".
            var cmd = xmlParser.GetCommand(commandName, isGet, isRequest);
            if (parameterList == null || parameterList.Length == 0)
            {
                return "#" + kid + "@" + cmd + "\r";
            }
            var pars = "";
            for (var index = 0; index < parameterList.Length; index++)
            {
                pars += parameterList[index] + ",";
            }
            pars = pars.Substring(0, pars.Length - 1);
            return "#" + kid + "@" + cmd + " " + pars + "\r";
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
            // Returns the text after expectedResponse up to the first "\r", or to the end when
            // "\r" is missing or lies before the match end. A position of 0 or below gives an
            // empty string.
            var index = Utils.checkEquals(response, expectedResponse, 0);
            var indexEnd = index + expectedResponse.Length;
            if (index > 0 && indexEnd < response.Length)
            {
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
            // Multi-line input is split, and each piece is parsed again by recursion. Empty pieces
            // stop at the empty-string check.
            var multipleLines = Regex.Split(data, "\r\n");
            if (multipleLines.Length > 1)
            {
                foreach (var line in multipleLines)
                {
                    parseData(line);
                }
            }
            else
            {
                Console.WriteLine("P3K[" + data + "]");
                try
                {
                    var kid = 1;
                    try
                    {
                        // Text before the first '~' is ignored, and a line without '~' is dropped
                        // silently.
                        var indexKid = data.IndexOf('~');
                        if (indexKid < 0)
                        {
                            return;
                        }
                        // The four characters from '~' must be '~', two digits and '@'. For
                        // example, "~01@" gives kid 1. Too few characters or non-digits throw into
                        // the catch below, which logs and returns.
                        var kidTest = data.Substring(indexKid, 4);
                        if (kidTest[0] == '~' && kidTest[3] == '@')
                        {
                            kidTest = kidTest.Substring(1, 2);
                            kid = int.Parse(kidTest);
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
                    var type = "UNKNOWN";
                    data = data.Replace("  ", " ");
                    data = data.Replace("\r", "");
                    // split[0] holds the "~NN@CMD" token, which is later used to extract the
                    // command name.
                    var split = data.Split(' ');
                    var indexFirstSpace = data.IndexOf(' ');
                    var dataRemoveCommand = data;
                    if (indexFirstSpace > 0)
                    {
                        // Parameters are everything after the first space. For example, "~01@CMD
                        // 1,2 OK" gives " 1,2 OK", which splits into ["1", "2 OK"].
                        dataRemoveCommand = data.Substring(indexFirstSpace);
                    }
                    var splitNoCommand = dataRemoveCommand.Split(',');
                    for (var i = 0; i < splitNoCommand.Length; i++)
                    {
                        splitNoCommand[i] = splitNoCommand[i].Trim();
                    }
                    // A reply matching the pattern "~0[1-8]@ OK" is treated as the handshake. In
                    // that case the parameters keep any OK text.
                    if (Utils.checkEquals(data, "~0[1-8]@ OK", 0) >= 0)
                    {
                        try
                        {
                            int.Parse(data.Substring(2, 1));
                        }
                        catch
                        {
                            // ignored
                        }
                        type = "HANDSHAKE";
                        handShakeReceived = true;
                    }
                    else
                    {
                        try
                        {
                            // Trailing OK removal: "2 OK" becomes "2". When the last parameter is
                            // only "OK", the index ed.Length - 2 is -1, the catch swallows the
                            // error and "OK" is kept.
                            var endString = splitNoCommand[splitNoCommand.Length - 1];
                            var ed = endString.Split(' ');
                            if (ed[ed.Length - 1] == "OK\r\n" || ed[ed.Length - 1] == "OK\r" || ed[ed.Length - 1] == "OK")
                            {
                                splitNoCommand[splitNoCommand.Length - 1] = ed[ed.Length - 2];
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }

                    var cmdResp = "";
                    // cmdResp is the text after '@' in the first token. For example, "~01@CMD"
                    // gives "CMD".
                    var temp = split[0].IndexOf("@");
                    if (temp >= 0)
                    {
                        cmdResp = split[0].Substring(temp + 1);
                    }
                    // "ON" is checked exactly in the first parameter, but "OFF" anywhere in the
                    // line. Any other SECUR reply resets the state to NONE.
                    if (Utils.checkEquals(cmdResp, "SECUR", 0) >= 0)
                    {
                        if (splitNoCommand[0].ToUpper() == "ON")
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
                    if (Utils.checkEquals(cmdResp, "LOGIN", 0) >= 0)
                    {
                        // "ADMIN" is tested before "USER", so a line containing both sets ADMIN.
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
                    var isGet = false;
                    // cmd is empty when no Get or Set response in the table equals cmdResp.
                    var cmd = GetXmlParser().FindCommandByResponse(cmdResp, ref isGet);
                    if (dataReceived != null)
                    {
                        if (type == "HANDSHAKE")
                        {
                            dataReceived(splitNoCommand, type, kid);
                        }
                        else
                        {
                            dataReceived(splitNoCommand, cmd, kid);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Empty: this protocol does not parse byte buffers.
        /// </summary>
        public override void parseData(ref byte[] data)
        {
        }

        public override byte[] handshake()
        {
            var hand = xmlParser.GetCommand("HANDSHAKE", true, true);
            var te = new System.Text.ASCIIEncoding();
            // "#" plus the table's HANDSHAKE Get request plus "\r", ASCII-encoded.
            return te.GetBytes("#" + hand + "\r");
        }

        public override byte[] security()
        {
            var sec = "#SECUR?\r";
            var te = new System.Text.UTF8Encoding();
            return te.GetBytes(sec);
        }

        #endregion
    }
}
