// A plain stand-in for the host's SQL Server, which cannot run here. It listens on 127.0.0.1 and speaks
// TDS 7.4 to System.Data.SqlClient: PRELOGIN is answered with encryption not supported (no TLS) and MARS off,
// any LOGIN7 is accepted, and every SQL batch and RPC is answered as a server whose tables are all empty
// would: no result set and a row count of 0; a procedure call returns status 0. Transactions begin, commit
// and roll back. It keeps nothing. Start: mono SqlServerStandIn.exe <port>, or Server.Start(port) in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public sealed class Server : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private volatile bool _stopped;

        public int Port { get; }

        private Server(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "SqlServerStandIn accept" }.Start();
        }

        /// <summary>Listens on 127.0.0.1:port (0 = a free port, see Port); Dispose stops it and drops its connections.</summary>
        public static Server Start(int port)
        {
            return new Server(port);
        }

        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono SqlServerStandIn.exe <port>");
                return 2;
            }
            using (Server s = Start(port))
            {
                Console.WriteLine("SqlServerStandIn listening on 127.0.0.1," + s.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        public void Dispose()
        {
            _stopped = true;
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient c in _clients) c.Close();
                _clients.Clear();
            }
        }

        private void Accept()
        {
            while (!_stopped)
            {
                TcpClient c;
                try { c = _listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                lock (_clients) _clients.Add(c);
                new Thread(() => Serve(c)) { IsBackground = true, Name = "SqlServerStandIn connection" }.Start();
            }
        }

        // One thread per connection: read a whole message (packets up to EOM), answer it, repeat until the client goes.
        private void Serve(TcpClient client)
        {
            int packetSize = 4096;
            long tran = 0, nextTran = 1;
            try
            {
                using (NetworkStream s = client.GetStream())
                {
                    while (true)
                    {
                        byte type, status;
                        byte[] msg = ReadMessage(s, out type, out status);
                        if (msg == null) break;
                        if ((status & 0x02) != 0) continue;   // the client dropped this message ("ignore")
                        Tokens t = new Tokens();
                        if ((status & 0x18) != 0)             // pooled connection reused: acknowledge the reset
                            t.EnvChange(18, new byte[1], new byte[1]);
                        try
                        {
                            switch (type)
                            {
                                case 0x12: t = PreLogin(); break;
                                case 0x10: packetSize = Login(t, msg); break;
                                case 0x01: t.Done(0xFD, 0x10); break;                      // SQL batch
                                case 0x03: t.Int(0x79, 0); t.Done(0xFE, 0x10); break;      // RPC: RETURNSTATUS 0, DONEPROC
                                case 0x0E: tran = Transaction(t, msg, tran, ref nextTran); break;
                                case 0x06: t.Done(0xFD, 0x20); break;                      // attention: DONE_ATTN
                                default: t.Error("packet type " + type + " is not understood"); break;
                            }
                        }
                        catch (ArgumentException) { t = new Tokens(); t.Error("packet type " + type + " could not be read"); }
                        catch (IndexOutOfRangeException) { t = new Tokens(); t.Error("packet type " + type + " could not be read"); }
                        Send(s, t.ToArray(), packetSize);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
            finally
            {
                lock (_clients) _clients.Remove(client);
                client.Close();
            }
        }

        private static byte[] ReadMessage(Stream s, out byte type, out byte status)
        {
            MemoryStream body = new MemoryStream();
            byte[] head = new byte[8];
            type = 0; status = 0;
            while (true)
            {
                if (!ReadFully(s, head, 8)) return null;
                type = head[0];
                status |= head[1];
                int len = (head[2] << 8) | head[3];
                if (len < 8) throw new IOException("bad packet length");
                byte[] data = new byte[len - 8];
                if (!ReadFully(s, data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((head[1] & 0x01) != 0) return body.ToArray();
            }
        }

        private static bool ReadFully(Stream s, byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = s.Read(buf, got, count - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        // Replies go as packets of type 4 (tabular result), no larger than the negotiated packet size.
        private static void Send(Stream s, byte[] body, int packetSize)
        {
            int max = packetSize - 8, off = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, body.Length - off);
                byte[] p = new byte[n + 8];
                p[0] = 0x04;
                p[1] = (byte)(off + n == body.Length ? 0x01 : 0x00);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[6] = id++;
                Buffer.BlockCopy(body, off, p, 8, n);
                s.Write(p, 0, p.Length);
                off += n;
            } while (off < body.Length);
            s.Flush();
        }

        // PRELOGIN answer: VERSION, ENCRYPTION = ENCRYPT_NOT_SUP (2), INSTOPT = 0 (instance ok), MARS = 0 (off).
        private static Tokens PreLogin()
        {
            byte[][] values = { new byte[] { 13, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] options = { 0, 1, 2, 4 };
            Tokens t = new Tokens();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                t.Byte(options[i]);
                t.Byte((byte)(offset >> 8)); t.Byte((byte)offset);
                t.Byte(0); t.Byte((byte)values[i].Length);
                offset += values[i].Length;
            }
            t.Byte(0xFF);
            foreach (byte[] v in values) t.Bytes(v);
            return t;
        }

        // LOGIN7 is accepted whatever it holds; the database and packet size the client asked for are echoed back.
        private static int Login(Tokens t, byte[] msg)
        {
            int packetSize = BitConverter.ToInt32(msg, 8);
            if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
            int ib = BitConverter.ToUInt16(msg, 68), cch = BitConverter.ToUInt16(msg, 70);
            string db = cch > 0 ? Encoding.Unicode.GetString(msg, ib, cch * 2) : "master";
            t.EnvChange(1, Tokens.BVarChar(db), Tokens.BVarChar("master"));
            t.EnvChange(7, new byte[] { 5, 0x04, 0x08, 0xD0, 0x00, 0x00 }, new byte[1]);   // Chinese_PRC_CI_AS
            t.EnvChange(2, Tokens.BVarChar("us_english"), new byte[1]);
            byte[] name = Tokens.BVarChar("Microsoft SQL Server");
            t.Byte(0xAD);
            t.UShort(1 + 4 + name.Length + 4);
            t.Byte(1);                                          // interface SQL_TSQL
            t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });     // TDS 7.4, high byte first
            t.Bytes(name);
            t.Bytes(new byte[] { 13, 0, 0x07, 0xD0 });          // version 13.0.2000
            t.EnvChange(4, Tokens.BVarChar(packetSize.ToString()), Tokens.BVarChar("4096"));
            t.Done(0xFD, 0x00);
            return packetSize;
        }

        // TRANSACTION_MANAGER request: ALL_HEADERS, then the request type. Begin hands out a new descriptor;
        // commit and roll back end the current one. Other requests (savepoint, DTC) only complete.
        private static long Transaction(Tokens t, byte[] msg, long tran, ref long nextTran)
        {
            int headers = BitConverter.ToInt32(msg, 0);
            int request = BitConverter.ToUInt16(msg, headers);
            if (request == 5)
            {
                long id = nextTran++;
                t.EnvChange(8, Tokens.Descriptor(id), new byte[1]);
                tran = id;
            }
            else if (request == 7 || request == 8)
            {
                t.EnvChange((byte)(request == 7 ? 9 : 10), new byte[1], Tokens.Descriptor(tran));
                tran = 0;
            }
            t.Done(0xFD, 0x00);
            return tran;
        }

        private sealed class Tokens
        {
            private readonly MemoryStream _m = new MemoryStream();

            public void Byte(byte b) { _m.WriteByte(b); }
            public void Bytes(byte[] b) { _m.Write(b, 0, b.Length); }
            public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
            public void Int(byte token, int v) { Byte(token); Bytes(BitConverter.GetBytes(v)); }
            public byte[] ToArray() { return _m.ToArray(); }

            public static byte[] BVarChar(string s)
            {
                byte[] b = new byte[1 + s.Length * 2];
                b[0] = (byte)s.Length;
                Encoding.Unicode.GetBytes(s, 0, s.Length, b, 1);
                return b;
            }

            public static byte[] Descriptor(long id)
            {
                byte[] b = new byte[9];
                b[0] = 8;
                Buffer.BlockCopy(BitConverter.GetBytes(id), 0, b, 1, 8);
                return b;
            }

            public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
            {
                Byte(0xE3);
                UShort(1 + newValue.Length + oldValue.Length);
                Byte(type);
                Bytes(newValue);
                Bytes(oldValue);
            }

            // DONE / DONEPROC with the given status (0x10 = count valid, 0x20 = attention, 0x02 = error); count 0.
            public void Done(byte token, int status)
            {
                Byte(token);
                UShort(status);
                UShort(0);
                Bytes(new byte[8]);
            }

            public void Error(string text)
            {
                byte[] server = BVarChar("SqlServerStandIn");
                Byte(0xAA);
                UShort(4 + 1 + 1 + 2 + text.Length * 2 + server.Length + 1 + 4);
                Bytes(BitConverter.GetBytes(50000));
                Byte(1); Byte(16);
                UShort(text.Length);
                Bytes(Encoding.Unicode.GetBytes(text));
                Bytes(server);
                Byte(0);
                Bytes(BitConverter.GetBytes(0));
                Done(0xFD, 0x02);
            }
        }
    }
}
