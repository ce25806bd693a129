/*
 * Implements the connection over a System.IO.Ports serial port. Reception is event-driven: when
 * hasReceiveThread is set, the port's DataReceived handler runs ReceiveData. ReceiveData reads
 * either a text line or packet-sized byte chunks, passes them to the protocol parser, and stores
 * them in _answer under answerLock. The send-and-wait methods clear _answer, write, then poll it
 * until a marker shows up or a deadline passes, so they depend on that handler filling it from
 * another thread. The two file senders split data into framed packets and wait for a reply after
 * each, reporting progress through FilePacketWasSend.
 */
using System;
using System.Linq;
using System.Text;

using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

using SydaLia.Protocols;
using SydaLia.Parameters;

namespace SydaLia.Connections
{
    public class ConnectionSerial : Connection
    {
        #region members
        private ConnectionParamSerial serialParams;
        private SerialPort serialPort;
        /// <summary>
        /// A zero-length array means no reply has arrived since the last reset. The send methods
        /// reset it by assigning a new empty array, and ReceiveData writes it on the port's event
        /// thread.
        /// </summary>
        private byte[] _answer = new byte[0];
        private readonly object answerLock = new object();
        /// <summary>
        /// Sets both the largest chunk ReceiveData reads at once and the payload size of each file
        /// packet. A file packet is this plus 6 bytes, so the default 40 gives 46-byte frames.
        /// </summary>
        private int _packetSize = 40;
        /// <summary>
        /// Only the arrival of data sets this, so a freshly opened port reports not connected until
        /// the device sends something. The file senders and SendWaitResponseBuffer refuse to run
        /// until then.
        /// </summary>
        public bool _isConnected = false;

        public int PacketSize
        {
            get
            {
                return _packetSize;
            }
            set
            {
                _packetSize = value;
            }
        }

        #region Data End Byte
        private bool dataEndByteExist = false;
        private byte dataEndByte;
        public bool isExistDataEndByte
        {
            get
            {
                return dataEndByteExist;
            }
            set
            {
                dataEndByteExist = value;
            }
        }

        public byte DataEndByte
        {
            get
            {
                return dataEndByte;
            }
            // Assigning an end byte also turns the end-byte check on. Only the isExistDataEndByte
            // setter turns it off again.
            set
            {
                dataEndByte = value;
                dataEndByteExist = true;
            }
        }
        #endregion

        #endregion

        public override ConnectionParams getConnectionParams()
        {
            return serialParams;
        }


        #region My Function
        /// <summary>
        /// The catch also traps the validation exception thrown inside the try. Every failure,
        /// including passing a non-serial parameter type, therefore surfaces as the same generic
        /// exception.
        /// </summary>
        public override void addConnectionParams(ConnectionParams param)
        {
            try
            {
                serialParams = (ConnectionParamSerial)param;

                if (!isParametersValid(serialParams))
                {
                    throw new Exception("There is incorrect parameters");
                }
            }
            catch
            {
                throw new Exception("Problem was ocurred adding parameters");
            }
        }

        private bool isParametersValid(SydaLia.Parameters.ConnectionParamSerial serialParams)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Opens the named port separately from serialPort at 9600 baud, writes a fixed four-byte
        /// sequence and closes it. Any failure, including the port already being open, is silently
        /// ignored.
        /// </summary>
        public void swithToP3k(string port)
        {
            
            try
            {
                using (SerialPort portConn = new SerialPort(port, 9600))
                {
                    portConn.Open();
                    byte[] command = new byte[] { 0x38, 0x80, 0x83, 0x81 };
                    portConn.Write(command, 0, 4);
                    portConn.Close();
                }
            }
            catch
            { }
        }

        
        /// <summary>
        /// Creates a new SerialPort from the stored parameters on every call. Without
        /// hasReceiveThread no DataReceived handler is attached, so _answer never fills and the
        /// wait methods run to their deadlines.
        /// </summary>
        public override void Connect()
        {
            if (serialParams != null)
            {
                // initialize the serial port variable with the parameters
                serialPort = new SerialPort(serialParams.Port, serialParams.baud, serialParams.parity,
                                        serialParams.dataSize, serialParams.stopBits);
                
                serialPort.Close();
                try
                {
                    serialPort.Open();
                }
                catch
                {
                    // Every exception from Open, whatever its cause, is rethrown with this one
                    // message.
                    throw new Exception("The port is in use");
                }

                if (serialParams.hasReceiveThread)
                {
                    serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                }
            }
            else
            {
                throw new Exception("No parameters found (Use 'addConnectionParams' before call connect function).");
            }
        }

        /// <summary>
        /// Runs on the thread SerialPort uses for its events. The first data received is what marks
        /// the connection as connected.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            _isConnected = true;
            ReceiveData();
        }

        /// <summary>
        /// In line mode a SERIAL connection blocks in ReadLine until a newline arrives, while other
        /// connection types take whatever is buffered. The line then replaces _answer entirely. In
        /// byte mode chunks are appended instead. Any exception, such as a read timeout, is printed
        /// and swallowed.
        /// </summary>
        public override void ReceiveData()
        {
            try
            {
                
                if (protocol.data_type == Protocols.Protocol.DATA_TYPE.READ_LINE)
                {
                    string answer = "";
                    if (serialParams.connection_type == SydaLia.Parameters.CONNECTION_TYPE.SERIAL)
                    {
                        answer = serialPort.ReadLine();
                    }
                    else
                    {
                        // A short 50 ms read timeout is set before taking whatever text is already
                        // buffered.
                        serialPort.ReadTimeout = 50;
                        answer = serialPort.ReadExisting();
                    }
                    
                    if (answer != null)
                    {
                        ParseData(answer);
                    }
                    lock (answerLock)
                    {
                        // ASCII gives one byte per character, so the byte array and the string
                        // have the same length and the copy fills _answer exactly. Only the latest
                        // line is kept.
                        Array.Resize(ref _answer, answer.Length);
                        byte[] answerbytes = Encoding.ASCII.GetBytes(answer);
                        Array.Copy(answerbytes, _answer, answer.Length);
                    }
                }
                else
                {
                    // Reads at most one packet's worth. With nothing buffered the method returns
                    // here, before _buffer_data is updated.
                    int tempsize = Math.Min(_packetSize, serialPort.BytesToRead);
                    if (tempsize <= 0)
                        return;
                    byte[] temp = ReadBytes(tempsize);

                    #region Data End Byte handling
                    if (isExistDataEndByte)
                    {
                        // Keeps appending whatever is currently buffered until the collected bytes
                        // contain the end byte, so one message may span several reads.
                        while (!temp.Contains(dataEndByte))
                        {
                            byte[] tempadd = ReadBytes(serialPort.BytesToRead);
                            Array.Resize(ref temp, temp.Length + tempadd.Length);
                            // Copies the new bytes onto the tail. For example, 40 bytes plus 10
                            // more grow temp to 50 and fill indexes 40 through 49.
                            Array.Copy(tempadd, 0, temp, temp.Length - tempadd.Length, tempadd.Length);
                        }
                    }
                    #endregion

                    // Passed by ref, so whatever array the protocol leaves in temp is what gets
                    // appended to _answer.
                    ParseData(ref temp);
                    lock (answerLock)
                    {
                        int origBufferSize = _answer.Length;
                        Array.Resize(ref _answer, origBufferSize + temp.Length);
                        Array.Copy(temp, 0, _answer, origBufferSize, temp.Length);
                    }
                    // Recurses once per chunk while bytes remain. With 130 bytes waiting and a
                    // packet size of 40, this runs four levels reading 40, 40, 40 and 10 bytes,
                    // assuming no more arrive meanwhile.
                    if (serialPort.BytesToRead > 0)
                        ReceiveData();
                }
                _buffer_data = _answer;
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        

        /// <summary>
        /// Exceptions are only printed, including the one raised when Connect was never called and
        /// serialPort is null.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                serialPort.Close();

                if (_isConnected)
                {
                    serialPort.Close();
                    _isConnected = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }


        }

        public override bool isConnected()
        {
            return _isConnected;
        }


        /// <summary>
        /// Writes the text unchanged and does not touch _answer. A closed port or a write error is
        /// only printed, never thrown.
        /// </summary>
        public override void Send(string data)
        {
            
            if (serialPort.IsOpen)
            {
                try
                {
                    Console.WriteLine("W:" + data);
                    serialPort.WriteTimeout = serialParams.recievieTimeOut;
                    serialPort.Write(data);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            else
            {
                Console.WriteLine("Not connected");
            }
        }

        /// <summary>
        /// Each frame holds a two-byte big-endian packet number starting at 1, a zero byte, a
        /// length byte equal to the payload length plus 2, the payload, and two zero bytes. With
        /// packetSize 40 and a 100-byte file, the payloads are 40, 40 and 20, so packet 3 starts 00
        /// 03 00 16 and is 26 bytes. A reply must contain "OK" within ResponseWaitInSeconds after
        /// every packet. Otherwise the failure event fires and the reply text, possibly empty, is
        /// returned.
        /// </summary>
        public override string SendEDIDFileWaitResponse(byte[] data)
        {
            int sizeToSend, i = 0, filesize, addressCounter;
            byte[] newPacket;
            DateTime responseWaitingTimeOut;

            string answerStr;

            // When not connected this returns an empty string without raising the progress event,
            // unlike SendFileWaitResponse.
            if (_isConnected)
            {
                if (serialPort.IsOpen)
                {
                    try
                    {
                        lock (answerLock) _answer = new byte[0];
                        sizeToSend = _packetSize + 6;
                        i = 0;
                        filesize = data.Length;
                        newPacket = new byte[sizeToSend];
                        serialPort.WriteTimeout = (int)(serialParams.ResponseWaitInSeconds * 1000);
                        responseWaitingTimeOut = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);
                        addressCounter = 0;

                        while (i < filesize)
                        {
                            if (cancelFileSend)
                            {
                                break;
                            }
                            responseWaitingTimeOut = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);

                            addressCounter++;

                            int tempSize = Math.Min(_packetSize, filesize - i);
                            // For packet 300 these two bytes are 0x01 and 0x2C (300 / 256 = 1, 300
                            // % 256 = 44).
                            newPacket[0] = (byte)(addressCounter / 256);
                            newPacket[1] = (byte)(addressCounter % 256);
                            newPacket[2] = 0x00;
                            newPacket[3] = (byte)(tempSize + 2);

                            System.Array.Copy(data, i, newPacket, 4, tempSize);

                            newPacket[4 + tempSize] = 0x00;
                            newPacket[5 + tempSize] = 0x00;

                            serialPort.Write(newPacket, 0, tempSize + 6);

                            i += tempSize;

                            while (_answer.Length == 0 && responseWaitingTimeOut > DateTime.Now)
                            {
                                Thread.Sleep(100);
                            }

                            if (_answer.Length == 0)
                            {
                                Console.WriteLine("Serial Response Time Out");
                            }
                            string answerString = System.Text.Encoding.ASCII.GetString(_answer);
                            // The buffer is cleared after each reply is read, so the next packet's
                            // wait only sees new data.
                            lock (answerLock) _answer = new byte[0];
                           
                            if (!answerString.Contains("OK"))
                            {
                                Console.WriteLine("Serial Response Time Out");
                                callFilePacketWasSend(0, 0, "");
                                return answerString;
                            }

                            // The total is the ceiling of filesize / packetSize. For example, a
                            // 100-byte file with 40-byte packets gives (100 + 39) / 40 = 3.
                            callFilePacketWasSend(addressCounter, (filesize + _packetSize - 1) / _packetSize, null);
                        }

                        // After the last packet, or after cancellation, this waits for a further
                        // message. Because the buffer was cleared above, it returns empty if none
                        // arrives.
                        responseWaitingTimeOut = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);
                        while (_answer.Length == 0 && responseWaitingTimeOut > DateTime.Now)
                        {
                            Thread.Sleep(100);
                        }
                        if (_answer.Length == 0)
                        {
                            Console.WriteLine("Serial Response Time Out");
                        }
                        answerStr = System.Text.Encoding.ASCII.GetString(_answer);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                        return string.Empty;
                    }
                    return answerStr;
                }
                else
                {
                    Console.WriteLine("Not connected");
                }
            }
            else
            {
                Console.WriteLine("Not connected");
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Uses ResponseWaitInSeconds as the deadline and "OK" as the marker.
        /// </summary>
        public override string SendWaitResponse(string data)
        {
            return SendWaitResponse(data, (serialParams.ResponseWaitInSeconds));
        }

        public override string SendWaitResponse(string data, long waitForResponseSeconds)
        {
            return SendWaitResponse(data, "OK", waitForResponseSeconds);
        }

        /// <summary>
        /// This overload takes its deadline from ResponseBufferWaitInSeconds rather than
        /// ResponseWaitInSeconds.
        /// </summary>
        public override string SendWaitResponse(string data, string responseString)
        {
            return SendWaitResponse(data, responseString, serialParams.ResponseBufferWaitInSeconds);
        }
        /// <summary>
        /// Clears the buffer, writes, then polls every 100 ms until the reply contains
        /// responseString, READY, ERR or OK\r, or the deadline passes. A 3-second wait means about
        /// 30 polls. Whatever the buffer holds at that point is returned, so a timeout yields an
        /// empty or partial reply. Exceptions return an empty string. It checks only the port, not
        /// _isConnected.
        /// </summary>
        public override string SendWaitResponse(string data, string responseString, long waitForResponseSeconds)
        {
            try
            {
                
                lock (answerLock) _answer = new byte[0];
                Console.WriteLine("W:" + data);

                // The write timeout uses the same number of seconds as the reply wait, converted
                // to milliseconds.
                serialPort.WriteTimeout = (int)(waitForResponseSeconds * 1000);
                serialPort.Write(data);

                DateTime responseWaitingTimeOut = DateTime.Now.AddSeconds(waitForResponseSeconds);
                while (responseWaitingTimeOut > DateTime.Now)
                {
                    string answerString = System.Text.Encoding.ASCII.GetString(_answer);
                    if (_answer.Length > 0 && (answerString.Contains(responseString) || answerString.Contains("READY") ||
                        answerString.Contains("ERR") || answerString.Contains("OK\r")))
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
                if (_answer.Length == 0)
                {
                    Console.WriteLine("Serial Response Time Out");
                }
                string myStr = System.Text.Encoding.ASCII.GetString(_answer);

                

                return myStr;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return string.Empty;
            }
         }

        /// <summary>
        /// Uses the same frame layout as SendEDIDFileWaitResponse, with several differences. The
        /// buffer is cleared before each packet, each packet gets a fixed 60-second wait polled
        /// every 50 ms, and a reply containing ERR aborts at once with the failure event. Any other
        /// non-empty reply ends the wait and counts as accepted, whether or not it contains OK.
        /// </summary>
        public override string SendFileWaitResponse(byte[] data)
        {
            int retryCount = 3;
            if (_isConnected)
            {
                if (serialPort.IsOpen)
                {
                    try
                    {
                        lock (answerLock) _answer = new byte[0];
                        int sizeToSend = _packetSize + 6;
                        int i = 0;
                        int filesize = data.Length;
                        byte[] newPacket = new byte[sizeToSend];
                        serialPort.WriteTimeout = (int)(serialParams.ResponseWaitInSeconds * 1000);
                        DateTime responseWaitingTimeOut = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);
                        int addressCounter = 0;

                        while (i < filesize)
                        {
                            if (cancelFileSend)
                            {
                                break;
                            }
                            lock (answerLock) _answer = new byte[0];

                            responseWaitingTimeOut = DateTime.Now.AddSeconds(60);

                            addressCounter++;

                            int tempSize = Math.Min(_packetSize, filesize - i);
                            newPacket[0] = (byte)(addressCounter / 256);
                            newPacket[1] = (byte)(addressCounter % 256);
                            newPacket[2] = 0x00;
                            newPacket[3] = (byte)(tempSize + 2);

                            System.Array.Copy(data, i, newPacket, 4, tempSize);

                            newPacket[4 + tempSize] = 0x00;
                            newPacket[5 + tempSize] = 0x00;
                            
                            serialPort.Write(newPacket, 0, tempSize + 6);

                            i += tempSize;

                            while (_answer.Length == 0 && responseWaitingTimeOut > DateTime.Now)
                            {
                                Thread.Sleep(50);
                                if (_answer.Length > 0)
                                {
                                    string answerString = System.Text.Encoding.ASCII.GetString(_answer);
                                    if (answerString.Contains("ERR"))
                                    {

                                        Console.WriteLine("Serial Response Time Out");
                                        callFilePacketWasSend(0, 0, "");
                                        return answerString;
                                    }
                                    else if (answerString.Contains("OK"))
                                    {
                                        break;
                                    }
                                }
                            }
                            string tempAnswer = System.Text.Encoding.ASCII.GetString(_answer);

                            if (_answer.Length == 0)
                            {
                                Console.WriteLine("Serial Response Time Out");
                                callFilePacketWasSend(0, 0, "");
                                // retryCount is shared across the whole transfer, so three
                                // timeouts anywhere, not per packet, end the send with "Time Out".
                                retryCount--;
                                if (retryCount == 0)
                                {
                                    return "Time Out";
                                }
                                // Rewinding the offset and the packet number makes the next pass
                                // resend the same frame.
                                i -= tempSize;
                                addressCounter--;
                                continue;
                            }
                            callFilePacketWasSend(addressCounter, (filesize + _packetSize - 1) / _packetSize, null);

                        }
                        // Waits for a final message after the last packet, with the shorter
                        // ResponseWaitInSeconds deadline.
                        responseWaitingTimeOut = DateTime.Now.AddSeconds(serialParams.ResponseWaitInSeconds);
                        while (_answer.Length == 0 && responseWaitingTimeOut > DateTime.Now)
                        {
                            Thread.Sleep(50);
                        }
                        if (_answer.Length == 0)
                        {
                            Console.WriteLine("Serial Response Time Out");
                        }
                        string answerStr = System.Text.Encoding.ASCII.GetString(_answer);
                        return answerStr;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                        callFilePacketWasSend(0, 0, "");
                        callErrorConnected();
                        return string.Empty;
                    }
                }
                else
                {
                    Console.WriteLine("Not connected");
                    callFilePacketWasSend(0, 0, "");
                }
            }
            else
            {
                Console.WriteLine("Not connected");
                callFilePacketWasSend(0, 0, "");
            }
            return string.Empty;
        }

        /// <summary>
        /// Switches the protocol to byte mode so ReceiveData appends raw chunks, then writes. After
        /// an initial 1-second sleep it keeps sleeping in 1-second steps while nothing has arrived
        /// before the deadline or while bytes are still waiting at the port. Line mode is restored
        /// afterwards on both the success and the error path, whatever mode was set before the
        /// call.
        /// </summary>
        public override byte[] SendWaitResponseBuffer(string data)
        {

            if (_isConnected)
            {
                if (serialPort.IsOpen)
                {
                    try
                    {
                        lock (answerLock) _answer = new byte[0];
                        Console.WriteLine("W:" + data);
                        this.protocol.data_type = Protocol.DATA_TYPE.READ_BYTES;

                        serialPort.WriteTimeout = serialParams.recievieTimeOut;
                        serialPort.Write(data);

                        DateTime responseWaitingTimeOut = DateTime.Now.AddSeconds(serialParams.ResponseBufferWaitInSeconds);
                        Thread.Sleep(1000);
                        while ((_answer.Length == 0 && responseWaitingTimeOut > DateTime.Now) || serialPort.BytesToRead > 0)
                        {
                            Thread.Sleep(1000);
                        }
                        if (_answer.Length == 0)
                        {
                            Console.WriteLine("Serial Response Time Out");
                        }
                        this.protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
                        return _answer;

                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        this.protocol.data_type = Protocol.DATA_TYPE.READ_LINE;
                    }
                }
                else
                {
                    Console.WriteLine("Not connected");
                }
            }
            else
            {
                Console.WriteLine("Not connected");
            }
            // Reached when not connected or after an exception, returning whatever the buffer
            // currently holds without clearing it first.
            return _answer;
        }
        #endregion

        #region have to be defined members
        /// <summary>
        /// Unlike Send(string), this neither checks that the port is open nor catches write
        /// exceptions.
        /// </summary>
        public override void Send(byte[] data)
        {
            serialPort.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Blocks in ReadLine until a line arrives. A timeout or other exception is printed and
        /// null is returned.
        /// </summary>
        public override string Read()
        {
            string retString = null;
            try
            {
                while (true)
                {
                    string tempString = serialPort.ReadLine();
                    if (tempString != null)
                    {
                        retString = tempString;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return retString;
        }

        /// <summary>
        /// SerialPort.Read may return fewer bytes than requested. The array still has length len,
        /// with any unfilled tail left as zeros.
        /// </summary>
        public override byte[] ReadBytes(int len)
        {
            byte[] buffer = new byte[len];
            serialPort.Read(buffer, 0, len);
            return buffer;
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
        /// Lists the port names currently present on the machine.
        /// </summary>
        public static string[] getPorts()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Clears the protocol's handshake flag, sends HANDSHAKE, then checks the flag up to 5
        /// times, 500 ms apart, resending after each miss. That is up to 6 sends over about 2.5 s.
        /// The flag can only be set by received data passing through ReceiveData into
        /// protocol.parseData. The outcome is also raised as Connected or ConnectionError.
        /// </summary>
        public override bool ping()
        {
            bool isSucceeded = false;

            protocol.handShakeReceived = false;
            SendCommand("HANDSHAKE", true);
            int numberOfTries = 5;

            while (numberOfTries > 0)
            {
                numberOfTries--;
                if (protocol.handShakeReceived)
                {
                    isSucceeded = true;
                    break;
                }
                Thread.Sleep(500);
                SendCommand("HANDSHAKE", true);
            }

            if (isSucceeded)
            {
                Console.WriteLine("Handshake Received");
                callConnected();
            }
            else
            {
                Console.WriteLine("Handcheck NOT Received TIME OUT");
                callErrorConnected();
            }

            return isSucceeded;
        }

        public override bool isSecure()
        {
            return false;
        }
    }
}
