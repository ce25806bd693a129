/*
 * Sends commands and files to a device over UDP and collects its replies in one shared reply
 * buffer. Connect opens a socket on a stored local port and starts an asynchronous receive. The
 * receive callback hands each datagram to the protocol parser, stores it in the buffer and then
 * starts the next receive. The send-and-wait methods clear that buffer, send, and then poll it
 * from the calling thread until a reply, a keyword or a deadline arrives. addConnectionParams must
 * therefore run before any send, and Connect before any wait. The protocol's data type decides
 * whether each datagram replaces the buffer or is appended to it.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;
using SydaLia.Parameters;
using SydaLia.Protocols;

namespace SydaLia.Connections
{
    public class ConnectionUDP : Connection
    {
        /// <summary>
        /// Set by addConnectionParams; supplies the destination address and port and the wait times
        /// used by the send-and-wait methods.
        /// </summary>
        private ConnectionParamsUDP udpParams;

        /// <summary>
        /// Set by Connect and ping, cleared by Disconnect and a failed ping; the receive callback
        /// reads it to decide whether to keep receiving.
        /// </summary>
        private bool _isConnected;
        /// <summary>
        /// Reply buffer shared between the receive callback and the waiting senders. It is replaced
        /// under _answerLock, and senders clear it before each send so that a non-zero Length means
        /// a new reply.
        /// </summary>
        private byte[] _answer = new byte[0];
        private readonly object _answerLock = new object();
        /// <summary>
        /// Payload bytes per file packet; each file datagram carries 6 more bytes of framing.
        /// </summary>
        private int _packetSize = 50;

        /// <summary>
        /// Created by Connect; every send and receive in this class goes through this one socket.
        /// </summary>
        public UdpClient udpSock;
        /// <summary>
        /// Destination for every send, built from udpParams in addConnectionParams.
        /// </summary>
        public IPEndPoint iep;

        /// <summary>
        /// Local port the socket binds to; the receive callback also uses it to seed the sender
        /// endpoint.
        /// </summary>
        private int localPort;


        /// <summary>
        /// Changing this alters both the datagram size and the packet count reported during file
        /// transfers.
        /// </summary>
        public int PacketSize
        {
            get { return _packetSize; }
            set { _packetSize = value; }
        }

        public override ConnectionParams getConnectionParams()
        {
            return udpParams;
        }

        /// <summary>
        /// Any failure here, including a param that is not ConnectionParamsUDP, is rethrown as one
        /// generic exception and the original error is discarded.
        /// </summary>
        public override void addConnectionParams(ConnectionParams param)
        {
            try
            {
                udpParams = (ConnectionParamsUDP)param;
                if (!isParametersValid(udpParams))
                {
                    throw new Exception("There are incorrect parameters");
                }

                iep = new IPEndPoint(udpParams.ipAddress, udpParams.port);
            }
            catch
            {
                throw new Exception("Problem was ocurred adding parameters");
            }
        }

        bool isParametersValid(ConnectionParamsUDP udpParams)
        {
            bool isOk = true;

            return isOk;
        }

        /// <summary>
        /// Any failure is only logged and leaves _isConnected false, so callers should check
        /// isConnected afterwards.
        /// </summary>
        public override void Connect()
        {
            try
            {
                Random random = new Random();
                localPort = Properties.Settings.Default.localPort;
                if (localPort == 0)
                {
                    // With no stored port, picks one in the range 0 to 64999 and saves it, so
                    // later runs bind to the same port.
                    localPort = random.Next(65000);
                    Properties.Settings.Default.localPort = localPort;
                    Properties.Settings.Default.Save();
                }

                udpSock = new UdpClient(localPort);
                // Starts the first receive. The callback never reads the state argument, so
                // passing udpSock here and null later makes no difference.
                udpSock.BeginReceive(new AsyncCallback(UDP_OnReceive), udpSock);

                _isConnected = true;
            }
            catch (Exception e)
            {
                _isConnected = false;
                Console.WriteLine("UDP Error " + e.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread for each arriving datagram and is the only writer of
        /// _answer besides the senders' clears.
        /// </summary>
        void UDP_OnReceive(IAsyncResult result)
        {

            // Disconnect clears the flag before closing the socket, so the pending receive that
            // completes on close returns here instead of calling EndReceive on a closed socket.
            if (!_isConnected) { return; }

            try
            {
                // The initial address and port are overwritten by EndReceive with the sender's
                // endpoint.
                IPEndPoint remoteIpEndPoint = new IPEndPoint(IPAddress.Any, localPort);
                byte[] received = udpSock.EndReceive(result, ref remoteIpEndPoint);
                if (protocol.data_type == Protocol.DATA_TYPE.READ_LINE)
                {
                    string c = System.Text.Encoding.ASCII.GetString(received);
                    ParseData(c.ToString());

                    lock (_answerLock)
                    {
                        // In line mode, each datagram replaces the buffer, so only the latest
                        // reply is kept.
                        Array.Resize(ref _answer, received.Length);
                        Array.Copy(received, _answer, received.Length);
                    }
                }
                else
                {
                    ParseData(ref received);
                    lock (_answerLock)
                    {
                        // In byte mode, datagrams accumulate: a 10-byte buffer followed by a
                        // 6-byte datagram becomes 16 bytes.
                        int oldLength = _answer.Length;
                        Array.Resize(ref _answer, oldLength + received.Length);
                        Array.Copy(received, 0, _answer, oldLength, received.Length);
                    }
                }

                // Assigns the same array reference, so _buffer_data follows _answer only until
                // _answer is next replaced.
                _buffer_data = _answer;
                // Starting the next receive here keeps exactly one receive pending at a time.
                udpSock.BeginReceive(new AsyncCallback(UDP_OnReceive), null);
            }
            catch (Exception e)
            {
                // On failure, raises ConnectionError and, while still connected, starts another
                // receive so one bad datagram does not end reception.
                if (ConnectionError != null)
                    ConnectionError();
                Console.WriteLine("UDP Error " + e.Message);
                if (_isConnected)
                    udpSock.BeginReceive(new AsyncCallback(UDP_OnReceive), null);
            }
        }

        public override void Disconnect()
        {
            try
            {
                // Cleared first so the receive callback triggered by Close stops without
                // restarting itself.
                _isConnected = false;
                udpSock.Close();
            }
            catch
            {
            }
        }


        public override Boolean isConnected()
        {
            return _isConnected;
        }

        public override void Send(string data)
        {
            try
            {
                byte[] b = System.Text.Encoding.ASCII.GetBytes(data);
                udpSock.Send(b, b.Length, iep);
            }
            catch (Exception e)
            {
                Console.WriteLine("UDP Error " + e.Message);
            }
        }

        /// <summary>
        /// Collects a reply that may span several datagrams and returns the combined bytes, or an
        /// empty array on timeout.
        /// </summary>
        public override byte[] SendWaitResponseBuffer(string data)
        {
            try
            {
                lock (_answerLock) _answer = new byte[0];
                byte[] b = System.Text.Encoding.ASCII.GetBytes(data);
                // Byte mode makes the callback append each datagram instead of replacing the
                // buffer.
                protocol.data_type = Protocol.DATA_TYPE.READ_BYTES;

                udpSock.Send(b, b.Length, iep);

                DateTime dEnd = DateTime.Now.AddSeconds(udpParams.ResponseBufferWaitInSeconds);
                // Waits while nothing has arrived or while the socket still holds unread
                // datagrams, but never past the deadline, checking every 100 ms.
                while ((_answer.Length == 0 || udpSock.Available > 0) && dEnd > DateTime.Now)
                {
                    Thread.Sleep(100);
                }

                if (_answer.Length == 0)
                {
                    Console.WriteLine("UDP Response Time Out");
                }

                // Restores line mode, which the other send methods expect.
                protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
                return _answer;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return _answer;
        }

        /// <summary>
        /// Sends the data in numbered packets and waits up to ResponseWaitInSeconds for a reply
        /// after each one, with no resend. It stops on cancellation, a timeout or a reply
        /// containing ERR.
        /// </summary>
        public override string SendEDIDFileWaitResponse(byte[] data)
        {
            try
            {
                // Datagram layout: 2 bytes packet number, 2 bytes length, payload, then 2 zero
                // bytes.
                int packetSizeCross = _packetSize + 6;
                int position = 0;
                int fileLength = data.Length;

                byte[] dataToSend = new byte[packetSizeCross];

                DateTime dEnd = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
                int packetNum = 0;

                while (position < fileLength && !cancelFileSend)
                {
                    lock (_answerLock) _answer = new byte[0];
                    // Each packet gets its own full wait period.
                    dEnd = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
                    packetNum++;
                    int packetLength = Math.Min(_packetSize, fileLength - position);
                    // Packet number, high byte first: packet 300 is sent as 1 and 44.
                    dataToSend[0] = (byte)(packetNum / 256);
                    dataToSend[1] = (byte)(packetNum % 256);
                    // The length field is payload plus 2. On a little-endian machine, bytes 1 and
                    // 0 of BitConverter's output give it high byte first: a 20-byte payload gives
                    // 22, sent as 0x00, 0x16.
                    byte[] lengthBytes = BitConverter.GetBytes(packetLength + 2);
                    dataToSend[2] = lengthBytes[1];
                    dataToSend[3] = lengthBytes[0];

                    Array.Copy(data, position, dataToSend, 4, packetLength);
                    // The two trailing zero bytes are counted in the length field's extra 2.
                    dataToSend[4 + packetLength] = 0;
                    dataToSend[5 + packetLength] = 0;

                    int sentBytes = udpSock.Send(dataToSend, packetLength + 6, iep);
                    // Send returns the whole datagram length, so subtracting the 6 framing bytes
                    // advances by exactly the payload length.
                    position = position + sentBytes - 6;

                    while (_answer.Length == 0 && (dEnd > DateTime.Now))
                    {
                        Thread.Sleep(100);
                    }

                    if (_answer.Length == 0)
                    {
                        Console.WriteLine("UDP Response Time Out");
                        callFilePacketWasSend(0, 0, "UDP Response Time Out");
                        return "Time Out";
                    }

                    // A reply containing ERR in any letter case ends the transfer, and that reply
                    // is returned as is.
                    if (System.Text.Encoding.ASCII.GetString(_answer).ToUpper().Contains("ERR"))
                    {
                        Console.WriteLine("UDP Response Time Out");
                        return System.Text.Encoding.ASCII.GetString(_answer);
                    }
                    // Total packet count is the ceiling of length over packet size: 120 bytes with
                    // size 50 gives 3.
                    callFilePacketWasSend(packetNum, (fileLength + _packetSize - 1) / _packetSize, null);
                }

                dEnd = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
                while (_answer.Length == 0 && (dEnd > DateTime.Now))
                {
                    Thread.Sleep(100);
                }

                if (_answer.Length == 0)
                {
                    Console.WriteLine("UDP Response Time Out");
                }

                return System.Text.Encoding.ASCII.GetString(_answer);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// Same packet framing as SendEDIDFileWaitResponse, but each packet is resent up to three
        /// times, with a 5-second wait for each attempt.
        /// </summary>
        public override string SendFileWaitResponse(byte[] data)
        {
            try
            {
                int packetSizeCross = _packetSize + 6;
                int position = 0;
                int fileLength = data.Length;

                byte[] dataToSend = new byte[packetSizeCross];

                DateTime dEnd = DateTime.Now.AddSeconds(udpParams.ResponseWaitInSeconds);
                int packetNum = 0;
                int tryNum = 3;

                while (position < fileLength)
                {
                    int sentBytes = 0;
                    if (cancelFileSend)
                        break;

                    lock (_answerLock) _answer = new byte[0];
                    packetNum++;
                    int packetLength = Math.Min(_packetSize, fileLength - position);
                    dataToSend[0] = (byte)(packetNum / 256);
                    dataToSend[1] = (byte)(packetNum % 256);
                    byte[] lengthBytes = BitConverter.GetBytes(packetLength + 2);
                    dataToSend[2] = lengthBytes[1];
                    dataToSend[3] = lengthBytes[0];

                    Array.Copy(data, position, dataToSend, 4, packetLength);
                    dataToSend[4 + packetLength] = 0;
                    dataToSend[5 + packetLength] = 0;


                    // The try counter restarts for every packet.
                    tryNum = 3;
                    do
                    {
                        Console.WriteLine("Sending Packet : " + packetNum);
                        // Resends the same buffer, so a retried packet keeps its packet number.
                        sentBytes = udpSock.Send(dataToSend, packetLength + 6, iep);

                        // This wait is fixed at 5 seconds and ignores udpParams.
                        dEnd = DateTime.Now.AddSeconds(5);
                        while (dEnd > DateTime.Now)
                        {
                            Thread.Sleep(10);

                            if (_answer.Length > 0)
                            {
                                string answerString = System.Text.Encoding.ASCII.GetString(_answer);

                                // This check is case-sensitive. The text from the first ERR onward
                                // is reported through callFilePacketWasSend with zero counts, and
                                // the whole reply is returned.
                                if (answerString.Contains("ERR"))
                                {
                                    string error = "";
                                    error = answerString.Substring(answerString.IndexOf("ERR"));
                                    Console.WriteLine(error);
                                    callFilePacketWasSend(0, 0, error);
                                    return answerString;
                                }
                                else if (answerString.Contains(" OK"))
                                {
                                    // Only a reply containing " OK" ends the wait early. Any other
                                    // reply is still polled until the 5 seconds run out.
                                    break;
                                }
                            }
                        }

                        // Any non-empty reply ends the retries for this packet, even one without "
                        // OK".
                        if (_answer.Length != 0)
                        {
                            break;
                        }

                        Console.WriteLine("UDP Response Time Out - Try Again : " + packetNum);
                        tryNum--;
                    }
                    while (tryNum != 0);

                    // Reached only after three silent attempts, roughly 15 seconds.
                    if (tryNum == 0)
                    {
                        Console.WriteLine("UDP Response Time Out - STOP SENDING");
                        callFilePacketWasSend(0, 0, "UDP Response Time Out");
                        return "Time Out";
                    }


                    position = position + sentBytes - 6;
                    callFilePacketWasSend(packetNum, (fileLength + _packetSize - 1) / _packetSize, null);
                }

                // Returns the last packet's reply, or an empty string if the data was empty.
                return System.Text.Encoding.ASCII.GetString(_answer);
            }
            catch (Exception e)
            {
                Console.WriteLine("ERR:" + e.ToString());
            }

            return string.Empty;
        }

        public override string SendWaitResponse(string data)
        {
            return SendWaitResponse(data, udpParams.ResponseBufferWaitInSeconds);
        }

        public override string SendWaitResponse(string data, long waitForResponseSeconds)
        {
            // Uses "OK" as the default keyword.
            return SendWaitResponse(data, "OK" , waitForResponseSeconds);
        }

        public override string SendWaitResponse(string data, string responseString)
        {
            // Uses ResponseBufferWaitInSeconds as the default wait.
            return SendWaitResponse(data, responseString, udpParams.ResponseBufferWaitInSeconds);
        }

        /// <summary>
        /// Returns the reply text, "ERROR Time out" if nothing arrived, or an empty string on an
        /// exception.
        /// </summary>
        public override string SendWaitResponse(string data, string responseString, long waitForResponseSeconds)
        {
            try
            {
                lock (_answerLock) _answer = new byte[0];
                byte[] b = System.Text.Encoding.ASCII.GetBytes(data);
                udpSock.Send(b, b.Length, iep);
                DateTime dEnd = DateTime.Now.AddSeconds(waitForResponseSeconds);
                // Polls without sleeping until the deadline.
                while (dEnd > DateTime.Now)
                {
                    if (_answer.Length > 0)
                    {
                        string answerString = System.Text.Encoding.ASCII.GetString(_answer);
                        // READY, ERR and OK followed by a carriage return also end the wait,
                        // whatever responseString is. Any other reply keeps waiting and is
                        // returned when the deadline passes.
                        if (answerString.Contains(responseString) || answerString.Contains("READY") ||
                            answerString.Contains("ERR") || answerString.Contains("OK\r"))
                        {
                            break;
                        }
                    }
                }
                

                if (_answer.Length == 0)
                {
                    Console.WriteLine("UDP Response Time Out");
                    return "ERROR Time out";
                }

                return System.Text.Encoding.ASCII.GetString(_answer);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return string.Empty;
        }


        public override void Send(byte[] data)
        {
            // A byte array's ToString gives only its type name, so the payload itself is not
            // logged.
            Console.WriteLine("Send " + data.ToString());
            try
            {
                udpSock.Send(data, data.Length, iep);
            }
            catch (Exception e)
            {
                Console.WriteLine("UDP Error " + e.Message);
            }
        }

        /// <summary>
        /// Starts another receive that uses the same callback.
        /// </summary>
        public override void ReceiveData()
        {
            udpSock.BeginReceive(new AsyncCallback(UDP_OnReceive), null);
        }

        public override string Read()
        {
            return System.Text.Encoding.ASCII.GetString(_answer);
        }

        /// <summary>
        /// Copies from the start of the buffer, capped at its length: asking for 10 bytes with 4
        /// buffered returns 4.
        /// </summary>
        public override byte[] ReadBytes(int len)
        {
            byte[] buffer = new byte[Math.Min(len, _answer.Length)];
            Array.Copy(_answer, buffer, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// The protocol object does the parsing; this class only passes the decoded text through.
        /// </summary>
        public override void ParseData(string data)
        {
            protocol.parseData(data);
        }

        public override void ParseData(ref Byte[] data)
        {
            protocol.parseData(ref data);
        }


        /// <summary>
        /// Succeeds only if the protocol sees a handshake reply within the polling window. It sets
        /// _isConnected and raises Connected or ConnectionError to match.
        /// </summary>
        public override bool ping()
        {
            bool handshakeReceived = false;
            // Cleared first so a handshake left over from an earlier call does not count.
            protocol.handShakeReceived = false;

            // Fixed command bytes, sent before the protocol's handshake message.
            byte[] command = new byte[4] { 0x38, 0x80, 0x83, 0x81 };

            Send(command);
            Send(protocol.handshake());
            // Five checks with 500 ms sleeps between them give a window of about 2.5 seconds.
            int retry = 5;
            while (retry > 0)
            {
                retry--;
                if (protocol.handShakeReceived)
                {
                    handshakeReceived = true;
                    break;
                }
                System.Threading.Thread.Sleep(500);
            }

            if (handshakeReceived)
            {
                Console.WriteLine("Handcheck Received");
                _isConnected = true;
                if (Connected != null)
                    Connected();
            }
            else
            {
                Console.WriteLine("Handcheck NOT Received TIME OUT");
                _isConnected = false;
                if (ConnectionError != null)
                    ConnectionError();
            }

            return handshakeReceived;
        }


        /// <summary>
        /// Sends the protocol's security query and waits up to about 2.5 seconds for the received
        /// security state to leave NONE.
        /// </summary>
        public override bool isSecure()
        {
            bool securityIsOn = false;


            Send(protocol.security());
            int retry = 5;
            while (retry > 0)
            {
                retry--;
                if (protocol.securityReceived != SydaLia.Protocols.Protocol.SECURITY.NONE)
                {
                    break;
                }
                System.Threading.Thread.Sleep(500);
            }


            // Only ON counts as secure; NONE after a timeout returns false.
            securityIsOn = (protocol.securityReceived == Protocols.Protocol.SECURITY.ON);

            return securityIsOn;
        }



        /// <summary>
        /// Raised when a receive fails and when ping times out.
        /// </summary>
        public event ConnectionErrorHandler ConnectionError;


        /// <summary>
        /// Raised only by a successful ping.
        /// </summary>
        public event ConnectedHandler Connected;
    }
}
