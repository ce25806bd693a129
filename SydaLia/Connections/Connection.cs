/*
 * Defines the abstract base for device connections. Callers name a command, the assigned protocol
 * object turns it into text, a subclass's Send or SendWaitResponse puts it on the wire, and
 * protocol.parseResponse reads the reply. Two nested timer helpers share one connection.
 * _CycleSender walks a queue of commands, sending one per tick, and _ConnectionValidator resends a
 * single validation command on every tick. Both fire on thread-pool threads, so their sends can
 * overlap with the caller's. Nothing here assigns protocol, so it must be set before any send
 * method runs or either timer is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using SydaLia.Protocols;
using SydaLia.Parameters;

namespace SydaLia.Connections
{
    /// <summary>
    /// This is like an interface that defines a set of properties and methods for every Connection component
    /// </summary>
    public abstract class Connection
    {
        /// <summary>
        /// Builds the outgoing command text and parses replies for every send method in this class.
        /// Nothing in this class assigns it, so a send made while it is null throws
        /// NullReferenceException.
        /// </summary>
        public Protocol protocol;
        #region member's variables
        /// <summary>
        /// ConnectionSerial.ReceiveData points this at its receive array rather than copying it. A
        /// later resize or reset of that buffer therefore leaves this field holding the older
        /// array.
        /// </summary>
        public byte[] _buffer_data;
        /// <summary>
        /// The serial file-send loops check this before every packet. Setting it to true stops
        /// further packets, and those methods then still wait for and return one final reply.
        /// </summary>
        public bool cancelFileSend;
        /// <summary>
        /// Both helpers keep a back-reference to this connection and start with their timers
        /// disabled, so nothing is sent periodically until setEnable(true) is called.
        /// </summary>
        public _CycleSender CycleSender;
        public _ConnectionValidator ConnectionValidator;
        #endregion

        public Connection()
        {
            CycleSender = new _CycleSender(this);
            // The validator starts out resending the handshake command. setValidationCommand can
            // replace it later.
            ConnectionValidator = new _ConnectionValidator(this, "HANDSHAKE");
        }

        #region my functions

        #region Send commands api
        /// <summary>
        /// Sends without waiting for a reply. Across this class, the form built with the third
        /// argument true is the one written to the wire, and the form built with false is used only
        /// when parsing replies.
        /// </summary>
        public void SendCommand(string commandName, bool isGet)
        {
            Send(protocol.GetCommand(commandName, isGet, true));
        }

        public void SendCommand(string commandName, string[] parameterList, bool isGet)
        {
            Send(protocol.GetCommand(commandName, parameterList, isGet, true));
        }

        /// <summary>
        /// Passes kid through to the protocol as an extra argument to GetCommand.
        /// </summary>
        public void SendCommand(int kid, string commandName, string[] parameterList, bool isGet)
        {
            Send(protocol.GetCommand(commandName, parameterList, isGet, true, kid));
        }

        #endregion

        #region Send commands & wait for response
        /// <summary>
        /// Blocks in the subclass until the reply contains the protocol's response text for this
        /// command (ConnectionSerial also stops on READY, ERR or OK\r), or the subclass's timeout
        /// passes. The raw reply is then parsed against the non-send form of the same command.
        /// </summary>
        public string SendCommandWaitResponse(string commandName, bool isGet)
        {
            string answer = SendWaitResponse(protocol.GetCommand(commandName, isGet, true), protocol.GetCommandResponse(commandName, isGet));
            return protocol.parseResponse(answer, protocol.GetCommand(commandName, isGet, false));
        }

        /// <summary>
        /// When expectedResponse is false, the subclass's default wait is used, which in
        /// ConnectionSerial waits for "OK". When it is true, the XML parser's non-send command text
        /// becomes the marker the reply must contain.
        /// </summary>
        public string SendCommandWaitResponse(string commandName, bool isGet, bool expectedResponse)
        {
            if(!expectedResponse)
            {
                string answer = SendWaitResponse(protocol.GetCommand(commandName, isGet, true));
                return protocol.parseResponse(answer, protocol.GetCommand(commandName, isGet, false));
            }
            else
            {
                string answer = SendWaitResponse(protocol.GetCommand(commandName, isGet, true), protocol.GetXmlParser().GetCommand(commandName, isGet, false));
                return protocol.parseResponse(answer, protocol.GetCommand(commandName, isGet, false));
            }
        }

        /// <summary>
        /// Same choice of wait marker as the overload above. The reply is still parsed against the
        /// parameterless command form, so the parameters only affect what is sent.
        /// </summary>
        public string SendCommandWaitResponse(string commandName, string[] parameterList, bool isGet, bool expectedResponse = false)
        {
            if(!expectedResponse)
            {
                string answer = SendWaitResponse(protocol.GetCommand(commandName, parameterList, isGet, true));
                return protocol.parseResponse(answer, protocol.GetCommand(commandName, isGet, false));
            }
            else
            {
                string answer = SendWaitResponse(protocol.GetCommand(commandName, parameterList, isGet, true), protocol.GetXmlParser().GetCommand(commandName, isGet, false));
                return protocol.parseResponse(answer, protocol.GetCommand(commandName, isGet, false));
            }
        }

        /// <summary>
        /// Returns the raw reply bytes unparsed. In ConnectionSerial this also switches the
        /// protocol to byte reading for the duration of the call.
        /// </summary>
        public byte[] SendCommandWaitResponseBuffer(string commandName, bool isGet)
        {
            byte[] answer = SendWaitResponseBuffer(protocol.GetCommand(commandName, isGet, true));
            return answer;
        }

        public byte[] SendCommandWaitResponseBuffer(string commandName, string[] parameterList, bool isGet)
        {
            byte[] answer = SendWaitResponseBuffer(protocol.GetCommand(commandName, parameterList, isGet, true));
            return answer;
        }
        #endregion

        #region Device details
        /// <summary>
        /// Appends one DeviceDetail per command ID that the XML parser lists for the group, and
        /// existing entries are kept. A null list is created through the ref argument. Each entry
        /// costs a full blocking round trip, so a group of 10 IDs means 10 sequential waits. An
        /// empty group leaves the list as it was.
        /// </summary>
        public void retrieveDeviceDetailsByGroupID(ref List<DeviceDetail> details, string groupId)
        {
            if (details == null)
            {
                details = new List<DeviceDetail>();
            }
            List<string> list = protocol.GetXmlParser().FindCommandsByGroupId(groupId);
            DeviceDetail detail;
            foreach (string id in list)
            {
                detail = new DeviceDetail(id);
                retrieveDeviceDetail(ref detail);
                details.Add(detail);
            }
        }

        /// <summary>
        /// Fills the detail's metadata from its XML command definition first, then queries the
        /// device with a get and stores the parsed reply as Value.
        /// </summary>
        public void retrieveDeviceDetail(ref DeviceDetail detail)
        {
            ProtocolXmlFile.Command command = protocol.GetXmlParser().GetCommandByID(detail.Id);
            detail.DeviceDetailFromXmlCommand(command);
            detail.Value = SendCommandWaitResponse(detail.Id, true);
        }

        /// <summary>
        /// Builds the set command from Id and Value and sends it with the subclass's default wait.
        /// The reply is parsed against the detail's own SetResponse rather than a command form.
        /// </summary>
        public string setDeviceDetail(DeviceDetail detail)
        {
            string command = protocol.GetSetCommand(detail.Id, detail.Value);
            
            string answer = SendWaitResponse(command);
            return protocol.parseResponse(answer, detail.SetResponse);
        }
        #endregion

        #region Event Raise metodes - raise event for 

        /// <summary>
        /// An event with no subscribers is null, hence the check. Handlers run synchronously on the
        /// calling thread, which is the thread running ConnectionSerial.ping.
        /// </summary>
        public void callConnected()
        {
            if (Connected != null)
            {
                Connected();
            }
        }

        /// <summary>
        /// Raised by ping on handshake timeout and by the serial file send when an exception
        /// interrupts it.
        /// </summary>
        public void callErrorConnected()
        {
            if (ConnectionError != null)
            {
                ConnectionError();
            }
        }

        /// <summary>
        /// The serial file senders call this with (0, 0, "") on failure and with (packet number,
        /// total packets, null) after each accepted packet.
        /// </summary>
        public void callFilePacketWasSend(int currentPacket, int totalPackets, string error)
        {
            if (FilePacketWasSend != null)
            {
                FilePacketWasSend(currentPacket, totalPackets, error);
            }
        }

        #endregion

        #region Validation methods
        /// <summary>
        /// On every tick (1000 ms by default) sends validationCommand as a get without waiting for
        /// the reply. Setting the command to null suppresses sending while the timer keeps running.
        /// </summary>
        public class _ConnectionValidator
        {
            private Connection myConnect;
            private System.Timers.Timer timer;
            private string validationCommand;

            public _ConnectionValidator(Connection conn, string validationCommand)
            {
                myConnect = conn;
                timer = new System.Timers.Timer();
                timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
                timer.Interval = 1000;
                this.validationCommand = validationCommand;
            }

            public void setValidationCommand(string validationCommand)
            {
                this.validationCommand = validationCommand;
            }

            public void setEnable(bool isEnabled)
            {
                timer.Enabled = isEnabled;
            }

            /// <summary>
            /// Takes milliseconds. System.Timers.Timer throws ArgumentException for an interval of
            /// zero or less.
            /// </summary>
            public void setSendInterval(int interval)
            {
                timer.Interval = interval;
            }

            /// <summary>
            /// Runs on a thread-pool thread, so this send can interleave with sends made by the
            /// caller or by _CycleSender.
            /// </summary>
            private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
            {
                if (validationCommand != null)
                {
                    myConnect.SendCommand(validationCommand, true);
                }
            }
        }
        #endregion

        #region  cycle calls to functions(get status)
        /// <summary>
        /// Sends queued commands in rotation, one per tick (500 ms by default). Each tick takes the
        /// head and, unless singleCycle is set, puts it back at the tail. A queue of A, B, C
        /// therefore sends A, B, C, A, B, and so on. With singleCycle each command is sent once and
        /// then dropped.
        /// </summary>
        public class _CycleSender
        {
            /// <summary>
            /// One queued entry. The parameter array is copied, so later changes to the caller's
            /// array do not alter what is sent. A null array stays null.
            /// </summary>
            private class Command
            {
                public Command(string name, string[] paramList, bool isGet)
                {
                    this.name = name;
                    this.isGet = isGet;

                    // allocate the array
                    if (paramList != null)
                    {
                        this.parameterList = new string[paramList.Length];
                        // copy array content
                        paramList.CopyTo(this.parameterList, 0);
                    }
                }
                public string name;
                public bool isGet;
                private string[] parameterList;

                #region getters and setters
                public string NAME
                {
                    get { return name; }
                    set { name = value; }
                }

                public bool IsGet
                {
                    get { return isGet; }
                    set { isGet = value; }
                }

                public string[] ParameterList
                {
                    get { return parameterList; }
                    set { parameterList = value; }
                }
                #endregion
            }

            private Connection myConnect;
            private System.Timers.Timer timer;
            private Queue<Command> cmdCycleQ = new Queue<Command>();
            /// <summary>
            /// Guards cmdCycleQ between caller threads and the timer thread.
            /// removeCommandFromSendQueue replaces the queue object itself, so every access must
            /// hold this lock.
            /// </summary>
            private readonly object cmdCycleLock = new object();
            private bool singleCycle;

            public _CycleSender(Connection conn)
            {
                myConnect = conn;
                timer = new System.Timers.Timer();
                timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
                timer.Interval = 500;
            }

            public void setEnable(bool isEnabled)
            {
                timer.Enabled = isEnabled;
            }

            public void setSendInterval(int interval)
            {
                timer.Interval = interval;
            }

            /// <summary>
            /// Takes effect on the next tick: entries dequeued from then on are not re-added.
            /// </summary>
            public void setSingleCycle(bool issingle)
            {
                singleCycle = issingle;
            }

            public void addCommandToSendQueue(string command, bool isGet)
            {
                addCommandToSendQueue(command, null, isGet);
            }

            public void addCommandToSendQueue(string command, string[] parameterList, bool isGet)
            {
                lock (cmdCycleLock)
                    cmdCycleQ.Enqueue(new Command(command, parameterList, isGet));
            }

            /// <summary>
            /// Rebuilds the queue without every entry of that name, duplicates included, and keeps
            /// the order of the rest. The timer is switched off around the swap and then restored
            /// to whatever state it had. An empty queue returns immediately.
            /// </summary>
            public void removeCommandFromSendQueue(string command)
            {
                lock (cmdCycleLock)
                {
                    if (cmdCycleQ.Count == 0)
                        return;

                    bool enable_state = timer.Enabled;

                    Queue<Command> new_cmdCycleQ = new Queue<Command>();

                    for (int x = 0; x < cmdCycleQ.Count; x++)
                    {
                        if (cmdCycleQ.ElementAt(x).NAME != command)
                            new_cmdCycleQ.Enqueue(cmdCycleQ.ElementAt(x));
                    }

                    setEnable(false);
                    cmdCycleQ = new_cmdCycleQ;
                    setEnable(enable_state);
                }
            }

            /// <summary>
            /// Clearing the queue also makes the next tick disable the timer, so setEnable(true) is
            /// needed after new commands are added.
            /// </summary>
            public void clearSendQueue()
            {
                lock (cmdCycleLock)
                    cmdCycleQ.Clear();
            }

            /// <summary>
            /// The command is taken under the lock but sent outside it, so a slow send does not
            /// block callers adding or removing commands.
            /// </summary>
            private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
            {
                Command cmd;
                lock (cmdCycleLock)
                {
                    if (cmdCycleQ.Count == 0)
                    {
                        // An empty queue switches the timer off. This is also how a singleCycle
                        // run ends after its last command.
                        timer.Enabled = false;
                        return;
                    }
                    cmd = cmdCycleQ.Dequeue();

                    if (!singleCycle)
                        cmdCycleQ.Enqueue(cmd);
                }

                if (cmd != null)
                    myConnect.SendCommand(cmd.NAME, cmd.ParameterList, cmd.IsGet);
            }
        }
        #endregion  

        #region Eventhandler
        /// <summary>
        /// Raised through callConnected when ping gets a handshake.
        /// </summary>
        public delegate void ConnectedHandler();
        public event ConnectedHandler Connected;

        public delegate void ConnectionErrorHandler();
        public event ConnectionErrorHandler ConnectionError;

        public delegate void FilePacketWasSendHandler(int currentPacket, int totalPackets, string error);
        public event FilePacketWasSendHandler FilePacketWasSend;
        #endregion

        #endregion

        #region abstract Memebers definitions

        /// <summary>
        /// ConnectionSerial casts the argument to ConnectionParamSerial and throws if it is another
        /// type.
        /// </summary>
        public abstract void addConnectionParams(ConnectionParams param);

        public abstract ConnectionParams getConnectionParams();

        /// <summary>
        /// Subclasses need addConnectionParams called first. ConnectionSerial throws otherwise.
        /// </summary>
        public abstract void Connect();

        public abstract void Disconnect();

        public abstract bool isConnected();

        public abstract string SendWaitResponse(string data);

        /// <summary>
        /// Blocks until the reply contains responseString or the subclass's default wait runs out,
        /// and returns whatever arrived, possibly empty.
        /// </summary>
        public abstract string SendWaitResponse(string data, string responseString);

        public abstract string SendWaitResponse(string data, long waitForResponseSeconds);

        public abstract string SendWaitResponse(string data, string responseString, long waitForResponseSeconds);

        public abstract string SendFileWaitResponse(byte[] data);

        public abstract string SendEDIDFileWaitResponse(byte[] data);

        public abstract byte[] SendWaitResponseBuffer(string data);

        public abstract void Send(string data);

        public abstract void Send(byte[] data);

        public abstract string Read();

        public abstract byte[] ReadBytes(int len);

        public abstract void ReceiveData();

        public abstract void ParseData(string data);

        public abstract void ParseData(ref byte[] data);

        /// <summary>
        /// Expected to report the result through the Connected or ConnectionError events as well as
        /// the return value, as ConnectionSerial does.
        /// </summary>
        public abstract bool ping();

        public abstract bool isSecure();
        #endregion
    }
}
