/*
 * Drives a Hayes-style modem over a serial port: it hangs up any old call, runs a setup, then
 * dials or waits for an incoming call, and counts the link as up once carrier is seen and a
 * numeric connect code is read. The call string may start with an @-prefixed extra command, sent
 * before setup either to switch a TC65 device into modem mode or at 19200 baud followed by a wait
 * for network registration. Open, Close and SendSms all go through CloseSession and SendCommand,
 * and SendSms reuses the call string as the SMS recipient.
 */
using System;
using System.IO.Ports;
using System.Linq;
using ARM;
using System.Threading;

namespace Common
{
    public class ModemConnection : Rs232Connection
    {        
        public const string ConstTc65Changemode = "TC65CALL";
        public const int ConstTc65BaudRate = 115200;
        public string CallString;
        public string AddCommand;

        private bool WasInit = false;

        public override string ToString()
        {
            return "Модемное соединение(" + Name + ")";
        }

        /// <summary>
        /// Время срабатывания по каррриеру
        /// </summary>
        public uint HandshakeTm = 35000;

        public ModemConnection(string callString, string portNum, int baudRate, bool isActive)
            : base(portNum, baudRate)
        {
            TranslateCallString(callString);
            active = isActive;
            Name = "com" + portNum;
        }

        public ModemConnection(string callString, string portNum, int baudRate, bool isActive, int writetm, int readtm)
            : base(portNum, baudRate, writetm, readtm)
        {
            TranslateCallString(callString);
            active = isActive;
            Name = "com" + portNum;
        }

        private void TranslateCallString(string callString)
        {
            CallString = callString;
            if (!String.IsNullOrEmpty(CallString) && CallString[0] == '@')
            {
                AddCommand = CallString.Split(new char[] { ' ' })[0];
                CallString = CallString.Replace(AddCommand + " ", "");
            }
        }

        private void Init()
        {
            // WasInit is never reset, so each instance sends the setup commands only on its first
            // Open or SendSms.
            if (WasInit)
                return;
            if (!String.IsNullOrEmpty(AddCommand))
            {
                if (AddCommand.Contains(ConstTc65Changemode))
                {
                    Tc65Call(this);
                }
                else
                {
                    ChangeSim();
                }
            }
            // ATE0 turns off command echo and V0 selects numeric result codes, which isConnectCode
            // and Tc65Call compare against; AT&D2 makes the modem hang up when DTR drops.
            SendCommand("ATE0V0\r");
            SendCommand("AT&D2\r");
            if (!this.active)
            {
                // A passive connection turns on auto-answer after one ring so an incoming call
                // raises carrier.
                SendCommand("ATS0=1\r");
            }

            // AT&W stores these settings in the modem profile, which the ATZ in each later
            // CloseSession restores.
            SendCommand("AT&W\r");
            WasInit = true;
        }

        /// <summary>
        /// Переключить модем устройства TC65 в режим "Модем".
        /// Используется метод отсылки команды TC65CALL модему TC65 с последующим запуском мидлета.
        /// </summary>
        public static void Tc65Call(ISimpleConnection port)
        {
            try
            {
                // Accepts any reply containing "0", "OK" or "ERROR", case-insensitively; a null
                // reply or any other text throws, and the catch wraps that exception too, so
                // callers always get the outer message with the inner one appended.
                port.WriteLine(ConstTc65Changemode);
                string echo = port.ReadLine_Null();

                if (echo != null)
                {
                    echo = echo.ToUpper();
                    if (echo.Contains("0") || echo.Contains("OK") || echo.Contains("ERROR"))
                    {
                        return; //Запрос успешно выполнен
                    }
                }
                else echo = "";
                throw new Exception("Сбой мидлета, результат запроса [" + echo + "]");
            }
            catch (Exception e)
            {
                throw new Exception("Ошибка перехода TC65 в режим модема! Команда 'TC65CALL' \r" + e);
            }
        }

        private void ChangeSim()
        {
            // Sends AddCommand twice at 19200 baud, waits 10 s, reopens at the original rate, then
            // polls AT+COPS? every 5 s up to 10 times for "+COPS: 0,", so failure takes about a
            // minute; any error is rethrown with AddCommand in the message.
            port.Close();
            int oldBaudRate = port.BaudRate;
            port.BaudRate = 19200;
            port.Open();
            try
            {
                port.Write(AddCommand);
                Log(AddCommand, MsgType.TRACE, 0);
                port.Write(AddCommand);
                Log(AddCommand, MsgType.TRACE, 0);
                Thread.Sleep(10000);

                port.Close();
                port.BaudRate = oldBaudRate;
                port.Open();
                String s = "";
                bool findPattern = false;
                int tries = 0;
                do
                {
                    Thread.Sleep(5000);// wait for check registration
                    port.Write("AT+COPS?\r");
                    Log(AddCommand, MsgType.TRACE, 0);
                    try
                    {
                        s = port.ReadExisting();
                        Log(s, MsgType.TRACE, 1);
                    }
                    catch
                    {
                    }
                    if (s.ToUpper().IndexOf("+COPS: 0,") != -1)
                    {
                        findPattern = true;
                        break;
                    }
                    tries++;
                }
                while(tries < 10);
                if(!findPattern)
                    throw new Exception("Init error");
            }
            catch(Exception e)
            {
                string mes = " Ошибка инициализации модема, AddCommand=" + AddCommand;
                throw new Exception(mes, e);
            }
        }

        public override ecErrors Open()
        {
            LastException = null;
            ecErrors err;
            if ((err = base.Open()) == ecErrors.NO_ERRORS && port != null && port.IsOpen)
            {
                try
                {
                    // Hangs up and resets first, so a call left over from an earlier session is
                    // ended before the new one starts.
                    CloseSession();
                    Init();
                    if (active)
                    {
                        SendCommand(this.CallString + "\r");
                    }
                    var start = DateTime.Now.AddMilliseconds(HandshakeTm);
                    // ждем срабатывания по каррриеру
                    while (!port.CDHolding)
                    {
                        if (active && start < DateTime.Now)
                            break;                        
                        System.Threading.Thread.Sleep(1000);
                    }
                    // After carrier, the 2 s pause lets result lines arrive; the code starts as
                    // CreateConnectionFail and turns to NO_ERRORS only if a buffered line carries
                    // a connect code.
                    System.Threading.Thread.Sleep(2000);
                    err = ecErrors.CreateConnectionFail;
                    String answer;
                    // Reading stops as soon as the buffer is empty, so a connect code that arrives
                    // after the pause is not seen.
                    while (port.BytesToRead > 0)
                    {
                        answer = ReadLine();
                        Log(answer, MsgType.TRACE, 1);
                        if (isConnectCode(answer))
                        {
                            err = ecErrors.NO_ERRORS;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    err = ecErrors.CreateConnectionFail;
                    LastException = ex;
                }
            }
            return Reopen(err);
        }

        /// <summary>
        /// Returns whatever the modem has buffered 300 ms after the write, not a complete reply;
        /// any exception is swallowed and yields an empty string, so callers cannot tell failure
        /// from silence.
        /// </summary>
        private String SendCommand(String command)
        {
            try
            {
                port.Write(command);
                Log(command, MsgType.TRACE, 0);
                System.Threading.Thread.Sleep(300);
                String answer = port.ReadExisting();
                Log(answer, MsgType.TRACE, 1);
                return answer;
            }
            catch
            {
            }
            return "";
        }

        private void CloseSession()
        {
            System.Threading.Thread.Sleep(1000);
            // The 1 s pauses either side of +++ give the modem the guard time it needs to accept
            // the escape to command mode; ATH0 then hangs up and ATZ resets.
            SendCommand("+++");
            System.Threading.Thread.Sleep(1000);
            SendCommand("ATH0\r");
            SendCommand("ATZ\r");
        }

        public override ecErrors Close()
        {
            CloseSession();
            return base.Close();
        }

        private bool isConnectCode(string s)
        {
            // Turns CR and LF into spaces and keeps the last space-separated token: "\r\n1\r"
            // gives "1", a match, while an empty line gives "" and false. The listed codes are
            // compared as exact strings.
            string[] p = s.Replace('\r', ' ').Replace('\n', ' ').Trim().Split(new char[] { ' ' });
            s = p[p.Length - 1];

            Log("ConnectCode: " + s + "(" + s.Length + ")", MsgType.TRACE, 1);
            switch (s)
            {
                case "1":
                case "10":
                case "11":
                case "12":
                case "15":
                case "16":
                case "17":
                case "22":
                case "24":
                case "25":
                case "26":
                case "27":
                case "28":
                case "29":
                case "30":
                case "32":
                case "34":
                case "36":
                case "37":
                case "38":
                case "39":
                case "40":
                case "42":
                case "44":
                case "46":
                case "47":
                case "48":
                case "49":
                case "50":
                case "52":
                case "54":
                case "56":
                case "57":
                case "58":
                case "59":
                case "60":
                case "62":
                case "64":
                case "66":
                case "67":
                case "68":
                case "69":
                case "70":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Opens only the serial port through base.Open, so nothing is dialed; after hang-up and
        /// setup it switches to SMS text mode, addresses CallString, sends the text and ends it
        /// with Ctrl-Z (0x1A), then waits 3 s. Modem replies are not checked, so NO_ERRORS only
        /// means no exception occurred.
        /// </summary>
        public ecErrors SendSms(string text)
        {            
            var err = ecErrors.CreateConnectionFail;
            if ((err = base.Open()) == ecErrors.NO_ERRORS && port != null && port.IsOpen)
            {
                try
                {
                    CloseSession();
                    Init();
                    SendCommand("AT+CMGF=1\r");
                    SendCommand("AT+CMGS=\"" + this.CallString + "\"\r");
                    SendCommand(text);
                    SendCommand("\x1A");
                    Thread.Sleep(3000);
                }
                catch
                {                   
                    err = ecErrors.CreateConnectionFail;
                }
            }           
            return err;
        }
    }
}
