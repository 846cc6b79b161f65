/*
 * Abstract base for a byte-stream connection. It holds timeout and delay settings, a reconnect
 * counter and an optional ecLogger. Subclasses supply Open, Close and the raw Read and Write
 * calls. The string helpers here turn text into ASCII bytes and pass them to the abstract byte
 * Write. Reopen lets callers retry Open after a failure, with a pause before each try, up to
 * ConnectTryMax times.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using ARM;

namespace Common
{
    public abstract class Connection : ecObject
    {
        protected int wtm = 5000;//writeTimeOut
        protected int rtm = 30000;//readTimeOut
        protected int htm = 30000;//availableTimeOut        
        /// <summary>
        /// Passed to Thread.Sleep in Reopen, so it is in milliseconds.
        /// </summary>
        protected int reOpenTm = 5000;//reOpen time
        private int ttl = -1;//time to live    
        protected int readDelay = 0, writeDelay = 0;
        protected int connectTryMax = 3;
        protected bool closeWhenReopen=true;
        protected int state;
        protected bool active;
        /// <summary>
        /// Carries over between Reopen calls and is reset only when Reopen gives up or receives
        /// NO_ERRORS.
        /// </summary>
        protected int connectTry = 0;

        protected ecLogger logger;

        public Exception LastException { get;protected set; }

        public int Wtm { get { return wtm; } set { wtm = value; } }
        public int Rtm { get { return rtm; } set { rtm = value; } }
        public int Htm { get { return htm; } set { htm = value; } }
        public int ReadDelay { get { return readDelay; } set { readDelay = value; } }
        public int WriteDelay { get { return writeDelay; } set { writeDelay = value; } }
        public int ReOpenTm { get { return reOpenTm; } set { reOpenTm = value; } }
        public int TTL { get { return ttl; } set { ttl = value; } }


        public int State { get { return state; } }
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public int ConnectTryMax
        {
            get { return connectTryMax; }
            set { connectTryMax = value; }
        }
        public ecLogger Logger
        {
            get { return logger; }
            set { logger = value; }
        }

        public abstract ecErrors Open();
        public abstract ecErrors Close();

        public bool CloseWhenReopen
        {
            get { return closeWhenReopen; }
            set { closeWhenReopen = value; }
        }
        public void Log(byte[] message, MsgType type, int direction)
        {

            if (logger != null)
            {
                // Direction 0 is prefixed "<< " and any other value ">> ", so logs show which way
                // the bytes went.
                logger.ToLog(direction == 0 ? "<< " : ">> ", message, type);
            }
        }
        public void Log(string message, MsgType type, int direction)
        {

            // Blank or whitespace-only text is not logged.
            if (message.Trim().Length == 0)
                return;
            if (logger != null)
            {
                logger.ToLog((direction == 0 ? "<< " : ">> ") + message, type);
            }
        }
        /// <summary>
        /// With ConnectTryMax 3, three failing calls each sleep and return Open()'s result; on the
        /// fourth call 3 &lt; 3 fails, the counter resets to 0 and the error is returned, so the
        /// caller drives the loop.
        /// </summary>
        public ecErrors Reopen(ecErrors error)
        {
            if (error != ecErrors.NO_ERRORS)
                if (connectTry++ < connectTryMax)
                {
                    Thread.Sleep(reOpenTm);
                    return Open();
                }
            connectTry = 0;
            return error;
        }

        public abstract int Write(Byte[] data, int offset, int size);
        public abstract int Read(Byte[] data, int offset, int size);
        public abstract int ReadAvailable(Byte[] data, int offset, int size);
        public abstract int CheckAvailable();


        #region  I/O string methods
        public abstract string ReadLine();
        public abstract string ReadLine_trimRN();
        public abstract char ReadChar();
        public abstract Stream GetStream();
        public void Write(char[] buf, int offset, int size)
        {
            // ASCII encoding yields one byte per char, so size still matches the byte count;
            // characters outside ASCII become '?'.
            Byte[] b = Encoding.ASCII.GetBytes(buf, offset, size);
            Write(b, 0, size); 
        }
        public void Write(string s)
        {
            Write(s.ToCharArray(), 0, s.Length);
        }
        public void WriteLine(string line)
        {
            // Lines end with a carriage return only, no line feed.
            char[] array = (line + '\r').ToCharArray();
            Write(array, 0, array.Length);
        }
        public abstract string ReadLine_Null();
        #endregion

    }//Connection
}//namespace
