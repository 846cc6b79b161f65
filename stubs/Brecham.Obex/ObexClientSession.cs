// Stand-in written for this project. It replaces the Brecham.Obex OBEX client library, which no
// package registry serves, and has only the members the program calls. It speaks plain OBEX over
// the stream it is given. It sends no CONNECT: MainF.SetOBEXMode does that before the session is made.

using System;
using System.IO;
using System.Net;
using System.Text;
using Brecham.Obex.Objects;

namespace Brecham.Obex
{
    public enum BackupFirst { No, Yes }

    public enum IfFolderDoesNotExist { Fail, Create }

    public class ObexClientSession
    {
        internal const byte OpPut = 0x02, OpPutFinal = 0x82, OpGetFinal = 0x83, OpSetPath = 0x85, OpAbort = 0xFF;
        internal const byte Continue = 0x90, Success = 0xA0;

        readonly Stream stream;

        public ObexClientSession(Stream stream, int maxPacketSize)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            if (maxPacketSize < 255 || maxPacketSize > 65535)
                throw new ArgumentOutOfRangeException("maxPacketSize", "OBEX packets are 255 to 65535 bytes");
            this.stream = stream;
            MaxPacketSize = maxPacketSize;
        }

        internal int MaxPacketSize { get; private set; }

        /// <summary>Goes to the root folder (SETPATH with an empty Name header).</summary>
        public void SetPathReset()
        {
            byte code;
            Exchange(OpSetPath, Concat(new byte[] { 0x02, 0 }, NameHeader("")), out code);
            Check(code, Success, "SETPATH to the root folder");
        }

        public void SetPath(BackupFirst backupFirst, string folder, IfFolderDoesNotExist ifFolderDoesNotExist)
        {
            byte flags = 0;
            if (backupFirst == BackupFirst.Yes)
                flags |= 0x01;
            if (ifFolderDoesNotExist == IfFolderDoesNotExist.Fail)
                flags |= 0x02;
            byte code;
            Exchange(OpSetPath, Concat(new byte[] { flags, 0 }, NameHeader(folder)), out code);
            Check(code, Success, "SETPATH to '" + folder + "'");
        }

        /// <summary>Lists the current folder.</summary>
        public ObexFolderListing GetFolderListing()
        {
            MemoryStream xml = new MemoryStream();
            Get(xml, TypeHeader("x-obex/folder-listing"), "GET of the folder listing");
            return new ObexFolderListing(xml.ToArray());
        }

        public void GetTo(Stream dest, string name, string type)
        {
            Get(dest, Concat(NameHeader(name), TypeHeader(type)), "GET of '" + name + "'");
        }

        /// <summary>Deletes a file: a final PUT with a Name header and no body.</summary>
        public void Delete(string name)
        {
            byte code;
            Exchange(OpPutFinal, NameHeader(name), out code);
            Check(code, Success, "delete of '" + name + "'");
        }

        /// <summary>Starts a PUT. The headers go out with the first body packet; Close ends it.</summary>
        public ObexPutStream Put(string name, string type, long length)
        {
            byte[] headers = Concat(NameHeader(name), TypeHeader(type), LengthHeader(length));
            return new ObexPutStream(this, headers, "PUT of '" + name + "'");
        }

        public void PutFrom(Stream src, string name, string type)
        {
            ObexPutStream put = Put(name, type, src.CanSeek ? src.Length - src.Position : -1);
            try
            {
                byte[] buffer = new byte[4096];
                int read;
                while ((read = src.Read(buffer, 0, buffer.Length)) > 0)
                    put.Write(buffer, 0, read);
                put.Close();
            }
            catch
            {
                try { put.Abort(); }
                catch { }
                throw;
            }
        }

        // A GET is sent with the final bit, and again with no headers while the answer is Continue.
        void Get(Stream dest, byte[] headers, string what)
        {
            while (true)
            {
                byte code;
                byte[] answer = Exchange(OpGetFinal, headers, out code);
                if (code != Continue && code != Success)
                    throw Failure(what, code);
                CopyBodies(answer, dest);
                if (code == Success)
                    return;
                headers = new byte[0];
            }
        }

        /// <summary>
        /// Sends one packet (opcode, 16-bit big-endian length, fields) and reads the whole answer.
        /// Returns the answer's bytes after its 3-byte header.
        /// </summary>
        internal byte[] Exchange(byte opcode, byte[] fields, out byte code)
        {
            int length = 3 + fields.Length;
            if (length > MaxPacketSize)
                throw new InvalidOperationException("OBEX packet of " + length + " bytes is over the maximum of " + MaxPacketSize);
            byte[] packet = new byte[length];
            packet[0] = opcode;
            packet[1] = (byte)(length >> 8);
            packet[2] = (byte)length;
            Buffer.BlockCopy(fields, 0, packet, 3, fields.Length);
            stream.Write(packet, 0, length);
            stream.Flush();

            byte[] head = ReadExactly(3);
            code = head[0];
            int answerLength = (head[1] << 8) | head[2];
            if (answerLength < 3)
                throw new ProtocolViolationException("OBEX answer 0x" + code.ToString("X2") + " has a bad length " + answerLength);
            return ReadExactly(answerLength - 3);
        }

        // Network and serial streams return partial reads, so this loops until all bytes are in.
        byte[] ReadExactly(int count)
        {
            byte[] data = new byte[count];
            int done = 0;
            while (done < count)
            {
                int read = stream.Read(data, done, count - done);
                if (read <= 0)
                    throw new EndOfStreamException("The OBEX connection closed in the middle of an answer");
                done += read;
            }
            return data;
        }

        internal static void Check(byte code, byte expected, string what)
        {
            if (code != expected)
                throw Failure(what, code);
        }

        internal static ProtocolViolationException Failure(string what, byte code)
        {
            return new ProtocolViolationException("OBEX " + what + " failed: the device answered 0x" + code.ToString("X2"));
        }

        // Writes the data of every Body and End-of-Body header in an answer to dest.
        static void CopyBodies(byte[] headers, Stream dest)
        {
            int i = 0;
            while (i < headers.Length)
            {
                byte id = headers[i];
                int kind = id >> 6; // 0, 1: 16-bit length follows; 2: one byte; 3: four bytes
                int size = kind == 2 ? 2 : kind == 3 ? 5
                    : i + 3 <= headers.Length ? (headers[i + 1] << 8) | headers[i + 2] : 0;
                if (size < (kind < 2 ? 3 : 2) || i + size > headers.Length)
                    throw new ProtocolViolationException("OBEX header 0x" + id.ToString("X2") + " is cut short");
                if (id == 0x48 || id == 0x49)
                    dest.Write(headers, i + 3, size - 3);
                i += size;
            }
        }

        // Name (0x01): UTF-16BE with a terminating null; an empty name is a bare 3-byte header.
        static byte[] NameHeader(string name)
        {
            if (name == null)
                return new byte[0];
            return Sized(0x01, name.Length == 0 ? new byte[0] : Encoding.BigEndianUnicode.GetBytes(name + "\0"));
        }

        // Type (0x42): ASCII with a terminating null; left out when there is no type.
        static byte[] TypeHeader(string type)
        {
            return string.IsNullOrEmpty(type) ? new byte[0] : Sized(0x42, Encoding.ASCII.GetBytes(type + "\0"));
        }

        // Length (0xC3): 4 bytes; left out when the length is unknown.
        static byte[] LengthHeader(long length)
        {
            if (length < 0 || length > uint.MaxValue)
                return new byte[0];
            return new byte[] { 0xC3, (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length };
        }

        // Body (0x48) or End-of-Body (0x49) holding count bytes of data.
        internal static byte[] BodyHeader(bool end, byte[] data, int count)
        {
            byte[] header = new byte[3 + count];
            header[0] = end ? (byte)0x49 : (byte)0x48;
            header[1] = (byte)(header.Length >> 8);
            header[2] = (byte)header.Length;
            Buffer.BlockCopy(data, 0, header, 3, count);
            return header;
        }

        static byte[] Sized(byte id, byte[] data)
        {
            byte[] header = new byte[3 + data.Length];
            header[0] = id;
            header[1] = (byte)(header.Length >> 8);
            header[2] = (byte)header.Length;
            Buffer.BlockCopy(data, 0, header, 3, data.Length);
            return header;
        }

        internal static byte[] Concat(params byte[][] parts)
        {
            MemoryStream all = new MemoryStream();
            foreach (byte[] part in parts)
                all.Write(part, 0, part.Length);
            return all.ToArray();
        }
    }

    /// <summary>
    /// The body of a PUT. Written bytes are gathered into packets of at most the session's packet size;
    /// each full packet goes out as a PUT with a Body header and must be answered Continue. Close sends
    /// the rest with End-of-Body and waits for Success. Abort sends ABORT if a packet has gone out.
    /// </summary>
    public class ObexPutStream : Stream
    {
        readonly ObexClientSession session;
        readonly string what;
        readonly byte[] buffer;
        byte[] headers;
        int count;
        bool started, ended;

        internal ObexPutStream(ObexClientSession session, byte[] headers, string what)
        {
            this.session = session;
            this.headers = headers;
            this.what = what;
            // 3 bytes of packet header and 3 of Body header are around the data.
            buffer = new byte[session.MaxPacketSize - 6];
            if (Room <= 0)
                throw new ArgumentException("The name and type do not fit in one OBEX packet");
        }

        // Room for data in the next packet: the first one also carries the Name, Type and Length headers.
        int Room
        {
            get { return buffer.Length - headers.Length; }
        }

        public override void Write(byte[] data, int offset, int length)
        {
            if (ended)
                throw new InvalidOperationException("The OBEX " + what + " has already ended");
            while (length > 0)
            {
                if (count == Room)
                    Send(false);
                int n = Math.Min(length, Room - count);
                Buffer.BlockCopy(data, offset, buffer, count, n);
                count += n;
                offset += n;
                length -= n;
            }
        }

        public void Abort()
        {
            if (ended)
                return;
            ended = true;
            // Nothing has reached the device yet, so there is nothing to abort.
            if (!started)
                return;
            byte code;
            session.Exchange(ObexClientSession.OpAbort, new byte[0], out code);
            ObexClientSession.Check(code, ObexClientSession.Success, "ABORT of the " + what);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !ended)
                Send(true);
            base.Dispose(disposing);
        }

        void Send(bool final)
        {
            byte code;
            started = true;
            ended = true; // stays so if the exchange fails: the operation is over then
            session.Exchange(final ? ObexClientSession.OpPutFinal : ObexClientSession.OpPut,
                ObexClientSession.Concat(headers, ObexClientSession.BodyHeader(final, buffer, count)), out code);
            ObexClientSession.Check(code, final ? ObexClientSession.Success : ObexClientSession.Continue, what);
            ended = final;
            headers = new byte[0];
            count = 0;
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return !ended; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        public override void Flush() { }
        public override int Read(byte[] data, int offset, int length) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
