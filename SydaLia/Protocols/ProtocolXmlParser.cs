/*
 * Loads a protocol's command table and answers lookups on it. The table is either copied from an
 * existing ProtocolXmlFile or deserialized from an embedded resource string chosen by protocol
 * name. Lookups scan the list in order, so when ids or responses repeat, the first matching entry
 * wins. GetCommand maps an id and a Get/Set, request/response choice to stored text.
 * FindCommandByResponse maps reply text back to an id, and FindCommandsByGroupId collects ids by
 * group. If loading fails, the error is only printed, leaving an empty table whose lookups return
 * empty strings, an empty list or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SydaLia.Properties;

namespace SydaLia.Protocols
{
    public class ProtocolXmlParser
    {
        public string ProtocolName = string.Empty;
        public List<ProtocolXmlFile.Command> Commands = new List<ProtocolXmlFile.Command>();

        public ProtocolXmlParser(ProtocolXmlFile xml)
        {
            ProtocolName = xml.ProtocolName;
            Commands.AddRange(xml.Commands);
        }

        public ProtocolXmlParser(ProtocolName fileName)
        {
            try
            {
                var x = new XmlSerializer(typeof(ProtocolXmlFile));

                StringReader sr;
                // Protocol names not listed here fall back to the P3K resource.
                switch (fileName)
                {
                    case SydaLia.Protocols.ProtocolName.P3000:
                        sr = new StringReader(Resources.P3K);
                        break;
                    case SydaLia.Protocols.ProtocolName.PTeltavex:
                        sr = new StringReader(Resources.PLumen);
                        break;
                    case SydaLia.Protocols.ProtocolName.PTeltavex747:
                        sr = new StringReader(Resources.PTeltavex_747);
                        break;
                    case SydaLia.Protocols.ProtocolName.PTeltavex728:
                        sr = new StringReader(Resources.PTeltavex_728);
                        break;
                    default:
                        sr = new StringReader(Resources.P3K);
                        break;
                }
                // A malformed resource throws here; the catch prints the message and Commands
                // stays empty.
                var data = (ProtocolXmlFile) x.Deserialize(sr);
                ProtocolName = data.ProtocolName;
                Commands.AddRange(data.Commands);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Returns null when no command has this exact id.
        /// </summary>
        public ProtocolXmlFile.Command GetCommandByID(string id)
        {
            foreach (var command in Commands)
            {
                if (command.Id.Equals(id))
                {
                    return command;
                }
            }
            return null;
        }

        /// <summary>
        /// An unknown id gives string.Empty. For example, Protocol3000 would then build a request
        /// of just "#\r".
        /// </summary>
        public string GetCommand(string commandName, bool isGet, bool isRequest)
        {
            foreach (var command in Commands)
            {
                if (command.Id.Equals(commandName))
                {
                    if (isGet)
                    {
                        if (isRequest)
                        {
                            return command.Get.Request;
                        }
                        return command.Get.Response;
                    }
                    if (isRequest)
                    {
                        return command.Set.Request;
                    }
                    return command.Set.Response;
                }
            }
            return string.Empty;
        }

        public List<string> FindCommandsByGroupId(string groupId)
        {
            var ret = new List<string>();
            foreach (var command in Commands)
            {
                // Uses substring containment, so groupId "A" also matches a command whose group is
                // "AB".
                if (command.GroupId.Contains(groupId))
                {
                    ret.Add(command.Id);
                }
            }
            return ret;
        }

        public string FindCommandByResponse(string response, ref bool isGet)
        {
            // Comparison is exact and case-sensitive. Within each command, the Get response is
            // checked before the Set response. isGet is left unchanged when nothing matches.
            foreach (var command in Commands)
            {
                if (command.Get.Response.Equals(response))
                {
                    isGet = true;
                    return command.Id;
                }
                if (command.Set.Response.Equals(response))
                {
                    isGet = false;
                    return command.Id;
                }
            }
            return string.Empty;
        }
    }
}
