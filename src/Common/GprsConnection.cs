/*
 * Wraps a TCP link, either dialed out to an ip and port or accepted from a listener, with a named
 * dial-up step around it. Open waits 500 ms and calls OpenCloseGprs before the base TCP open.
 * Close runs the base close first and then, unless the connection was built to hold the link,
 * calls OpenCloseGprs to drop it.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using ARM;

namespace Common
{
    public class GprsConnection : NetworkConnection
    {
        public override string ToString()
        {
            return "GPRS соединение(" + Name + ")";
        }
        private bool hold = false;
        private static List<string> ConNames;
        private static List<List<int>> ConStates;

        static GprsConnection()
        {
            if (ConNames == null)
                ConNames = new List<string>();
            if (ConStates == null)
                ConStates = new List<List<int>>();
        }
        string winConnName = "KyivStar";

        public GprsConnection(string ip, int port, string connectName, bool needToHold)
            : base(ip, port)
        {
            winConnName = connectName;
            this.hold = needToHold;
        }

        public GprsConnection(TcpListener listener, string connectName, bool needToHold)
            : base(listener)
        {
            winConnName = connectName;
            this.hold = needToHold;
        }

        public override ecErrors Open()
        {
            LastException = null;
            ecErrors error;
            try
            {
                Thread.Sleep(500);
                // OpenCloseGprs returns true only for a null or empty name, so with any name set
                // Open yields CreateConnectionFail without touching the socket; either way the
                // result passes through Reopen.
                if (OpenCloseGprs(true, htm, winConnName))
                {
                    error = base.Open();
                }
                else
                {
                    error = ecErrors.CreateConnectionFail;
                }
            }
            catch (Exception ex)
            {
                LastException = ex;                
                error = ecErrors.CreateConnectionFail;
            }
            return Reopen(error);
        }

        public override ecErrors Close()
        {
            ecErrors error = base.Close();
            if (!hold)
            {
                // The return value is not checked here; Close reports only the base result.
                OpenCloseGprs(false, htm, winConnName);
            }
            return error;
        }

        private static bool OpenCloseGprs(bool needConnect, int waitTime, string conname)
        {           
            if (String.IsNullOrEmpty(conname))
                return true;
            return false;
        }
    }
}
