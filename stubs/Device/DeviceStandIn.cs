// A stand-in for the VP-728/VP-730 device, for running and testing the control software without hardware.
// Listens on 127.0.0.1, UDP and TCP on one port; answers native requests "Y <a> <n> [<v>]\r" with "Z <a> <n> <value>\r\n>".
// Usage: mono DeviceStandIn.exe [--port N] [--set n=v]... [--error n=d]...
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DeviceStandIn
{
    static class Program
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static readonly Dictionary<string, string> errors = new Dictionary<string, string>();
        static readonly object sync = new object();
        static readonly Encoding latin1 = Encoding.GetEncoding("iso-8859-1"); // bytes 1:1 to chars
        // a (0 set, 1 get), n (function), optional value; anything before "Y" that is not a letter is tolerated
        static readonly Regex request = new Regex(@"(?:^|[^A-Za-z])Y\s+([01])\s+(\d+)(?:\s+(.*?))?\s*$");

        static int Main(string[] args)
        {
            int port = 50000;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string opt = args[i];
                    if (opt == "--port") { port = int.Parse(args[++i]); }
                    else if (opt == "--set" || opt == "--error")
                    {
                        string[] kv = args[++i].Split(new[] { '=' }, 2);
                        if (kv.Length != 2) { throw new FormatException(opt + " wants n=v"); }
                        (opt == "--set" ? values : errors)[int.Parse(kv[0].Trim()).ToString()] = kv[1].Trim();
                    }
                    else { throw new FormatException("unknown option " + opt); }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message + "\nusage: DeviceStandIn.exe [--port N] [--set n=v]... [--error n=d]...");
                return 2;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            listener.Start();
            Log("device stand-in listening on 127.0.0.1:" + port + " (udp, tcp)");
            new Thread(() => UdpLoop(udp)) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => TcpLoop(client)) { IsBackground = true }.Start();
            }
        }

        static void Log(string line)
        {
            lock (sync)
            {
                Console.WriteLine(line);
                Console.Out.Flush();
            }
        }

        static void UdpLoop(UdpClient udp)
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try { data = udp.Receive(ref from); }
                catch (SocketException) { continue; } // e.g. ICMP port unreachable from an earlier reply
                // a datagram is complete by itself: split it into lines, the last one needs no '\r'
                foreach (string line in latin1.GetString(data).Split('\r'))
                {
                    byte[] answer = Handle("udp " + from, line);
                    if (answer != null) { udp.Send(answer, answer.Length, from); }
                }
            }
        }

        static void TcpLoop(TcpClient client)
        {
            string peer = "tcp " + client.Client.RemoteEndPoint;
            Log(peer + " connected");
            StringBuilder pending = new StringBuilder();
            byte[] buffer = new byte[4096];
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        pending.Append(latin1.GetString(buffer, 0, read));
                        string text = pending.ToString();
                        int end = text.LastIndexOf('\r');
                        if (end < 0) { continue; }
                        pending.Remove(0, end + 1);
                        foreach (string line in text.Substring(0, end).Split('\r'))
                        {
                            byte[] answer = Handle(peer, line);
                            if (answer != null) { stream.Write(answer, 0, answer.Length); }
                        }
                    }
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is SocketException || e is ObjectDisposedException) { }
            Log(peer + " closed");
        }

        // One request line in, its answer out (null when the line is not a request).
        static byte[] Handle(string peer, string line)
        {
            line = line.Trim('\n', ' ', '\t', '\0');
            if (line.Length == 0) { return null; }
            Match m = request.Match(line);
            if (!m.Success)
            {
                Log(peer + " < (ignored) " + Printable(line));
                return null;
            }
            string a = m.Groups[1].Value, n = int.Parse(m.Groups[2].Value).ToString();
            string v = Regex.Replace(m.Groups[3].Value, @"\s+", " ");
            string answer;
            lock (sync)
            {
                string error, value;
                if (errors.TryGetValue(n, out error)) { answer = "Y " + a + " " + n + " ERR " + error; }
                else
                {
                    if (a == "0" && v.Length > 0) { values[n] = v; }
                    answer = "Z " + a + " " + n + " " + (values.TryGetValue(n, out value) ? value : "0");
                }
            }
            Log(peer + " < " + Printable(line) + "\n> " + answer);
            return Encoding.ASCII.GetBytes(answer + "\r\n>");
        }

        static string Printable(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s) { sb.Append(c >= ' ' && c < 127 ? c.ToString() : "\\x" + ((int)c).ToString("X2")); }
            return sb.ToString();
        }
    }
}
