/*
 * Holds one device's connection settings, saved through XML serialization, and wraps the live
 * Connection with the steps for talking to the midlet on the device. Callers open the link with
 * OpenConnection, or with ConnectToDevice, which also runs the menu and password handshake. They
 * end it with DisconnectFromDevice, CloseConnection or CloseApplet. Each step reports progress
 * through the ToLog callback and returns false on failure instead of throwing.
 */
using System;
using System.Threading;
using Common;
using System.Xml.Serialization;

namespace TC65Conf
{
    public class sDevice
    {
        public enum DeviceType { TC65, TU41 };
        /// <summary>
        /// Callback that receives every progress and error message.
        /// </summary>
        public delegate void ToLog(string message);

        public string devName;
        public int conType;                 //0 - ком порт, 1 - модем, 2 - TCPIP

        public string comName;
        public string conInfo;

        public int baud;
        public int tm;

        public DeviceType type;
        /// <summary>
        /// The live connection is left out of the XML, so after settings are loaded it stays null
        /// until a caller assigns one.
        /// </summary>
        [XmlIgnore]
        public Connection connection;
        

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. The defaults are TC65 over a modem
        /// (conType 1) at 115200 baud.
        /// </summary>
        public sDevice()
        {
            type = DeviceType.TC65;
            devName = string.Empty;
            conType = 1;
            comName = null;
            conInfo = null;

            baud = 115200;
            tm = 8000;

            connection = null;
        }

        public override string ToString()
        {
            return devName;
        }

        //Открыть соединение
        public bool OpenConnection(ToLog toLog)
        {
            if (connection == null)
            {
                toLog("Соединение не выбрано");
                return false;
            }

            try
            {
                toLog("Открытие соединения... " + connection);

                connection.Logger = MainF.logger;

                // Closed first so that an already open connection is reopened from a closed state.
                connection.Close();
                ARM.ecErrors result = connection.Open();
                // Any ecErrors value but NO_ERRORS counts as failure and goes through the catch,
                // which closes the connection.
                if (result != ARM.ecErrors.NO_ERRORS)
                    throw new Exception(result.ToString());

                toLog("Соединение открыто.");
                return true;
            }
            catch (Exception ex)
            {
                toLog("Ошибка открытия соединения: " + ex);
                connection.Close();
            }

            return false;
        }

        //Закрыть соединение
        public bool CloseConnection(ToLog toLog)
        {
            try
            {
                // If connection is null, Close throws, the catch logs the error and false is
                // returned.
                toLog("Закрытие покдлючения " + connection + "...");
                connection.Close();
                toLog("Подключение " + connection + " успешно закрыто");
                return true;
            }
            catch (Exception ex)
            {
                toLog("Ошибка закрытие подключения " + connection + ". \r\n " + ex);
                return false;
            }
        }

        //Соединиться с меню счетчика (модель)
        public bool ConnectToDevice(ToLog toLog, bool toMenuOnly)
        {
            if (this.OpenConnection(toLog))
            {
                toLog("Успешное открытие соединения");
                // v counts a single attempt: the for test turns 1 into 0 and runs the body once. A
                // successful break leaves v at 0, while falling out of the loop drops it to -1, as
                // does any exception.
                int v = 1;
                
                try
                {
                    for (; v-- > 0; )
                    {
                        string msg;

                        
                        char[] menuCommand = new char[] { 'm' };
                        // A serial link gets the single character m; any other connection gets the
                        // word menu.
                        if (connection.GetType() != typeof(Rs232Connection))
                        {
                            menuCommand = new char[] { 'm', 'e', 'n', 'u' };
                        }
                        connection.Write(menuCommand, 0, menuCommand.Length);

                        // Starting j at 3 with j-- >= 0 allows four reads before giving up on the
                        // prompt.
                        int j = 3;
                        msg = string.Empty;
                        while (j-- >= 0)
                        {
                            msg = connection.ReadLine();
                            if (!string.IsNullOrEmpty(msg) && msg.Contains("password"))
                                break;
                        }

                        if (!string.IsNullOrEmpty(msg) && msg.Contains("password"))
                        {
                            toLog(msg);

                            // With toMenuOnly the caller stops at the password prompt without
                            // logging in.
                            if (toMenuOnly)
                                return true;
                            
                            // The midlet answers the password with a line containing ">>" followed
                            // by its version.
                            connection.WriteLine(Config.Instance.remotePassword);
                            j = 3;
                            msg = string.Empty;
                            while (j-- >= 0)
                            {
                                msg = connection.ReadLine_trimRN();
                                if (!string.IsNullOrEmpty(msg) && msg.Contains(">>"))
                                    break;
                            }
                            
                            if (!string.IsNullOrEmpty(msg) && msg.Contains(">>"))
                            {
                                toLog("Версия мидлета " + msg.Replace(">>", ""));
                                break; //Дело сделано, выходим
                            }

                        }

                    }
                }
                catch
                {
                    v = -1;
                }

                // Covers both an exception and a missing prompt or version, so the connection is
                // closed after any failed handshake.
                if (v == -1)
                {
                    toLog("Мидлет не отвечает. Возможно он не запущен(или идет выполнение задачи)");
                    connection.Close();
                }
                
                return (v >= 0);
            }
            return false;
        }

        //Отключиться от счетчика
        public bool DisconnectFromDevice(ToLog toLog)
        {
            try
            {
                toLog("Отключение от мидлета и закрытие покдлючения " + connection + "...");
                // #EXIT# tells the midlet to end the session before the link is closed.
                connection.WriteLine("#EXIT#");
                connection.Close();
                toLog("Подключение " + connection + " успешно закрыто");
                return true;
            }
            catch (Exception ex)
            {
                toLog("Ошибка закрытия подключения " + connection + ". \r\n " + ex);
                // Fallback close after a failed exit; the method still reports false.
                CloseConnection(toLog);
                return false;
            }
        }

        //Завершение работы мидлета
        public bool CloseApplet(ToLog toLog)
        {
            try
            {
                toLog("Попытка выключения мидлета... ");
                Thread.Sleep(1000);
                connection.WriteLine(@"#CLOSE#");
                // The reply text is taken after the first ']', so "[x] Program close" yields
                // "Program close". A reply without ']' throws on ms[1] and ends in the catch with
                // false.
                string[] ms = connection.ReadLine_trimRN().Split(new char[] { ']' });
                string msg = ms[1].Trim();
                switch (msg)
                {
                    case "Program close":
                        toLog("Мидлета закрыт");
                        return true;
                    default:
                        toLog("Ошибка выключения. \r\n Ответ от мидлета - " + msg);
                        return false;
                }
            }
            catch (Exception ex)
            {
                toLog("Ошибка выключения. \r\n " + ex);
                return false;
            }
        }
    }



    
}
