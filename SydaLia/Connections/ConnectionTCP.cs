/*
 * Talks to a device over TCP. addConnectionParams builds the endpoint, Connect opens the socket
 * asynchronously, and once connected a self-renewing read loop passes each received chunk to the
 * protocol parser and into the shared _answer buffer. Sends are asynchronous. The SendWaitResponse
 * family, the file senders and WaitAnswer clear _answer, send, then poll it until a reply arrives
 * or a deadline passes. _answer is shared between the receive callback thread and the polling
 * caller, with writes guarded by _answerLock. The protocol's data_type decides whether each chunk
 * replaces _answer or is appended, and ping and isSecure poll flags the protocol sets while
 * parsing.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;
using SydaLia.Parameters;
using SydaLia.Protocols;

namespace SydaLia.Connections
{
    public class ConnectionTCP : Connection
    {

        #region Member Variables

        private ConnectionParamsTCP tcpParams;

        private bool _isConnected = false;

        public TcpClient tcpSock;
        public IPEndPoint iep;

        int localPort = 0;

        /// <summary>
        /// Latest reply bytes. In READ_LINE mode each chunk replaces it; in READ_BYTES mode chunks
        /// accumulate. Senders reset it to empty first, so a non-empty array means a reply arrived
        /// after the send.
        /// </summary>
        private byte[] _answer = new byte[0];
        private readonly object _answerLock = new object();

        /// <summary>
        /// Payload bytes per file packet. FilePacket and both file senders step through the data by
        /// this amount, so with 50 a 120-byte file goes out as 3 packets.
        /// </summary>
        private int _packetSize = 50;

        public int PacketSize {
            get
            {
                return _packetSize;

            }
            set
            {
                _packetSize = value;
            }
            
        }  
    #endregion

        public override ConnectionParams getConnectionParams()
        {
            return this.tcpParams;
        }
        /// <summary>
        /// Any failure, including a param that is not a ConnectionParamsTCP, surfaces as the same
        /// generic exception. iep is set only on success, and Connect needs it.
        /// </summary>
        public override void addConnectionParams(ConnectionParams param)
        {
            try
            {
                this.tcpParams = (ConnectionParamsTCP)param;
                if (!isParametersValid(tcpParams))
                    throw new Exception("There are incorrect parameters");
           
                this.iep = new IPEndPoint(tcpParams.ipAddress, tcpParams.port);
            }
            catch
            {
                throw new Exception("Problem was ocurred adding parameters");
            }
        }

        private bool isParametersValid(ConnectionParamsTCP tcpParams)
        {
            bool valid = true;

            return valid;
        }

        #region Connection Override
        /// <summary>
        /// Returns before the connection exists. ConnectCallback later sets _isConnected and starts
        /// the read loop; a Send made before then fails and is only logged.
        /// </summary>
        public override void Connect()
        {
            try
            {
                this.tcpSock = new TcpClient();
                this.tcpSock.BeginConnect(this.iep.Address, this.iep.Port, ConnectCallback, null);
            }
            catch (Exception ex)
            {
                _isConnected = false;
                Console.WriteLine("Error: Connect(): " + ex.Message);
            }
        }

        private void ConnectCallback(IAsyncResult result)
        {
            try
            {
                // EndConnect throws if the connection failed, which skips starting the read loop.
                this.tcpSock.EndConnect(result);
                this._isConnected = true;
                //Just start reading asyncronically
                ReceiveData();
            }
            catch (Exception e)
            {
                _isConnected = false;
                Console.WriteLine("TCP Error " + e.Message);
            }
        }

        /// <summary>
        /// Completion of each asynchronous read. It handles one chunk, then re-arms itself with the
        /// same buffer, so only one read is outstanding at a time.
        /// </summary>
        private void TCP_OnReceive(System.IAsyncResult result)
        {
            // Disconnect clears the flag first, so a read that completes after disconnecting ends
            // the loop here.
            if (_isConnected == false)
                return;
            int read;
            NetworkStream NetStream;
            try
            {
                NetStream = tcpSock.GetStream();
                //Read will attempt to read the entire packet.
                read = NetStream.EndRead(result);
            }
            catch
            {
                Disconnect();
                return;
            }
            // A zero-byte read means the peer closed the socket.
            if (read == 0)
            {
                //No Error but connection closed.
                Disconnect();
                MessageBox.Show("The connection has been closed!");
                return;
            }
            //getbuffer
            byte[] TCPBuffer = result.AsyncState as byte[];

            // In READ_LINE mode the chunk is parsed as text and then replaces _answer, so only the
            // newest chunk is kept.
            if (protocol.data_type == Protocol.DATA_TYPE.READ_LINE)
            {
                string msg = System.Text.Encoding.ASCII.GetString(TCPBuffer, 0, read);
            
                ParseData(msg.ToString());
                lock (_answerLock)
                {
                    Array.Resize(ref _answer, read);
                    Array.Copy(TCPBuffer, _answer, read);
                }
            }
            else
            {
                // In byte mode chunks are appended, e.g. 4 bytes held plus 6 read gives 10, and
                // the whole accumulated buffer is parsed while the lock is held.
                lock (_answerLock)
                {
                    int n = _answer.Length;

                    Array.Resize(ref _answer, (n + read));

                    Array.Copy(TCPBuffer, 0, _answer, n, read);


                    ParseData(ref _answer);
                }
            }
            Console.WriteLine("READ: " + Encoding.ASCII.GetString(TCPBuffer, 0, read));
            //Keep Readers Reading
            NetStream.BeginRead(TCPBuffer, 0, TCPBuffer.Length, TCP_OnReceive, TCPBuffer);
        }


        /// <summary>
        /// Clearing the flag before closing lets the pending read callback exit quietly. Shutdown
        /// is attempted only while the socket still reports connected, and errors are only logged.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                this._isConnected = false;
                if (this.tcpSock.Connected)
                    this.tcpSock.Client.Shutdown(SocketShutdown.Both);
                this.tcpSock.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: Disconnect(): " + ex.ToString());
            }
        }

        public override bool isConnected()
        {
            return this._isConnected;
        }

        public override void Send(string data)
        {
            byte[] returndata = Encoding.ASCII.GetBytes(data);
            Send(returndata);
        }

        public override string SendWaitResponse(string data)
        {
            return SendWaitResponse(data, tcpParams.ResponseBufferWaitInSeconds);
        }


        public override string SendWaitResponse(string data, long waitForResponseSeconds)
        {
            return SendWaitResponse(data, "OK", waitForResponseSeconds);
        }

        public override string SendWaitResponse(string data, string responseString)
        {
            return SendWaitResponse(data, responseString, tcpParams.ResponseBufferWaitInSeconds);
        }


        /// <summary>
        /// Clears _answer, sends, then polls every 10 ms until the reply contains responseString or
        /// one of READY, ERR or "OK\r", or the deadline passes. A partial reply is still returned
        /// at the deadline; only an empty buffer yields "ERROR Time out".
        /// </summary>
        public override string SendWaitResponse(string data, string responseString, long waitForResponseSeconds)
        {
            lock (_answerLock) _answer = new byte[0];
            Send(data);
            DateTime dEnd = DateTime.Now.AddSeconds(waitForResponseSeconds);
            while (dEnd > DateTime.Now)
            {
                string answerString = Encoding.ASCII.GetString(_answer);
                if (_answer.Length > 0 && (answerString.Contains(responseString) || answerString.Contains("READY") ||
                    answerString.Contains("ERR") || answerString.Contains("OK\r")))
                {
                    break;
                }
                Thread.Sleep(10);
            }

            if (_answer.Length == 0)
            {
                Console.WriteLine("TCP Response Time Out");
                return "ERROR Time out";
            }

            return Encoding.ASCII.GetString(_answer);
        }

        /// <summary>
        /// Switches the protocol to byte mode so chunks accumulate. It then polls every 100 ms, up
        /// to ResponseBufferWaitInSeconds, until something has arrived and the socket has nothing
        /// left to read. Text mode is restored afterwards, and on timeout the empty array is
        /// returned.
        /// </summary>
        public override byte[] SendWaitResponseBuffer(string data)
        {
            lock (_answerLock) _answer = new byte[0];
            protocol.data_type = Protocol.DATA_TYPE.READ_BYTES;
            Send(data);

            DateTime dEnd = DateTime.Now.AddSeconds(tcpParams.ResponseBufferWaitInSeconds);
            while ((_answer.Length == 0 || tcpSock.Available > 0) && dEnd > DateTime.Now)
            {
                Thread.Sleep(100);
            }

            if (_answer.Length == 0)
            {
                Console.WriteLine("TCP Response Time Out");
            }

            protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
            return _answer;
        }

        /// <summary>
        /// Frames one file packet: packet number hi/lo, length hi/lo, data, 0, 0
        /// </summary>
        private byte[] FilePacket(byte[] data, int position, int packetNum)
        {
            // The last packet may be shorter: 120 bytes with size 50 gives 50, 50 and 20. The
            // length field counts data plus 2, and the two trailing bytes stay zero from
            // allocation. Packet 300 with 50 data bytes starts 1, 44, 0, 52 and is 56 bytes long.
            int packetLength = Math.Min(_packetSize, data.Length - position);
            byte[] packet = new byte[packetLength + 6];
            packet[0] = (byte)(packetNum / 256);
            packet[1] = (byte)(packetNum % 256);
            packet[2] = (byte)((packetLength + 2) / 256);
            packet[3] = (byte)((packetLength + 2) % 256);
            Array.Copy(data, position, packet, 4, packetLength);
            return packet;
        }

        /// <summary>
        /// Returns as soon as any byte is in _answer, not when a full reply is complete, or an
        /// empty string if nothing arrives in time. Callers clear _answer first.
        /// </summary>
        private string WaitAnswer(long waitForResponseSeconds)
        {
            DateTime dEnd = DateTime.Now.AddSeconds(waitForResponseSeconds);
            while (_answer.Length == 0 && dEnd > DateTime.Now)
            {
                Thread.Sleep(10);
            }
            return Encoding.ASCII.GetString(_answer);
        }

        public override string SendFileWaitResponse(byte[] data)
        {
            string answer = string.Empty;
            int packetNum = 0;
            // cancelFileSend is checked before each packet, so cancelling takes effect after the
            // current packet's reply.
            for (int position = 0; position < data.Length && !cancelFileSend; position += _packetSize)
            {
                byte[] packet = FilePacket(data, position, ++packetNum);
                // _answer is cleared once per packet, not per retry, so a late reply to an earlier
                // attempt also ends the wait.
                lock (_answerLock) _answer = new byte[0];
                // Up to 3 attempts with a 5-second wait each, so a silent device stops the
                // transfer after about 15 seconds.
                int tryNum = 3;
                do
                {
                    Console.WriteLine("Sending Packet : " + packetNum);
                    Send(packet);
                    answer = WaitAnswer(5);
                }
                while (answer.Length == 0 && --tryNum > 0);

                if (answer.Length == 0)
                {
                    Console.WriteLine("TCP Response Time Out - STOP SENDING");
                    callFilePacketWasSend(0, 0, "TCP Response Time Out");
                    return "Time Out";
                }
                if (answer.Contains("ERR"))
                {
                    // The reported message starts at the first ERR in the reply.
                    callFilePacketWasSend(0, 0, answer.Substring(answer.IndexOf("ERR")));
                    return answer;
                }
                // Progress is reported as packets sent out of the ceiling of data length over
                // packet size.
                callFilePacketWasSend(packetNum, (data.Length + _packetSize - 1) / _packetSize, null);
            }
            return answer;
        }

        /// <summary>
        /// Like SendFileWaitResponse, but with one attempt per packet and the configured
        /// ResponseWaitInSeconds. Its ERR check ignores case, and it returns without a progress
        /// callback when ERR is found.
        /// </summary>
        public override string SendEDIDFileWaitResponse(byte[] data)
        {
            int packetNum = 0;
            for (int position = 0; position < data.Length && !cancelFileSend; position += _packetSize)
            {
                lock (_answerLock) _answer = new byte[0];
                Send(FilePacket(data, position, ++packetNum));
                string answer = WaitAnswer(tcpParams.ResponseWaitInSeconds);
                if (answer.Length == 0)
                {
                    Console.WriteLine("TCP Response Time Out");
                    callFilePacketWasSend(0, 0, "TCP Response Time Out");
                    return "Time Out";
                }
                if (answer.ToUpper().Contains("ERR"))
                {
                    return answer;
                }
                callFilePacketWasSend(packetNum, (data.Length + _packetSize - 1) / _packetSize, null);
            }
            // _answer still holds the last packet's reply here, so this normally returns that
            // reply at once.
            return WaitAnswer(tcpParams.ResponseWaitInSeconds);
        }

        /// <summary>
        /// Starts the read loop. The buffer travels as the async state, so TCP_OnReceive can read
        /// it and reuse it for the next read.
        /// </summary>
        public override void ReceiveData()
        {
            byte[] TCPBuffer = new byte[this.tcpSock.ReceiveBufferSize];
            this.tcpSock.GetStream().BeginRead(TCPBuffer, 0, TCPBuffer.Length, TCP_OnReceive, TCPBuffer);
        }

        public override string Read()
        {
            return Encoding.ASCII.GetString(_answer);
        }

        /// <summary>
        /// Copies at most len bytes from the start of _answer; asking for 10 when 4 are held
        /// returns 4.
        /// </summary>
        public override byte[] ReadBytes(int len)
        {
            byte[] buffer = new byte[Math.Min(len, _answer.Length)];
            Array.Copy(_answer, buffer, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// Fire-and-forget write. Errors starting it are logged here and errors completing it in
        /// WriteCallback; none reach the caller.
        /// </summary>
        public override void Send(byte[] data)
        {
            try
            {
                NetworkStream NetStream = this.tcpSock.GetStream();
                NetStream.BeginWrite(data, 0, data.Length, this.WriteCallback, null);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: Send(): " + ex.Message);
            }
            Console.WriteLine("Send " + Encoding.ASCII.GetString(data, 0, data.Length));
        }

        private void WriteCallback(IAsyncResult result)
        {
            try
            {
                NetworkStream NetStream = this.tcpSock.GetStream();
                NetStream.EndWrite(result);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: Send(): " + ex.Message);
            }
        }

        public override void ParseData(string data)
        {
            protocol.parseData(data);
        }

        public override void ParseData(ref byte[] data)
        {
            protocol.parseData(ref data);
        }
        #endregion


        /// <summary>
        /// Sends HANDSHAKE, then checks protocol.handShakeReceived, which parseData sets on a
        /// handshake reply. It checks up to 5 times, waiting 500 ms and resending after each miss,
        /// giving up after about 3 seconds. The result overwrites _isConnected and raises Connected
        /// or ConnectionError.
        /// </summary>
        public override bool ping()
        {
            bool received = false;
            protocol.handShakeReceived = false; 
            SendCommand("HANDSHAKE", true);
            Thread.Sleep(500);

            int retry = 5;
            while (retry > 0)
            {
                retry--;
                if (protocol.handShakeReceived == true)
                {
                    received = true;
                    break;
                }
                Thread.Sleep(500);
                SendCommand("HANDSHAKE", true);
            }




            if (received == true)
            {
                Console.WriteLine("Handcheck Received");
                _isConnected = true;
                if (Connected != null)
                {
                    Connected();
                }
            }
            else
            {
                Console.WriteLine("Handcheck NOT Received TIME OUT");
                _isConnected = false;
                if (ConnectionError != null)
                {
                    ConnectionError();
                }
            }

            return received;
        }

        /// <summary>
        /// Sends the protocol's security query and polls securityReceived up to 5 times, 500 ms
        /// apart. Only ON counts as secure, so OFF or no answer returns false.
        /// </summary>
        public override bool isSecure()
        {
            bool isSecure = false;

            Send(protocol.security());

            int retry = 5;
            while (retry > 0)
            {
                retry--;
                if (protocol.securityReceived != Protocol.SECURITY.NONE)
                {
                    break;
                }
                Thread.Sleep(500);
            }

            isSecure = (protocol.securityReceived == Protocol.SECURITY.ON);
            return isSecure;
        }

        public event ConnectionErrorHandler ConnectionError;
        public event ConnectedHandler Connected;

    }

}
