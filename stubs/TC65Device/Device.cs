// A stand-in for the GSM module and the metering midlet it runs (a device is not rebuilt),
// written for this project's tests and tries. It answers on TCP, from its own state and from a
// folder on disk, what the configurator sends: AT commands, the midlet's menu and OBEX.
//
//   mono TC65Device.exe <port> <folder> <imei> <password>
//
// It listens on 127.0.0.1 only and serves one client at a time. Tests can reference the exe and
// run a Device inside their own process instead (port 0 picks a free port).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TC65Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 4 || !int.TryParse(args[0], out port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: TC65Device.exe <port> <folder> <imei> <password>");
                return 2;
            }
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            using (var device = new Device(port, args[1], args[2], args[3]))
            {
                device.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }

    /// <summary>
    /// The module and its midlet. State (echo, clock, settings, midlet running, OBEX folder) lives
    /// here and files live in the folder; each client connection starts in AT command mode.
    /// </summary>
    public class Device : IDisposable
    {
        public const string Version = "1.0";
        public const string PasswordPrompt = "Enter password:";
        const int ChunkSize = 4096;
        static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        enum Mode { Command, Login, Menu, Obex }

        readonly string root, imei, password;
        readonly int requestedPort;
        readonly object sync = new object();
        readonly SortedDictionary<string, string> settings = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        volatile TcpListener listener;
        Thread thread;
        TcpClient client;

        volatile bool echo = true, midletRunning = true;
        TimeSpan clockOffset;
        /// <summary>
        /// These are only stored and read back. In a real modem, AT+IPR sets the serial bit rate,
        /// but here the TCP link is never changed.
        /// </summary>
        string baudRate = "115200", flowControl = "0", obexDir;

        public Device(int port, string folder, string imei, string password)
        {
            requestedPort = port;
            root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            obexDir = root;
            this.imei = imei;
            this.password = password;
            settings["Userware/Autostart"] = "0";
            settings["Userware/Autostart/AppName"] = "";
            settings["Userware/Autostart/Delay"] = "0";
        }

        /// <summary>The bound port (a free one when 0 was asked for); set by Start.</summary>
        public int Port { get; private set; }
        public string Folder => root;
        /// <summary>Where received commands are logged; null keeps the stand-in quiet.</summary>
        public TextWriter Output { get; set; } = Console.Out;
        public bool MidletRunning { get => midletRunning; set => midletRunning = value; }
        public bool Echo => echo;
        /// <summary>The module's clock: the host clock plus the offset AT+CCLK set.</summary>
        public DateTime Clock { get { lock (sync) return DateTime.Now + clockOffset; } }

        public string GetSetting(string name)
        {
            lock (sync) return settings.TryGetValue(name, out string value) ? value : null;
        }

        public void Start()
        {
            if (listener != null)
                throw new InvalidOperationException("already started");
            Directory.CreateDirectory(root);
            var l = new TcpListener(IPAddress.Loopback, requestedPort);
            l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            l.Start();
            listener = l;
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            thread = new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "TC65Device" };
            thread.Start();
            Log("listening on 127.0.0.1:" + Port + ", folder " + root);
        }

        public void Stop()
        {
            TcpListener l;
            lock (sync)
            {
                l = listener;
                listener = null;
            }
            if (l == null)
                return;
            l.Stop();
            lock (sync) client?.Close();
            thread.Join(2000);
            Log("stopped");
        }

        public void Dispose() => Stop();

        void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient c;
                try
                {
                    c = l.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                lock (sync)
                {
                    if (listener != l)
                    {
                        c.Close(); // Stop came first
                        return;
                    }
                    client = c;
                }
                Log("client connected");
                try
                {
                    c.NoDelay = true;
                    var link = new Link(c.GetStream());
                    // A closed connection ends the loop; the next client starts in AT mode again.
                    for (var mode = Mode.Command; ;)
                        mode = mode == Mode.Command ? CommandMode(link) : mode == Mode.Login ? LoginMode(link)
                            : mode == Mode.Menu ? MenuMode(link) : ObexMode(link);
                }
                catch (EndOfStreamException)
                {
                }
                catch (Exception ex)
                {
                    Log("connection ended: " + ex.Message);
                }
                finally
                {
                    c.Close();
                    lock (sync) client = null;
                }
                Log("client disconnected");
            }
        }

        void Log(string message)
        {
            var w = Output;
            if (w == null)
                return;
            lock (w)
            {
                w.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
                w.Flush();
            }
        }

        // ---- AT command mode ---------------------------------------------------------------

        Mode CommandMode(Link link)
        {
            var line = new StringBuilder();
            while (true)
            {
                int b = link.ReadByte();
                if (b == '\n')
                    continue;
                if (echo)
                    link.Write(new[] { (byte)b });
                if (b == '\r')
                {
                    string text = line.ToString();
                    line.Clear();
                    if (midletRunning && text == "m")
                        return EnterLogin(link);
                    if (text.StartsWith("AT", StringComparison.OrdinalIgnoreCase))
                    {
                        Mode next = Execute(link, text);
                        if (next != Mode.Command)
                            return next;
                    }
                    else if (text.Trim().Length > 0)
                        Log("AT   ignored line " + text);
                }
                else if (b == '\b')
                {
                    if (line.Length > 0)
                        line.Length--;
                }
                else
                {
                    line.Append((char)b);
                    // The midlet listens on the same line: "menu" anywhere in the input wakes it.
                    if (midletRunning && line.ToString().Contains("menu"))
                        return EnterLogin(link);
                }
            }
        }

        Mode Execute(Link link, string text)
        {
            string cmd = text.Substring(2).Trim();
            string upper = cmd.ToUpperInvariant();
            var info = new List<string>();
            bool ok = true;
            Mode next = Mode.Command;
            Match m;

            if ((m = Regex.Match(upper, @"^(?:(E|V|\\Q)([0-9]?))*$")).Success)
            {
                // Plain AT, or basic commands in a row as in ATE1V1: E sets echo, \Q flow control.
                for (int i = 0; i < m.Groups[1].Captures.Count; i++)
                {
                    // The V command is matched but has no effect, so every answer keeps the
                    // verbose "\r\nOK\r\n" form. Under V.25ter, ATV0 would switch a modem to
                    // numeric result codes.
                    string value = m.Groups[2].Captures[i].Value;
                    if (m.Groups[1].Captures[i].Value == "E")
                        echo = value == "1";
                    else if (m.Groups[1].Captures[i].Value == "\\Q")
                        flowControl = value;
                }
            }
            else if ((m = Regex.Match(upper, @"^\+IPR=(\d{1,7})$")).Success)
                baudRate = m.Groups[1].Value;
            else if (upper == "+IPR?")
                info.Add("+IPR: " + baudRate);
            else if (upper == "+GSN")
                info.Add(imei);
            else if (upper == "+CCLK?")
                info.Add("+CCLK: \"" + Clock.ToString("yy/MM/dd,HH:mm:ss", CultureInfo.InvariantCulture) + "\"");
            else if ((m = Regex.Match(upper, "^\\+CCLK=\"([^\"]*)\"$")).Success)
            {
                ok = DateTime.TryParseExact(m.Groups[1].Value, "yy/MM/dd,HH:mm:ss", CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out DateTime time);
                if (ok)
                    lock (sync) clockOffset = time - DateTime.Now;
            }
            else if ((m = Regex.Match(upper, @"^\+CFUN=(\d)(?:,(\d))?$")).Success)
            {
                // A restart (second parameter 1): the midlet then runs only if autostart is on.
                if (m.Groups[2].Value == "1")
                {
                    midletRunning = GetSetting("Userware/Autostart") == "1";
                    echo = true;
                }
            }
            else if (upper == "^SCFG?")
            {
                lock (sync)
                    foreach (var pair in settings)
                        info.Add(ScfgLine(pair.Key, pair.Value));
            }
            else if ((m = Regex.Match(cmd, "^\\^SCFG=\"([^\"]*)\"(?:\\s*,\\s*\"([^\"]*)\"\\s*,\\s*\"([^\"]*)\")?$",
                RegexOptions.IgnoreCase)).Success)
            {
                // at^scfg="<name>" reads one setting; at^scfg="<name>","","<value>" sets it.
                lock (sync)
                {
                    if (m.Groups[3].Success)
                        settings[m.Groups[1].Value] = m.Groups[3].Value;
                    ok = settings.TryGetValue(m.Groups[1].Value, out string value);
                    if (ok)
                        info.Add(ScfgLine(m.Groups[1].Value, value));
                }
            }
            else if ((m = Regex.Match(cmd, "^\\^SJRA=\"?a:/([^\"]*)\"?$", RegexOptions.IgnoreCase)).Success)
            {
                string jar = m.Groups[1].Value;
                ok = jar.EndsWith(".jar", StringComparison.OrdinalIgnoreCase) && FindEntry(root, jar, false) != null;
                if (ok)
                    midletRunning = true;
            }
            else if (upper == "^SQWE=3")
                next = Mode.Obex;
            else
                ok = false;

            string answer = info.Count > 0 ? "\r\n" + string.Join("\r\n", info) + "\r\n" : "";
            link.Write(answer + (ok ? "\r\nOK\r\n" : "\r\nERROR\r\n"));
            Log("AT   " + text + " -> " + (info.Count > 0 ? string.Join(" | ", info) + " " : "") + (ok ? "OK" : "ERROR"));
            return ok ? next : Mode.Command;
        }

        static string ScfgLine(string name, string value) => "^SCFG: \"" + name + "\",\"" + value + "\"";

        // ---- midlet menu -------------------------------------------------------------------

        Mode EnterLogin(Link link)
        {
            Log("MENU asked for, password prompt sent");
            link.Write("\r\n" + PasswordPrompt + "\r\n");
            return Mode.Login;
        }

        Mode LoginMode(Link link)
        {
            string text = ReadLine(link);
            if (text.Length == 0)
                return Mode.Login;
            if (text != password)
            {
                Log("MENU wrong password");
                link.Write("Access denied\r\n" + PasswordPrompt + "\r\n");
                return Mode.Login;
            }
            Log("MENU login accepted");
            link.Write(Version + ">>\r\n");
            return Mode.Menu;
        }

        Mode MenuMode(Link link)
        {
            string text = ReadLine(link);
            if (text.StartsWith("#GETTAB#"))
            {
                string path = FindEntry(root, text.Substring(8), false);
                byte[] data = path != null ? File.ReadAllBytes(path) : new byte[0];
                // One write: the 4-byte little-endian length, the table and two trailing zero bytes.
                var frame = new byte[4 + data.Length + 2];
                BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
                data.CopyTo(frame, 4);
                link.Write(frame);
                Log("MENU " + text + " -> " + (path != null ? data.Length + " bytes" : "no such table, length 0"));
            }
            else if (text.StartsWith("#SETTAB#"))
            {
                // The same frame comes back: length, table, two bytes (after a pause, maybe in pieces).
                string name = text.Substring(8);
                int length = BitConverter.ToInt32(link.ReadExact(4), 0);
                if (length < 0 || length > 64 * 1024 * 1024)
                    throw new InvalidDataException("bad table length " + length);
                byte[] data = link.ReadExact(length);
                link.ReadExact(2);
                bool ok = IsPlainName(name);
                if (ok)
                    File.WriteAllBytes(FindEntry(root, name, false) ?? Path.Combine(root, name), data);
                link.Write(ok ? "#OK#\r\n" : "#ERROR#\r\n");
                Log("MENU " + text + " <- " + length + " bytes" + (ok ? " written" : ", bad table name"));
            }
            else if (text == "#EXIT#")
            {
                Log("MENU #EXIT#, back to AT mode");
                return Mode.Command;
            }
            else if (text == "#CLOSE#")
            {
                midletRunning = false;
                link.Write("[" + Clock.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "] Program close\r\n");
                Log("MENU #CLOSE#, midlet stopped, back to AT mode");
                return Mode.Command;
            }
            else if (text.Length > 0)
            {
                link.Write("Unknown command: " + text + "\r\n");
                Log("MENU unknown command " + text);
            }
            return Mode.Menu;
        }

        /// <summary>A line up to CR, without echo; LF is skipped.</summary>
        static string ReadLine(Link link)
        {
            var line = new StringBuilder();
            for (int b; (b = link.ReadByte()) != '\r';)
                if (b != '\n')
                    line.Append((char)b);
            return line.ToString();
        }

        // ---- OBEX --------------------------------------------------------------------------

        Mode ObexMode(Link link)
        {
            Log("OBEX mode");
            int maxPacket = 0xFFFF, getPos = 0;
            var getHeaders = new List<KeyValuePair<int, byte[]>>();
            byte[] getData = null;
            string putName = null;
            MemoryStream putBody = null; // stays null while a PUT has no Body/End-of-Body: a delete

            while (true)
            {
                int op = link.ReadByte();
                if (op == '+')
                {
                    if (link.ReadByte() != '+' || link.ReadByte() != '+')
                        throw new InvalidDataException("bad escape in OBEX mode");
                    link.Write("\r\nOK\r\n");
                    Log("OBEX +++, back to AT mode");
                    return Mode.Command;
                }
                int length = link.ReadByte() << 8 | link.ReadByte();
                if (length < 3)
                    throw new InvalidDataException("bad OBEX packet length " + length);
                byte[] p = link.ReadExact(length - 3);
                if (op == 0x80 || op == 0x81 || op == 0xFF)
                {
                    getHeaders.Clear();
                    getData = null;
                    putName = null;
                    putBody = null;
                }

                switch (op)
                {
                    case 0x80: // CONNECT: Success, version 1.0, no flags, max packet 0xFFFF
                        if (p.Length >= 4)
                            maxPacket = p[2] << 8 | p[3];
                        lock (sync) obexDir = root;
                        link.Write(new byte[] { 0xA0, 0x00, 0x07, 0x10, 0x00, 0xFF, 0xFF });
                        Log("OBEX CONNECT, client max packet " + maxPacket);
                        break;
                    case 0x81: // DISCONNECT; the mode stays OBEX until "+++"
                    case 0xFF: // ABORT
                        Respond(link, 0xA0);
                        Log(op == 0x81 ? "OBEX DISCONNECT" : "OBEX ABORT");
                        break;
                    case 0x85: // SETPATH: flags, constants, headers
                        Respond(link, SetPath(p.Length > 0 ? p[0] : 0, ParseHeaders(p, 2)));
                        break;
                    case 0x03:
                    case 0x83: // GET
                        getHeaders.AddRange(ParseHeaders(p, 0));
                        if (op == 0x03 && getData == null)
                        {
                            Respond(link, 0x90);
                            break;
                        }
                        var headers = new List<byte[]>();
                        if (getData == null)
                        {
                            getData = ResolveGet(getHeaders);
                            getPos = 0;
                            getHeaders.Clear();
                            if (getData == null)
                            {
                                Respond(link, 0xC4);
                                break;
                            }
                            headers.Add(new byte[] { 0xC3, (byte)(getData.Length >> 24), (byte)(getData.Length >> 16),
                                (byte)(getData.Length >> 8), (byte)getData.Length });
                        }
                        int n = Math.Min(getData.Length - getPos, Math.Max(64, Math.Min(ChunkSize, maxPacket - 16)));
                        bool last = getPos + n >= getData.Length;
                        headers.Add(BodyHeader(last ? 0x49 : 0x48, getData, getPos, n));
                        Respond(link, last ? 0xA0 : 0x90, headers.ToArray());
                        getPos += n;
                        if (last)
                            getData = null;
                        break;
                    case 0x02:
                    case 0x82: // PUT
                        foreach (var h in ParseHeaders(p, 0))
                        {
                            if (h.Key == 0x01)
                                putName = NameText(h.Value);
                            else if (h.Key == 0x48 || h.Key == 0x49)
                                (putBody = putBody ?? new MemoryStream()).Write(h.Value, 0, h.Value.Length);
                        }
                        if (op == 0x02)
                        {
                            Respond(link, 0x90);
                            break;
                        }
                        Respond(link, FinishPut(putName, putBody));
                        putName = null;
                        putBody = null;
                        break;
                    default:
                        Respond(link, 0xD1); // Not Implemented
                        Log("OBEX unknown opcode 0x" + op.ToString("X2"));
                        break;
                }
            }
        }

        /// <summary>Flags bit 0: go to the parent first; bit 1: do not create. No name: the root.</summary>
        int SetPath(int flags, List<KeyValuePair<int, byte[]>> headers)
        {
            string name = headers.Find(h => h.Key == 0x01).Value is byte[] v ? NameText(v) : null;
            lock (sync)
            {
                string dir = obexDir;
                if ((flags & 1) != 0)
                    dir = dir == root ? null : Path.GetDirectoryName(dir);
                else if (string.IsNullOrEmpty(name))
                    dir = root;
                if (dir != null && !string.IsNullOrEmpty(name))
                {
                    string sub = FindEntry(dir, name, true);
                    if (sub == null && IsPlainName(name) && (flags & 2) == 0)
                        Directory.CreateDirectory(sub = Path.Combine(dir, name));
                    dir = sub;
                }
                if (dir != null)
                    obexDir = dir;
                Log("OBEX SETPATH flags " + flags + " name '" + name + "' -> " + (dir != null ? Relative(dir) : "Not Found"));
                return dir != null ? 0xA0 : 0xC4;
            }
        }

        byte[] ResolveGet(List<KeyValuePair<int, byte[]>> headers)
        {
            string name = "", type = "", dir;
            foreach (var h in headers)
            {
                if (h.Key == 0x01)
                    name = NameText(h.Value);
                else if (h.Key == 0x42)
                    type = Encoding.ASCII.GetString(h.Value).TrimEnd('\0');
            }
            lock (sync) dir = obexDir;
            if (string.Equals(type, "x-obex/folder-listing", StringComparison.OrdinalIgnoreCase))
            {
                if (name.Length > 0)
                    dir = FindEntry(dir, name, true);
                Log("OBEX GET folder listing of " + (dir != null ? Relative(dir) : name + ": Not Found"));
                return dir != null ? Listing(dir) : null;
            }
            string path = FindEntry(dir, name, false);
            Log("OBEX GET " + Relative(dir) + "/" + name + " -> " + (path != null ? new FileInfo(path).Length + " bytes" : "Not Found"));
            return path != null ? File.ReadAllBytes(path) : null;
        }

        int FinishPut(string name, MemoryStream body)
        {
            string dir;
            lock (sync) dir = obexDir;
            if (!IsPlainName(name))
            {
                Log("OBEX PUT without a usable name -> Bad Request");
                return 0xC0;
            }
            string existing = FindEntry(dir, name, false);
            if (body == null)
            {
                // Deleting a file that is not there succeeds too: the program deletes the old
                // licence before putting a new one, also after the licence was deleted.
                Log("OBEX DELETE " + Relative(dir) + "/" + name + " -> " + (existing != null ? "deleted" : "was absent"));
                if (existing != null)
                    File.Delete(existing);
                return 0xA0;
            }
            if (existing != null)
                File.Delete(existing); // the new name's case replaces the old one
            File.WriteAllBytes(Path.Combine(dir, name), body.ToArray());
            Log("OBEX PUT " + Relative(dir) + "/" + name + " <- " + body.Length + " bytes");
            return 0xA0;
        }

        static byte[] Listing(string dir)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\"?>\n<folder-listing version=\"1.0\">\n");
            foreach (string d in Sorted(Directory.GetDirectories(dir)))
                xml.Append("  <folder name=\"" + SecurityElement.Escape(Path.GetFileName(d)) + "\"/>\n");
            foreach (string f in Sorted(Directory.GetFiles(dir)))
                xml.Append("  <file name=\"" + SecurityElement.Escape(Path.GetFileName(f)) + "\" size=\"" + new FileInfo(f).Length + "\"/>\n");
            return new UTF8Encoding(false).GetBytes(xml.Append("</folder-listing>\n").ToString());
        }

        /// <summary>Headers from offset on; the high two bits of an id give the encoding: 0x00
        /// UTF-16BE text and 0x40 bytes (2-byte length incl. the 3-byte head), 0x80 1 byte, 0xC0 4 bytes.</summary>
        static List<KeyValuePair<int, byte[]>> ParseHeaders(byte[] p, int offset)
        {
            var headers = new List<KeyValuePair<int, byte[]>>();
            for (int i = offset; i < p.Length;)
            {
                int id = p[i], kind = id & 0xC0, head = kind < 0x80 ? 3 : 1;
                int size = kind == 0x80 ? 2 : kind == 0xC0 ? 5 : i + 2 < p.Length ? p[i + 1] << 8 | p[i + 2] : -1;
                if (size < head || i + size > p.Length)
                    throw new InvalidDataException("bad OBEX header 0x" + id.ToString("X2"));
                var value = new byte[size - head];
                Array.Copy(p, i + head, value, 0, value.Length);
                headers.Add(new KeyValuePair<int, byte[]>(id, value));
                i += size;
            }
            return headers;
        }

        static string NameText(byte[] value) => Encoding.BigEndianUnicode.GetString(value).TrimEnd('\0');

        static byte[] BodyHeader(int id, byte[] data, int offset, int count)
        {
            var h = new byte[3 + count];
            h[0] = (byte)id;
            h[1] = (byte)(h.Length >> 8);
            h[2] = (byte)h.Length;
            Array.Copy(data, offset, h, 3, count);
            return h;
        }

        static void Respond(Link link, int code, params byte[][] headers)
        {
            var packet = new MemoryStream();
            packet.Write(new byte[3], 0, 3);
            foreach (byte[] h in headers)
                packet.Write(h, 0, h.Length);
            byte[] bytes = packet.ToArray();
            bytes[0] = (byte)code;
            bytes[1] = (byte)(bytes.Length >> 8);
            bytes[2] = (byte)bytes.Length;
            link.Write(bytes);
        }

        // ---- files -------------------------------------------------------------------------

        static bool IsPlainName(string name)
        {
            return !string.IsNullOrEmpty(name) && name != "." && name != ".."
                && name.IndexOfAny(new[] { '/', '\\' }) < 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>The file (or folder) in dir whose name matches case-insensitively, as on the
        /// module's flash; an exact match wins. Null when there is none or the name is not plain.</summary>
        static string FindEntry(string dir, string name, bool folder)
        {
            if (!IsPlainName(name))
                return null;
            string exact = Path.Combine(dir, name);
            if (folder ? Directory.Exists(exact) : File.Exists(exact))
                return exact;
            foreach (string e in Sorted(folder ? Directory.GetDirectories(dir) : Directory.GetFiles(dir)))
                if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase))
                    return e;
            return null;
        }

        static string[] Sorted(string[] paths)
        {
            Array.Sort(paths, StringComparer.Ordinal);
            return paths;
        }

        string Relative(string dir) => dir.Length > root.Length ? dir.Substring(root.Length) : "/";

        /// <summary>Buffered reads and plain writes over one client's stream.</summary>
        sealed class Link
        {
            readonly Stream stream;
            readonly byte[] buffer = new byte[8192];
            int pos, count;

            public Link(Stream stream)
            {
                this.stream = stream;
            }

            public int ReadByte()
            {
                if (pos == count)
                {
                    pos = 0;
                    count = Math.Max(0, stream.Read(buffer, 0, buffer.Length));
                    if (count == 0)
                        throw new EndOfStreamException();
                }
                return buffer[pos++];
            }

            public byte[] ReadExact(int n)
            {
                var data = new byte[n];
                for (int i = 0; i < n; i++)
                    data[i] = (byte)ReadByte();
                return data;
            }

            public void Write(byte[] data) => stream.Write(data, 0, data.Length);

            public void Write(string text) => Write(Latin1.GetBytes(text));
        }
    }
}
