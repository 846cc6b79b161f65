/*
 * Contract for a byte or text link that can be opened, closed, read, written and logged, with its
 * timeouts and retry settings as properties; Rs232Connection implements it, and
 * ModemConnection.Tc65Call talks to a device only through it.
 */
using System;
using System.IO;
using ARM;

namespace Common
{
    public interface ISimpleConnection
    {
        int BaudRate
        {
            get;
            set;
        }
        string ToString();
        int Write(byte[] data, int offset, int size);
        int Read(byte[] data, int offset, int size);
        ecErrors Open();
        ecErrors Close();
        string ReadLine();
        string ReadLine_trimRN();
        string ReadLine_Null();
        System.IO.Stream GetStream();
        int Wtm { get; set; }
        int Rtm { get; set; }
        int Htm { get; set; }
        int ReadDelay { get; set; }
        int WriteDelay { get; set; }
        int ReOpenTm { get; set; }
        string Name { get; set; }
        int TTL { get; set; }
        int State { get; }
        bool Active { get; set; }
        int ConnectTryMax { get; set; }
        ecLogger Logger { get; set; }
        bool CloseWhenReopen { get; set; }
        void Log(byte[] message, MsgType type, int direction);
        void Log(string message, MsgType type, int direction);
        /// <summary>
        /// Implementations pass the code from their own Open attempt through this and return what
        /// it gives back.
        /// </summary>
        ecErrors Reopen(ecErrors error);
        void Write(Char[] buf, int offset, int size);
        void Write(string s);
        void WriteLine(String line);
    }
}
