/*
 * Tests ProtocolXmlParser lookups and the three protocol classes. The protocol tests check how
 * each class turns a command id into request text and how it turns device answers into
 * dataReceived events. Cmd builds one command entry and Use puts a parser over a given command
 * table into a protocol instance. Each test builds its own table, so no state is shared between
 * tests.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using SydaLia.Protocols;
using Xunit;

namespace VP728.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Name is set to the id, and the four strings fill the get and set request and response.
        /// An empty string marks a direction the command lacks, as MUTE has no get.
        /// </summary>
        static ProtocolXmlFile.Command Cmd(string id, string group, string getReq, string getRes, string setReq, string setRes)
        {
            var c = new ProtocolXmlFile.Command { Id = id, GroupId = group, Name = id };
            c.Get.Request = getReq; c.Get.Response = getRes;
            c.Set.Request = setReq; c.Set.Response = setRes;
            return c;
        }

        /// <summary>
        /// The parser goes into the private instance field xmlParser declared on Protocol. If that
        /// field were renamed, GetField would return null and SetValue would throw
        /// NullReferenceException. The same instance is returned so it can be assigned in one
        /// statement.
        /// </summary>
        static T Use<T>(T protocol, params ProtocolXmlFile.Command[] commands) where T : Protocol
        {
            var file = new ProtocolXmlFile { ProtocolName = "Test" };
            file.Commands.AddRange(commands);
            typeof(Protocol).GetField("xmlParser", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(protocol, new ProtocolXmlParser(file));
            return protocol;
        }

        /// <summary>
        /// handshake and security return bytes, so they are decoded to compare with literal
        /// strings.
        /// </summary>
        static string Ascii(byte[] bytes) => Encoding.ASCII.GetString(bytes);

        [Fact]
        public void Parser_FindsRequestsResponsesGroupsAndIds()
        {
            var file = new ProtocolXmlFile { ProtocolName = "Test" };
            file.Commands.Add(Cmd("WINDOW_SOURCE", "WINDOW", "Y 1 21", "Z 1 21", "Y 0 21", "Z 0 21"));
            // Group ids are comma separated, so PIP_ON is listed under both WINDOW and PIP, after
            // WINDOW_SOURCE in table order.
            file.Commands.Add(Cmd("PIP_ON", "WINDOW,PIP", "Y 1 24", "Z 1 24", "Y 0 24", "Z 0 24"));
            file.Commands.Add(Cmd("MUTE", "AUDIO", "", "", "Y 0 101", "Z 0 101"));
            var parser = new ProtocolXmlParser(file);

            Assert.Equal("Test", parser.ProtocolName);
            Assert.Equal("Y 1 21", parser.GetCommand("WINDOW_SOURCE", true, true));
            Assert.Equal("Z 1 21", parser.GetCommand("WINDOW_SOURCE", true, false));
            Assert.Equal("Y 0 21", parser.GetCommand("WINDOW_SOURCE", false, true));
            Assert.Equal("Z 0 21", parser.GetCommand("WINDOW_SOURCE", false, false));
            // GetCommand(id, isGet, isRequest) picks one of the four strings. An unknown id yields
            // an empty string, while GetCommandByID yields null.
            Assert.Equal("", parser.GetCommand("NO_SUCH", true, true));

            Assert.Equal("AUDIO", parser.GetCommandByID("MUTE").GroupId);
            Assert.Null(parser.GetCommandByID("NO_SUCH"));

            Assert.Equal(new[] { "WINDOW_SOURCE", "PIP_ON" }, parser.FindCommandsByGroupId("WINDOW"));
            Assert.Equal(new[] { "PIP_ON" }, parser.FindCommandsByGroupId("PIP"));

            // FindCommandByResponse searches both get and set responses and reports which one
            // matched through the ref flag. A miss returns an empty string.
            bool isGet = false;
            Assert.Equal("PIP_ON", parser.FindCommandByResponse("Z 1 24", ref isGet));
            Assert.True(isGet);
            Assert.Equal("MUTE", parser.FindCommandByResponse("Z 0 101", ref isGet));
            Assert.False(isGet);
            Assert.Equal("", parser.FindCommandByResponse("Z 1 99", ref isGet));
        }

        [Fact]
        public void P3000_ComposesCommandsAndParsesHandshakeSecurityLoginAndAnswers()
        {
            // The handshake is created before Use, so it does not depend on a command table.
            Assert.Equal("#\r", Ascii(new Protocol3000().handshake()));

            var p = Use(new Protocol3000(),
                Cmd("VIDEO", "VIDEO", "VID?", "VID", "VID", "VID"),
                Cmd("SECUR", "DEVICE", "SECUR?", "SECUR", "", ""),
                Cmd("LOGIN", "DEVICE", "", "", "LOGIN", "LOGIN"));
            // Requests get a '#' prefix and a '\r' ending, while responses come back bare.
            // Parameters follow a space and are joined by commas. A device id of 2 is inserted as
            // "2@" after '#', and a null or empty parameter array gives a plain query.
            Assert.Equal("#VID?\r", p.GetCommand("VIDEO", true, true));
            Assert.Equal("VID", p.GetCommand("VIDEO", true, false));
            Assert.Equal("#VID 3\r", p.GetSetCommand("VIDEO", "3"));
            Assert.Equal("#VID?\r", p.GetCommand("VIDEO", null, true, true));
            Assert.Equal("#VID?\r", p.GetCommand("VIDEO", new string[0], true, true));
            Assert.Equal("#2@VID?\r", p.GetCommand("VIDEO", new string[0], true, true, 2));
            Assert.Equal("#VID 1,3\r", p.GetCommand("VIDEO", new[] { "1", "3" }, false, true));
            Assert.Equal("#2@VID 1,3\r", p.GetCommand("VIDEO", new[] { "1", "3" }, false, true, 2));
            Assert.Equal("#SECUR?\r", Ascii(p.security()));

            var seen = new List<string>();
            // Each event is recorded as type, data parts joined by '|', and the device id taken
            // from "~NN@", so "~01@" gives 1 and "~12@" gives 12.
            p.dataReceived += (data, type, kid) => seen.Add(type + ":" + string.Join("|", data) + ":" + kid);
            // An empty command with OK counts as the handshake. "VID 1,5 OK" maps to VIDEO with
            // data split on commas and OK dropped. The last line has no "~NN@" prefix and adds no
            // event, leaving four entries.
            p.parseData("~01@ OK\r\n");
            p.parseData("~01@SECUR ON\r\n");
            p.parseData("~01@LOGIN ADMIN OK\r\n");
            p.parseData("~12@VID 1,5 OK\r\n");
            p.parseData("VID 1,5\r\n");

            Assert.True(p.handShakeReceived);
            Assert.Equal(Protocol.SECURITY.ON, p.securityReceived);
            Assert.Equal(Protocol.LOGIN.ADMIN, p.loginType);
            Assert.Equal(new[] { "HANDSHAKE:OK:1", "SECUR:ON:1", "LOGIN:ADMIN:1", "VIDEO:1|5:12" }, seen);

            // Later answers overwrite the security and login state.
            p.parseData("~01@SECUR OFF\r\n");
            p.parseData("~01@LOGIN USER\r\n");
            Assert.Equal(Protocol.SECURITY.OFF, p.securityReceived);
            Assert.Equal(Protocol.LOGIN.USER, p.loginType);
            p.parseData("~01@SECUR NONE\r\n");
            Assert.Equal(Protocol.SECURITY.NONE, p.securityReceived);
        }

        [Fact]
        public void Luments_ComposesCommandsAndFindsAnswersByCommandOrFirstTwoParameters()
        {
            Assert.Equal("#\r", Ascii(new ProtocolLuments().handshake()));

            // ROUTE's response already holds two parameters, "ROUTE 1,2". This lets an answer be
            // matched by its command plus its first two parameters.
            var p = Use(new ProtocolLuments(),
                Cmd("HANDSHAKE", "DEVICE", "", "", "", ""),
                Cmd("VIDEO", "VIDEO", "VID?", "VID", "VID", "VID"),
                Cmd("ROUTE", "ROUTE", "ROUTE?", "ROUTE 1,2", "ROUTE", "ROUTE 1,2"));
            Assert.Equal("#VID?\r", p.GetCommand("VIDEO", true, true));
            Assert.Equal("#VID 4\r", p.GetSetCommand("VIDEO", "4"));
            Assert.Equal("#ROUTE 1,2,3\r", p.GetCommand("ROUTE", new[] { "1", "2", "3" }, false, true));
            Assert.Equal("#3@ROUTE 1,2,3\r", p.GetCommand("ROUTE", new[] { "1", "2", "3" }, false, true, 3));
            // With a device id, a null parameter array still gets the "#3@" prefix.
            Assert.Equal("#3@VID?\r", p.GetCommand("VIDEO", null, true, true, 3));
            Assert.Equal("#VID?\r", p.GetCommand("VIDEO", new string[0], true, true));
            Assert.Equal("#3@VID?\r", p.GetCommand("VIDEO", new string[0], true, true, 3));

            var seen = new List<string>();
            p.dataReceived += (data, type, kid) => seen.Add(type + ":" + string.Join("|", data) + ":" + kid);
            // In order, these produce the handshake, VIDEO with 4 from device 2, and ROUTE with
            // 1|2|3 matched through "ROUTE 1,2". "no answer" adds nothing. A bare "VID" gives
            // VIDEO with empty data. The unknown MUTE gives an empty type with data 1 from device
            // 3.
            p.parseData("~01@ OK\r\n");
            p.parseData("~02@VID 4 OK\r\n");
            p.parseData("~01@ROUTE 1,2,3 OK\r\n");
            p.parseData("no answer\r\n");
            p.parseData("~02@VID\r\n");
            p.parseData("~03@MUTE 1 OK\r\n");

            Assert.True(p.handShakeReceived);
            Assert.Equal(new[] { "HANDSHAKE:OK:1", "VIDEO:4:2", "ROUTE:1|2|3:1", "VIDEO::2", ":1:3" }, seen);

            p.parseData("~01@SECUR ON\r\n");
            Assert.Equal(Protocol.SECURITY.ON, p.securityReceived);
            p.parseData("~01@SECUR NONE\r\n");
            Assert.Equal(Protocol.SECURITY.NONE, p.securityReceived);
        }

        [Fact]
        public void Native_ComposesCommandsAndParsesAnswerBytesIncludingErrorLines()
        {
            // Native commands are space-separated words. The handshake bytes are the HANDSHAKE get
            // request plus '\r', so they need the table.
            var p = Use(new PTeltavexNative(),
                Cmd("HANDSHAKE", "DEVICE", "Y 1 1", "Z 1 1", "", ""),
                Cmd("IS_730", "DEVICE", "Y 1 2", "Z 1 2", "", ""),
                Cmd("WINDOW_SOURCE", "WINDOW", "Y 1 21", "Z 1 21", "Y 0 21", "Z 0 21"));
            Assert.Equal("Y 1 1\r", Ascii(p.handshake()));
            Assert.Equal("Y 1 21\r", p.GetCommand("WINDOW_SOURCE", true, true));
            Assert.Equal("Z 1 21", p.GetCommand("WINDOW_SOURCE", true, false));
            Assert.Equal("Y 0 21 3\r", p.GetSetCommand("WINDOW_SOURCE", "3"));
            Assert.Equal("Y 1 21\r", p.GetCommand("WINDOW_SOURCE", null, true, true));
            Assert.Equal("Y 1 21\r", p.GetCommand("WINDOW_SOURCE", new string[0], true, true));
            // The device id 7 is ignored, and parameters are appended with spaces, not commas.
            Assert.Equal("Y 1 21\r", p.GetCommand("WINDOW_SOURCE", new string[0], true, true, 7));
            Assert.Equal("Y 0 21 3\r", p.GetCommand("WINDOW_SOURCE", new[] { "3" }, false, true));
            Assert.Equal("Y 0 21 3 1\r", p.GetCommand("WINDOW_SOURCE", new[] { "3", "1" }, false, true, 7));

            var seen = new List<string>();
            p.dataReceived += (data, type, kid) => seen.Add(type + ":" + string.Join("|", data));
            // Each chunk ends with a '>' prompt. The second chunk carries two lines, and both
            // raise events. The error line "Y 1 2 ERR 2" is reported as IS_730 with every word as
            // data, while the lone "OK" raises none, giving three entries.
            foreach (var answer in new[] { "Z 1 1 0\r\n>", "Z 0 21 3\r\n>Y 1 2 ERR 2\r\n>", "OK\r\n>" })
            {
                var bytes = Encoding.ASCII.GetBytes(answer);
                p.parseData(ref bytes);
            }

            Assert.True(p.handShakeReceived);
            Assert.Equal(new[] { "HANDSHAKE:Z|1|1|0", "WINDOW_SOURCE:Z|0|21|3", "IS_730:Y|1|2|ERR|2" }, seen);
        }
    }
}
