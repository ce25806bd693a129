using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SydaLia.Connections;
using SydaLia.Parameters;
using SydaLia.Protocols;
using SydaLiaDialogs;
using Xunit;

namespace VP728.Tests
{
    static class Loopback
    {
        // A loopback port free for both UDP and TCP (the stand-in listens on both).
        public static int FreePort()
        {
            while (true)
            {
                var tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                int free = ((IPEndPoint)tcp.LocalEndpoint).Port;
                try { new UdpClient(new IPEndPoint(IPAddress.Loopback, free)).Close(); return free; }
                catch (SocketException) { }
                finally { tcp.Stop(); }
            }
        }

        // ConnectionUDP binds the local port kept in the user's settings, which every process of this user shares:
        // give this process one of its own.
        public static void NewLocalUdpPort()
        {
            int port;
            // Binding port 0 makes the OS pick a free UDP port; the socket is closed at once and
            // only the number is kept.
            using (var u = new UdpClient(0)) port = ((IPEndPoint)u.Client.LocalEndPoint).Port;
            // Reflection reaches the library's Settings.Default and writes the number into its
            // localPort property.
            object settings = typeof(Connection).Assembly.GetType("SydaLia.Properties.Settings").GetProperty("Default").GetValue(null);
            settings.GetType().GetProperty("localPort").SetValue(settings, port);
        }

        // Waits for done() without pumping WinForms: the dialog's queued Close would dispose it, and the protocol's
        // handler list, which still holds the dialog first, would then stop at it.
        public static bool WaitFor(Func<bool> done, int ms = 3000)
        {
            // With the default 3000 ms this checks every 20 ms, some 150 times; done() is asked
            // once more at the end so a condition met right at the deadline still passes.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end) Thread.Sleep(20);
            return done();
        }

        // What a caller sees of the protocol's answers: (type, values) in arrival order.
        public static List<Tuple<string, string[]>> Record(PTeltavexNative protocol)
        {
            var seen = new List<Tuple<string, string[]>>();
            // The handler is added after any already subscribed. Every touch of seen, here, in
            // Count and in the tests, locks it, so answers that arrive on another thread don't
            // race the test's reads.
            protocol.dataReceived += (data, type, kid) => { lock (seen) seen.Add(Tuple.Create(type, data)); };
            return seen;
        }

        public static int Count(List<Tuple<string, string[]>> seen, string type)
        {
            lock (seen) return seen.Count(s => s.Item1 == type);
        }

        // Fills the connect dialog as a user would and presses Connect.
        public static ConnectionDlg Connect(int port, bool udp, ProtocolName protocol)
        {
            NewLocalUdpPort();
            var dlg = new ConnectionDlg { IsUDP = udp, protocol = protocol, ShowErrors = false };
            // Show, not ShowDialog, so this call returns and the test can fill the fields; the UDP
            // address and port boxes are filled for TCP connects as well.
            dlg.Show();
            dlg.tb_udpAddress.EditText = "127.0.0.1";
            dlg.tb_udpPort.EditText = port.ToString();
            // The private click handler is invoked directly; when it returns, dlg.connect and
            // DialogResult hold whatever the connect attempt produced.
            typeof(ConnectionDlg).GetMethod("btn_connect_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dlg, new object[] { dlg, EventArgs.Empty });
            return dlg;
        }

        public static void Close(ConnectionDlg dlg)
        {
            // connect is null when the attempt never built a connection, hence the check; the
            // connection is disconnected before the dialog is disposed.
            if (dlg.connect != null) dlg.connect.Disconnect();
            dlg.Dispose();
        }
    }

    // The device stand-in on a free port.
    sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Chosen as the object is built, before the constructor starts the process, and passed to
        /// it as --port.
        /// </summary>
        public readonly int Port = Loopback.FreePort();
        readonly Process process;
        readonly List<string> log = new List<string>();

        public StandIn(string args = "")
        {
            var ready = new ManualResetEvent(false);
            process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", "DeviceStandIn.exe --port " + Port + " " + args)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                },
            };
            process.OutputDataReceived += (s, e) => { lock (log) log.Add(e.Data ?? ""); ready.Set(); };
            process.Start();
            process.BeginOutputReadLine();
            Assert.True(ready.WaitOne(10000), "device stand-in did not start");
        }

        // Whether the stand-in logged this request.
        public bool Saw(string request)
        {
            lock (log) return log.Exists(line => line.EndsWith("< " + request));
        }

        // How many requests that start so the stand-in logged.
        public int Count(string request)
        {
            // Contains matches a prefix, so Count("Y 1 3") also counts "Y 1 30"; ignored lines
            // carry "(ignored)" right after "< " and are not counted for a request that starts
            // with Y.
            lock (log) return log.Count(line => line.Contains("< " + request));
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that is
            // ignored so the process object is still disposed.
            try { process.Kill(); } catch (InvalidOperationException) { }
            process.Dispose();
        }
    }

    // A peer for file sends: records each framed packet, answers it by packet count (null: stays silent).
    sealed class FilePeer : IDisposable
    {
        public readonly List<byte[]> Packets = new List<byte[]>();
        public readonly Connection Conn;
        /// <summary>
        /// Gets the 1-based count of packets received so far and returns the text to send back, or
        /// null to stay silent.
        /// </summary>
        readonly Func<int, string> answer;
        readonly UdpClient udp;
        readonly TcpListener listener;
        readonly TcpClient client;

        public FilePeer(bool tcp, Func<int, string> answer)
        {
            this.answer = answer;
            if (tcp)
            {
                // The library's ConnectionTCP connects to this listener; the socket accepted from
                // it is the peer's end.
                listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var c = new ConnectionTCP { protocol = new Protocol3000() };
                c.addConnectionParams(new ConnectionParamsTCP { ipAddress = IPAddress.Loopback, port = ((IPEndPoint)listener.LocalEndpoint).Port });
                c.Connect();
                client = listener.AcceptTcpClient();
                // Connect can return while the connect is still pending, as a ReceiveTests case
                // shows, so tcpSock.Connected is polled first.
                Assert.True(Loopback.WaitFor(() => c.tcpSock.Connected));
                Conn = c;
                new Thread(TcpLoop) { IsBackground = true }.Start();
            }
            else
            {
                udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                // Called before the ConnectionUDP is built so the connection binds a local port of
                // this process's own.
                Loopback.NewLocalUdpPort();
                var c = new ConnectionUDP { protocol = new Protocol3000() };
                c.addConnectionParams(new ConnectionParamsUDP { ipAddress = IPAddress.Loopback, port = ((IPEndPoint)udp.Client.LocalEndPoint).Port });
                c.Connect();
                Conn = c;
                new Thread(UdpLoop) { IsBackground = true }.Start();
            }
        }

        void UdpLoop()
        {
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    // Each datagram is taken as one whole packet, and the reply goes back to its
                    // sender. Closing udp in Dispose makes Receive throw, which ends the loop.
                    byte[] packet = udp.Receive(ref from);
                    Reply(packet, b => udp.Send(b, b.Length, from));
                }
            }
            catch (Exception) { }
        }

        void TcpLoop()
        {
            try
            {
                NetworkStream s = client.GetStream();
                while (true)
                {
                    byte[] head = ReadExactly(s, 4); // packet number hi/lo, length hi/lo (data + 2)
                    // For packet 3 of FileSendTests the head is 0,3,0,22, so 22 more bytes are
                    // read, 20 of data and 2 more, and all 26 bytes are recorded as one packet.
                    Reply(head.Concat(ReadExactly(s, head[2] * 256 + head[3])).ToArray(), b => s.Write(b, 0, b.Length));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Read may return fewer bytes than asked, so this loops; a return of 0 means the
        /// connection closed and throws, which ends TcpLoop.
        /// </summary>
        static byte[] ReadExactly(Stream s, int n)
        {
            var b = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = s.Read(b, got, n - got)) == 0) throw new EndOfStreamException();
            return b;
        }

        void Reply(byte[] packet, Action<byte[]> send)
        {
            int n;
            // n is this packet's 1-based place in Packets, e.g. 2 for the second; answer(n) is
            // asked after the lock is released.
            lock (Packets) { Packets.Add(packet); n = Packets.Count; }
            string a = answer(n);
            if (a != null) send(Encoding.ASCII.GetBytes(a));
        }

        public void Dispose()
        {
            // Closing the peer's sockets after the connection makes the blocking Receive or Read
            // throw, so the loop threads exit.
            Conn.Disconnect();
            if (udp != null) udp.Close();
            if (client != null) client.Close();
            if (listener != null) listener.Stop();
        }
    }

    public class ConnectionDlgTests
    {
        [Fact]
        public void OverTcp_ConnectsToTheDevice_AndItsAnswersReachDataReceived()
        {
            using (var device = new StandIn("--set 3=5"))
            {
                // false selects TCP: the dialog's IsUDP is off even though the UDP address boxes
                // are filled.
                ConnectionDlg dlg = Loopback.Connect(device.Port, false, ProtocolName.PTeltavex728);
                try
                {
                    Assert.IsType<ConnectionTCP>(dlg.connect);
                    Assert.Equal(CONNECTION_TYPE.TCP, dlg.connect.getConnectionParams().connection_type);
                    Assert.True(dlg.connect.isConnected());
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);

                    var seen = Loopback.Record((PTeltavexNative)dlg.connect.protocol);
                    dlg.connect.SendCommand("VIDEORESOLUTION", true);
                    Assert.True(Loopback.WaitFor(() => Loopback.Count(seen, "VIDEORESOLUTION") > 0));
                    lock (seen) Assert.Equal("5", seen.First(s => s.Item1 == "VIDEORESOLUTION").Item2[3]);
                }
                finally { Loopback.Close(dlg); }
            }
        }

        [Fact]
        public void OverTcp_NobodyListening_DoesNotConnect()
        {
            // FreePort returns a port whose probe sockets are closed again, so with nothing
            // listening the connect is refused.
            ConnectionDlg dlg = Loopback.Connect(Loopback.FreePort(), false, ProtocolName.PTeltavex728);
            try
            {
                Assert.False(dlg.connect.isConnected());
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            }
            finally { Loopback.Close(dlg); }
        }

        [Fact]
        public void OverTcp_DeviceDoesNotAnswer_ThenCancel_TheConnectionIsClosed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The listener never sends anything, so the dialog's connect gets no answer from this
            // peer.
            ConnectionDlg dlg = Loopback.Connect(((IPEndPoint)listener.LocalEndpoint).Port, false, ProtocolName.PTeltavex728);
            try
            {
                Ui.Call(dlg, "btn_cancel_Click", dlg, EventArgs.Empty);
                // The connect waited in the listener's backlog, so it can still be accepted after
                // cancel; the read loop below ends only when the dialog's side closes and Read
                // returns 0.
                using (TcpClient device = listener.AcceptTcpClient())
                {
                    device.ReceiveTimeout = 3000;
                    var buffer = new byte[1024];
                    while (device.GetStream().Read(buffer, 0, buffer.Length) > 0) { } // times out while the dialog's end stays open
                }
            }
            finally { Loopback.Close(dlg); listener.Stop(); }
        }

        [Fact]
        public void SerialBaudRate_ChosenThenCancelled_IsShownNextTime()
        {
            var first = new ConnectionDlg();
            string before = first.cmbxSerialBaudRate.Text;
            // chosen always differs from the stored value, so the test cannot pass just by the new
            // dialog showing the old rate.
            string chosen = before == "9600" ? "115200" : "9600";
            first.Show();
            first.cmbxSerialBaudRate.Text = chosen;
            Ui.Call(first, "btn_cancel_Click", first, EventArgs.Empty);
            // A fresh dialog reads the stored rate, so it shows chosen only if cancelling saved
            // it; the finally block stores before again so later runs start as they did.
            var next = new ConnectionDlg();
            try { Assert.Equal(chosen, next.cmbxSerialBaudRate.Text); }
            finally { next.cmbxSerialBaudRate.Text = before; Ui.Call(next, "saveProperties"); next.Dispose(); }
        }

        [Fact]
        public void PortOutOfRange_ShowsTheLibrarysMessage_AndTheDialogStaysOpen()
        {
            ConnectionDlg dlg = null;
            // 70000 is above the highest port, 65535; the test expects the library's message box
            // with that text, and the dialog left open and not OK.
            Ui.Modal<Form>(() => dlg = Loopback.Connect(70000, true, ProtocolName.PTeltavex728),
                shown => Assert.Equal("Problem was ocurred adding parameters", Ui.Get<string>(shown, "msgbox_text")),
                shown => shown.GetType().Name == "MessageBoxForm");
            try
            {
                Assert.False(dlg.IsDisposed);
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            }
            finally { dlg.Dispose(); }
        }

        [Theory]
        [InlineData(ProtocolName.P3000)]
        [InlineData(ProtocolName.PTeltavex)]
        public void OverUdp_P3000Syntax_ConnectsOnTheHandshakeAnswer(ProtocolName protocol)
        {
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Counted with Interlocked since the peer thread increments it; the test reads it
                // only after Connect has returned.
                var handshakes = 0;
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var from = new IPEndPoint(IPAddress.Any, 0);
                            // Only the exact handshake "#\r" is answered, with "~01@ OK\r\n"; any
                            // other datagram is dropped.
                            if (Encoding.ASCII.GetString(peer.Receive(ref from)) != "#\r") continue;
                            Interlocked.Increment(ref handshakes);
                            byte[] ok = Encoding.ASCII.GetBytes("~01@ OK\r\n");
                            peer.Send(ok, ok.Length, from);
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();

                ConnectionDlg dlg = Loopback.Connect(((IPEndPoint)peer.Client.LocalEndPoint).Port, true, protocol);
                try
                {
                    // A count above zero shows the connect sent the handshake before reporting
                    // success.
                    Assert.True(handshakes > 0);
                    Assert.True(dlg.connect.isConnected());
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                }
                finally { Loopback.Close(dlg); }
            }
        }
    }

    public class FileSendTests
    {
        /// <summary>
        /// Values 1 to 120 make each byte's place visible in a recorded packet.
        /// </summary>
        static readonly byte[] File = Enumerable.Range(1, 120).Select(i => (byte)i).ToArray(); // 50 + 50 + 20

        // Both transports, each with both file sends.
        public static IEnumerable<object[]> Ways =
            from tcp in new[] { false, true } from edid in new[] { false, true } select new object[] { tcp, edid };

        static string Send(Connection conn, bool edid)
        {
            return edid ? conn.SendEDIDFileWaitResponse(File) : conn.SendFileWaitResponse(File);
        }

        static byte[] Framed(int packet)
        {
            // Packet 3: length is min(50, 120 - 100) = 20, giving header 0,3,0,22, bytes 101 to
            // 120 and two zero bytes. High bytes are written as 0, which fits only packet numbers
            // under 256 and lengths up to 253; this file needs 3 packets of at most 50.
            int length = Math.Min(50, File.Length - 50 * (packet - 1));
            return new byte[] { 0, (byte)packet, 0, (byte)(length + 2) }
                .Concat(File.Skip(50 * (packet - 1)).Take(length)).Concat(new byte[] { 0, 0 }).ToArray();
        }

        [Theory]
        [MemberData(nameof(Ways))]
        public void FramesEachPacket_ReportsIt_AndReturnsTheLastAnswer(bool tcp, bool edid)
        {
            // The answer echoes the packet count, so a returned "~01@LOAD 3 OK" proves the send
            // returns the answer to its last packet.
            using (var peer = new FilePeer(tcp, n => "~01@LOAD " + n + " OK\r\n"))
            {
                var reported = new List<string>();
                // Each packet is reported as current/total, e.g. 2/3 after the second.
                peer.Conn.FilePacketWasSend += (current, total, error) => reported.Add(current + "/" + total);
                Assert.Equal("~01@LOAD 3 OK\r\n", Send(peer.Conn, edid));
                Assert.Equal(new[] { "1/3", "2/3", "3/3" }, reported);
                Assert.Equal(new[] { Framed(1), Framed(2), Framed(3) }, peer.Packets);
            }
        }

        [Theory]
        [MemberData(nameof(Ways))]
        public void StopsAtAnErrAnswer_AndReturnsIt(bool tcp, bool edid)
        {
            // An ERR answer to packet 2 must end the send there: no third packet arrives.
            using (var peer = new FilePeer(tcp, n => n == 2 ? "~01@LOAD ERR 005\r\n" : "~01@LOAD OK\r\n"))
            {
                Assert.Equal("~01@LOAD ERR 005\r\n", Send(peer.Conn, edid));
                Assert.Equal(2, peer.Packets.Count);
            }
        }

        [Theory]
        [MemberData(nameof(Ways))]
        public void StopsWhenCancelled(bool tcp, bool edid)
        {
            using (var peer = new FilePeer(tcp, n => "~01@LOAD OK\r\n"))
            {
                // Cancelling from the first report must stop the send after one packet, on either
                // transport and with either send method.
                peer.Conn.FilePacketWasSend += (current, total, error) => peer.Conn.cancelFileSend = true;
                Send(peer.Conn, edid);
                Assert.Single(peer.Packets);
            }
        }

        [Fact]
        public void SendFile_SilentPeer_TimesOutAfterThreeTries()
        {
            // Over TCP a silent peer makes SendFileWaitResponse send packet 1 three times in all,
            // then give up with a single error report.
            using (var peer = new FilePeer(true, n => null))
            {
                var errors = new List<string>();
                peer.Conn.FilePacketWasSend += (current, total, error) => errors.Add(error);
                Assert.Equal("Time Out", peer.Conn.SendFileWaitResponse(File));
                Assert.Equal(new[] { Framed(1), Framed(1), Framed(1) }, peer.Packets);
                Assert.Equal(new[] { "TCP Response Time Out" }, errors);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SendEDIDFile_SilentPeer_StopsAtTheUnansweredPacket(bool tcp)
        {
            using (var peer = new FilePeer(tcp, n => null))
            {
                // One second keeps the wait short; an EDID send stops at the first unanswered
                // packet without resending it, on both transports.
                peer.Conn.getConnectionParams().ResponseWaitInSeconds = 1;
                var errors = new List<string>();
                peer.Conn.FilePacketWasSend += (current, total, error) => errors.Add(error);
                Assert.Equal("Time Out", peer.Conn.SendEDIDFileWaitResponse(File));
                Assert.Equal(new[] { Framed(1) }, peer.Packets);
                Assert.Equal(new[] { (tcp ? "TCP" : "UDP") + " Response Time Out" }, errors);
            }
        }
    }

    public class ReceiveTests
    {
        [Fact]
        public void Udp_AnAnswerThatCannotBeParsed_DoesNotStopReceiving()
        {
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                Loopback.NewLocalUdpPort();
                var p2000 = new Protocol2000();
                var kids = new List<int>();
                // kids collects the kid of every answer the protocol raises, under a lock since
                // answers may arrive on another thread while WaitFor reads.
                p2000.dataReceived += (data, type, kid) => { lock (kids) kids.Add(kid); };
                var conn = new ConnectionUDP { protocol = p2000 };
                conn.addConnectionParams(new ConnectionParamsUDP { ipAddress = IPAddress.Loopback, port = ((IPEndPoint)peer.Client.LocalEndPoint).Port });
                conn.Connect();
                try
                {
                    // Datagrams go to the local port the connection itself bound, where a device's
                    // answers would arrive.
                    var to = new IPEndPoint(IPAddress.Loopback, ((IPEndPoint)conn.udpSock.Client.LocalEndPoint).Port);
                    peer.Send(new byte[] { 1, 2 }, 2, to); // shorter than a P2000 answer: its parse throws
                    // The pause lets the bad datagram be handled first, so the second must pass
                    // through a receive loop that has already seen the throw.
                    Thread.Sleep(200);
                    peer.Send(new byte[] { 1, 2, 3, 0x83 }, 4, to);
                    // Seeing kid 3 from the valid answer proves receiving went on after the failed
                    // parse.
                    Assert.True(Loopback.WaitFor(() => { lock (kids) return kids.Contains(3); }));
                }
                finally { conn.Disconnect(); }
            }
        }

        [Fact]
        public void Tcp_IsNotConnected_WhileTheConnectIsPending()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Backlog 1 and no Accept: the queue fills and stays full for the whole test.
            listener.Start(1);
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var queued = Enumerable.Range(0, 3).Select(i => new TcpClient()).ToList(); // fill the accept queue: later connects wait
            try
            {
                queued.ForEach(q => q.ConnectAsync(IPAddress.Loopback, port));
                // Gives the three queued connects time to take the backlog before the library's
                // own connect starts.
                Thread.Sleep(300);
                var c = new ConnectionTCP { protocol = new Protocol3000() };
                c.addConnectionParams(new ConnectionParamsTCP { ipAddress = IPAddress.Loopback, port = port });
                c.Connect();
                Thread.Sleep(300);
                // After another 300 ms the socket is still not connected, and isConnected must
                // report false while the connect is pending.
                Assert.False(c.tcpSock.Connected);
                Assert.False(c.isConnected());
                c.Disconnect();
            }
            finally { queued.ForEach(q => q.Close()); listener.Stop(); }
        }
    }

    public class ConnectionTimerTests
    {
        static ConnectionUDP Open(StandIn device, out List<Tuple<string, string[]>> seen)
        {
            var native = new PTeltavexNative(ProtocolName.PTeltavex728);
            // Recording starts before Connect so no answer is missed; each connection gets its own
            // local UDP port before it is built.
            seen = Loopback.Record(native);
            Loopback.NewLocalUdpPort();
            var conn = new ConnectionUDP { protocol = native };
            conn.addConnectionParams(new ConnectionParamsUDP { ipAddress = IPAddress.Loopback, port = device.Port });
            conn.Connect();
            return conn;
        }

        [Fact]
        public void Validator_SendsItsCommandOnItsTimer_WhileEnabled()
        {
            using (var device = new StandIn())
            {
                List<Tuple<string, string[]>> seen;
                ConnectionUDP conn = Open(device, out seen);
                try
                {
                    // At 100 ms three HANDSHAKE answers fit well inside WaitFor's 3 s.
                    conn.ConnectionValidator.setSendInterval(100);
                    conn.ConnectionValidator.setEnable(true);
                    Assert.True(Loopback.WaitFor(() => Loopback.Count(seen, "HANDSHAKE") >= 3));
                    conn.ConnectionValidator.setEnable(false);
                    // 300 ms lets a send already under way be answered; the count must then stay
                    // the same for another 500 ms, five intervals.
                    Thread.Sleep(300);
                    int stopped = Loopback.Count(seen, "HANDSHAKE");
                    Thread.Sleep(500);
                    Assert.Equal(stopped, Loopback.Count(seen, "HANDSHAKE"));
                }
                finally { conn.Disconnect(); }
            }
        }

        [Fact]
        public void CycleSender_KeepsCycling_UntilCommandsAreTakenOut()
        {
            using (var device = new StandIn())
            {
                List<Tuple<string, string[]>> seen;
                ConnectionUDP conn = Open(device, out seen);
                try
                {
                    conn.CycleSender.setSendInterval(100);
                    conn.CycleSender.addCommandToSendQueue("VIDEORESOLUTION", true);
                    conn.CycleSender.addCommandToSendQueue("PIP_ON", true);
                    conn.CycleSender.setEnable(true);
                    // Two PIP_ON answers prove the queue cycles rather than sending once.
                    Assert.True(Loopback.WaitFor(() => Loopback.Count(seen, "PIP_ON") >= 2));

                    conn.CycleSender.removeCommandFromSendQueue("PIP_ON");
                    // The pause lets answers to sends already made arrive before the record is
                    // cleared, so a late PIP_ON does not count against the removal.
                    Thread.Sleep(200);
                    lock (seen) seen.Clear();
                    Assert.True(Loopback.WaitFor(() => Loopback.Count(seen, "VIDEORESOLUTION") >= 2));
                    Assert.Equal(0, Loopback.Count(seen, "PIP_ON"));

                    conn.CycleSender.clearSendQueue();
                    Thread.Sleep(200);
                    lock (seen) seen.Clear();
                    // Four intervals with an empty queue must bring no answers at all.
                    Thread.Sleep(400);
                    lock (seen) Assert.Empty(seen);
                }
                finally { conn.Disconnect(); }
            }
        }

        [Fact]
        public void CycleSender_CommandsAddedFromSeveralThreadsWhileItCycles_AreAllKept()
        {
            var conn = new ConnectionUDP { protocol = new PTeltavexNative(ProtocolName.PTeltavex728) }; // sends go nowhere
            // A 1 ms interval keeps the timer taking and putting back commands while the four
            // threads add.
            conn.CycleSender.setSendInterval(1);
            conn.CycleSender.addCommandToSendQueue("VIDEORESOLUTION", true);
            conn.CycleSender.setEnable(true);
            // The barrier releases all four adders together so their adds overlap each other and
            // the timer.
            var start = new Barrier(4);
            var adders = Enumerable.Range(0, 4).Select(t => new Thread(() =>
            {
                start.SignalAndWait();
                for (int i = 0; i < 50000; i++)
                    conn.CycleSender.addCommandToSendQueue("PIP_ON", true);
            })).ToList();
            adders.ForEach(a => a.Start());
            adders.ForEach(a => a.Join());
            conn.CycleSender.setEnable(false);
            Thread.Sleep(100); // a tick under way puts its command back
            // 1 VIDEORESOLUTION plus 4 threads × 50000 PIP_ON = 200001: every add must be kept,
            // duplicates included; the private cmdCycleQ is read by name.
            Assert.Equal(200001, Ui.Get<System.Collections.ICollection>(conn.CycleSender, "cmdCycleQ").Count);
        }

        [Fact]
        public void CycleSender_SingleCycle_SendsEachCommandOnce()
        {
            using (var device = new StandIn())
            {
                List<Tuple<string, string[]>> seen;
                ConnectionUDP conn = Open(device, out seen);
                try
                {
                    conn.CycleSender.setSendInterval(100);
                    // 800 ms is eight intervals, so with single cycle on any repeat would show;
                    // the record must hold each command once, in queue order.
                    conn.CycleSender.setSingleCycle(true);
                    conn.CycleSender.addCommandToSendQueue("VIDEORESOLUTION", true);
                    conn.CycleSender.addCommandToSendQueue("PIP_ON", true);
                    conn.CycleSender.setEnable(true);
                    Thread.Sleep(800);
                    lock (seen) Assert.Equal(new[] { "VIDEORESOLUTION", "PIP_ON" }, seen.Select(s => s.Item1));
                }
                finally { conn.Disconnect(); }
            }
        }
    }
}
