/*
 * The shape XmlSerializer maps a protocol definition onto: a name plus a list of commands. Each
 * command has an id, a group id, a name, and separate Get and Set entries. WaitForRes, Request and
 * Response are read as XML attributes of those entries, and the other fields are read as elements.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SydaLia.Protocols
{
    public class ProtocolXmlFile
    {
        public string ProtocolName = string.Empty;
        public List<Command> Commands = new List<Command>();

        public class Command
        {
            public string Id = string.Empty;
            public string GroupId = string.Empty;
            public string Name = string.Empty;
            public CommandParameters Get = new CommandParameters();
            public CommandParameters Set = new CommandParameters();

            /// <summary>
            /// ProtocolXmlParser returns Request as outgoing text and matches Response against
            /// incoming replies.
            /// </summary>
            public class CommandParameters
            {
                [XmlAttribute]
                public bool WaitForRes;

                [XmlAttribute]
                public string Request = string.Empty;

                [XmlAttribute]
                public string Response = string.Empty;
            }
        }
    }
}
