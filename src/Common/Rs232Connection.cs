/*
 * Wraps a System.IO.Ports.SerialPort as a Connection: constructors either adopt a ready port or
 * build one from a port number and baud rate, and reads and writes reapply the current wtm and rtm
 * before touching the port. Reads go byte by byte, bounded by rtm milliseconds overall.
 * ModemConnection builds on the protected port field.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.IO;
using ARM;

namespace Common
{
    public class Rs232Connection : Connection, ISimpleConnection
    {
        protected SerialPort port;

        public int BaudRate
        {
            get
            {
                // Without a port the rate reads as 0 and a set is ignored.
                if(port!=null)
                    return port.BaudRate;
                return 0;
            }
            set
            {
                if (port != null)
                    port.BaudRate = value;
            }
        }

        public override string ToString()
        {
            return "Последовательный порт(" + Name + ")";
        }

        public Rs232Connection(System.IO.Ports.SerialPort rs)
        {
            // An adopted port keeps all its own settings; only the name and the passive state are
            // set.
            this.port = rs;
            Name = rs.PortName + ":" + rs.BaudRate;
            active = false;
        }

        public Rs232Connection(string portNum, int baudRate)
        {
            InitPort(portNum, baudRate);
        }

        public Rs232Connection(string portNum, int baudRate, int writetm, int readtm)
        {
            // The timeouts are stored before InitPort so the new port picks them up; the
            // two-argument constructor leaves the inherited values.
            wtm = writetm;
            rtm = readtm;
            InitPort(portNum, baudRate);
        }

        private void InitPort(string portNum, int baudRate)
        {            
            port = new System.IO.Ports.SerialPort();
            port.BaudRate = baudRate;
            // portNum is the bare number: "3" opens COM3.
            port.PortName = "COM" + portNum;
            // 8 data bits, no parity, one stop bit, no handshake; DTR and RTS are held high.
            // ReceivedBytesThreshold keeps its default of 1: Mono throws on setting it.
            port.WriteTimeout = this.wtm;
            port.ReadTimeout = this.rtm;
            port.DtrEnable = true;
            port.RtsEnable = true;
            port.DataBits = 8;
            port.StopBits = StopBits.One;
            port.Handshake = Handshake.None;
            port.Parity = Parity.None;
            active = false;
            Name = port.PortName + ":" + port.BaudRate;
        }
        
        public override int Write(byte[] data, int offset, int size)
        {           
            port.WriteTimeout = wtm;
            port.Write(data, offset, size);  
            return size;
        }

        public override int Read(byte[] data, int offset, int size)
        {
            port.ReadTimeout = rtm;          
            var readed = 0;
            // Reads one byte per step until size bytes are in or rtm ms have passed since the
            // start; each port.Read blocks up to ReadTimeout, so a silent line throws
            // TimeoutException rather than returning a short count.
            for (DateTime now = DateTime.Now; readed < size & now.AddMilliseconds(rtm) > DateTime.Now; readed++)
            {
                port.Read(data, offset + readed, 1);
            }
            return readed;
        }

        public override int ReadAvailable(byte[] data, int offset, int size)
        {
            port.ReadTimeout = rtm;
            var readed = 0;
            var start = DateTime.Now;
            // Reads only bytes already buffered, so it never hits the read timeout; it spins
            // without pausing until size bytes or rtm ms, then returns the count, e.g. 3 when size
            // is 5 and only 3 bytes came in time.
            while (readed < size & start.AddMilliseconds(rtm) > DateTime.Now)
            {
                if (port.BytesToRead>0)
                {
                    port.Read(data, offset + readed, 1);
                    readed++;
                }
            }
            return readed;
        }

        public override int CheckAvailable()
        {
            return port.BytesToRead;
        }

        public override ecErrors Open()
        {
            ecErrors error = ecErrors.NO_ERRORS;
            LastException = null;
            // An already open port counts as success; the result always goes through Reopen.
            if (port != null && !port.IsOpen)
            {
                try
                {
                    port.Open();   
                }
                catch(Exception ex)
                {
                    LastException = ex;
                    error = ecErrors.CreateConnectionFail;
                }
            }
            return Reopen(error);
        }

        public override ecErrors Close()
        {
            if (port != null && port.IsOpen)
            {
                try
                {                    
                        port.Close();
                }
                catch
                {
                        return ecErrors.CloseConnectionFail;
                }
            }
            return ecErrors.NO_ERRORS;
        }

        public override string ReadLine()
        {
            port.ReadTimeout = rtm;
            var sb = new StringBuilder();
            char ch = (char)port.ReadChar();
            // Stops at the first CR or LF and drops it; after a CR LF ending the LF stays
            // buffered, so the next call returns an empty line. A read timeout is not caught here.
            while (ch != '\r' && ch != '\n')
            {
                sb.Append(ch);
                ch = (char)port.ReadChar();
            }
            return sb.ToString();
        }

        public override string ReadLine_trimRN()
        {
            try
            {
                port.ReadTimeout = rtm;
                // SerialPort.ReadLine waits for NewLine, LF by default, so the trim removes a CR
                // left before it; an error gives an empty string.
                return port.ReadLine().Trim(new char[] { '\r', '\n' });
            }
            catch
            {
            }
            return String.Empty;
        }

        public override char ReadChar()
        {
            try
            {
                var result = new byte[1];
                int readBytes = Read(result, 0, 1);
                if (readBytes == 1)
                {
                    return (char)result[0];
                }
            }
            catch
            {
            }
            return '\0';
        }

        public override string ReadLine_Null()
        {
            try
            {
                port.ReadTimeout = rtm;
                return port.ReadLine().Trim(new char[] { '\r', '\n' });
            }
            catch(Exception )
            {
                return null;
            }
        }

        public override System.IO.Stream GetStream()
        {
            port.BaseStream.WriteTimeout = wtm;
            port.BaseStream.ReadTimeout = rtm;
            return port.BaseStream;
        }
    }
}
