/*
 * Writes timestamped, type-tagged log lines to a text file in a per-day subfolder of LogDir, and
 * can also send each line to a window through SendMessage. Every public ToLog overload reduces to
 * ToLog(string, MsgType, object) or goes straight to ToLog_Main. ToLog_Main filters by MaxType,
 * formats the line, works out the target file, appends to it and notifies the window. The file
 * name comes from FileName first, then the port fields, then SelfName, which is built from the
 * process name. CleanLogs deletes day folders that are older than a cutoff.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
namespace ARM
{
    public class ecLogger : ecObject
    {

        public delegate string GetPortPathDelegate(string portid, string separator);
        /// <summary>
        /// Relative default; because it starts with '.', the constructor prefixes it with the
        /// application base directory.
        /// </summary>
        static string defDir = "." + Path.DirectorySeparatorChar + "log";

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Window message ids; this one carries a BSTR of the line in wParam and Port in lParam,
        /// while the progress id carries the percentage in wParam.
        /// </summary>
        public const Int32 WM_ecLOGGER = 2020;
        public const Int32 WM_ecLOGGER_Progress = 2021;

        public string SelfName { get; private set; }

        public object LoggerObject { get; set; }
        /// <summary>
        /// Messages whose MsgType value is greater than this are dropped before any formatting; the
        /// constructors without a MsgType argument pass TRACE.
        /// </summary>
        public MsgType MaxType { get; set; }
        public IntPtr WinPtr { get; set; }
        public string LogDir { get; private set; }
        public string FileName { get; private set; }

        /// <summary>
        /// Appended to the process-derived name of the common log file, e.g. suffix "_x" turns
        /// "Tool.log" into "Tool_x.log".
        /// </summary>
        public string SelfNameSufix { get; private set; }

        

        /// <summary>
        /// -1 means no port: GetLogName then falls back to FileName or the common log, and
        /// GetPortStr to "Common log".
        /// </summary>
        public int Port { get; set; }

       /// <summary>
       /// Formatted as three digits at the front of a port log file name, so port files sort by
       /// this value rather than by name.
       /// </summary>
       public  int PortSort { get; set; }
        private string _portName;
        public string PortName
        {
            get
            {
                return _portName;
            }
            set
            {
                // Invalid file-name and path characters are stripped on assignment, so the value
                // can go straight into a file name.
                _portName = RemoveIllegalChars(value);
            }
        }
        /// <summary>
        /// Affects only the prefix on lines sent to the window, not the file contents; the base
        /// constructor sets it true and the defDir constructors reset it to false.
        /// </summary>
        public bool AddPort { get; set; }
        /// <summary>
        /// Private and set true by the base constructor, so every line gets a timestamp.
        /// </summary>
        bool AddTime { get; set; }

        /// <summary>
        /// Optional callback, called with the port id and "_"; its result is placed in front of
        /// PortName when a port log name is built.
        /// </summary>
        GetPortPathDelegate GetPortPath;
        /// <summary>
        /// Maps a protocol error code to Russian display text; any code not listed falls back to
        /// the enum member's name.
        /// </summary>
        public static string GetErrorMessage(ecErrors pe)
        {
            switch (pe)
            {
                case ecErrors.NO_ERRORS: return "Ошибок нет";
                case ecErrors.BadBufferPointer: return "Некорректный указатель на буфер";
                case ecErrors.BadCheckSum: return "Контрольная сумма пакета не верна";
                case ecErrors.BadLinkAddres: return "Неверный адресат";
                case ecErrors.BadProtocolConfig: return "Ошибки в конфигурации протокола";
                case ecErrors.BadStartChar: return "Не найден начальный символ пакета";
                case ecErrors.BadStopChar: return "Не найден конечный символ пакета";
                case ecErrors.BufferTooShort: return "Размер буфера сликом мал";
                case ecErrors.NotSuported: return "Операция на поддерживается";
                case ecErrors.PacketTooShort: return "Передан не весь пакет, размер меньше ожидаемого";
                case ecErrors.SizeOutOfRange: return "Неверный размер пакета";
                case ecErrors.UnknownType: return "Неизвестный(неподдерживаемый) тип пакета";
                case ecErrors.WriteError: return "Ошибка при записи пакета";
                case ecErrors.ReadError: return "Ошибка при чтении пакета";
                case ecErrors.RequestFinished: return "Опрос закончен";
                case ecErrors.MakePackError: return "Ошибка при формировании пакета";
                case ecErrors.ProcessDataExcption: return "Ошибка при обработке пришедших данных";
                case ecErrors.NoRequests: return "Список запросов к УСПД пуст";
                case ecErrors.SyncMaxError: return "Разница показаний часов контролируемой станции превышает максимально допустимое";
                case ecErrors.Exception: return "Исключение при выполнении кода";
                case ecErrors.ConnectionTimeLimit: return "Превышенно максимально допустимое время соединения";
                case ecErrors.WrongCommonAsduAdress: return "Неверный адрес АСДУ";
                case ecErrors.FileOperationError: return "Ошибка при работе с файлом";
                case ecErrors.CreateConnectionFail_Busy: return "Подключение уже используется (занято)";
                case ecErrors.CreateConnectionFail: return "Ошибка создания подключения";
            }

            return pe.ToString();
        }
        /// <summary>
        /// Every tag is padded to ten characters so that message text lines up in the file.
        /// </summary>
        private static string MsgTypeToString(MsgType msgType)
        {
            switch (msgType)
            {
                case MsgType.MSG: return "[INFO]    ";
                case MsgType.ERROR: return "[ERROR]   ";
                case MsgType.WARNING: return "[WARNING] ";
                case MsgType.DEBUG: return "[DEBUG]   ";
                case MsgType.TRACE: return "[TRACE]   ";
                default: return "          ";
            }
        }


        public override string ToString()
        {
            return "Логгер";
        }

        public ecLogger(string selfNameSufix)
            : this(defDir, -1, string.Empty, MsgType.TRACE, IntPtr.Zero, null)
        {
            SelfNameSufix = selfNameSufix;
            // The chained constructor already built SelfName with an empty suffix, so it is
            // rebuilt here after the suffix is set.
            InitSelfName();
            AddPort = false;
        }
        public ecLogger()
            : this(defDir, -1, string.Empty, MsgType.TRACE, IntPtr.Zero, null)
        {
            AddPort = false;
        }
        public ecLogger(MsgType max, IntPtr win)
            : this(defDir, -1, string.Empty, max, win, null)
        {
            AddPort = false;
        }
        public ecLogger(GetPortPathDelegate getPortPathDelegate, string dir, string fName, MsgType max, IntPtr win, object obj)
            : this(dir, fName, max, win, obj)
        {
            // The callback is only consulted when FileName is empty and Port is not -1; this chain
            // sets Port to -1, so it matters only if Port is assigned later.
            this.GetPortPath = getPortPathDelegate;

        }
        public ecLogger(string dir, string fName, MsgType max, IntPtr win, object obj)
            : this(dir, max, win, obj)
        {
            Port = -1;
            FileName = fName;
        }
        public ecLogger(string dir, int portId, string portName, MsgType max, IntPtr win, object obj)
            : this(dir, max, win, obj)
        {
            FileName = string.Empty;
            Port = portId;
            PortName = portName;
        }
        public ecLogger(string dir, MsgType max, IntPtr win, object obj)
        {
            SelfNameSufix = string.Empty;
            PortName = string.Empty;
            Port = -1;
            AddPort = true;
            AddTime = true;
            MaxType = max;
            // An empty or dot-relative dir is joined to the base directory, e.g. base C:\app\ with
            // ".\log" gives C:\app\\.\log; GetLogPath later normalises it with Path.GetFullPath.
            if (dir == "" || dir[0] == '.')
                LogDir = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + dir;
            else
                LogDir = dir;
            WinPtr = win;
            LoggerObject = obj;
            InitSelfName();

        }

        private void InitSelfName()
        {
            try
            {
                // Takes the part of the app domain name before the first '.', e.g. "Tool.exe"
                // becomes "Tool" + suffix + ".log"; if that fails, "Common" is used instead.
                SelfName = AppDomain.CurrentDomain.FriendlyName.Split(new char[] { '.' })[0] + SelfNameSufix + ".log";
            }
            catch (Exception) { SelfName = "Common" + SelfNameSufix + ".log"; }
        }

        public void ToLog(string header, byte[] msg, MsgType type, object obj)
        {
            // BitConverter renders bytes as hyphenated hex, e.g. {0x01, 0xAB} becomes "01-AB",
            // appended straight after the header.
            ToLog(header + BitConverter.ToString(msg), type, obj);
        }

        public void ToLog(string header, byte[] msg, MsgType type)
        {
            ToLog(header + BitConverter.ToString(msg), type, LoggerObject);
        }

        public void ToLog(string header, byte[] msg, int len, MsgType type)
        {
            // Only the first len bytes are rendered; a len larger than the array makes
            // BitConverter throw.
            ToLog(header + BitConverter.ToString(msg, 0, len), type, LoggerObject);
        }

        public void ToLog(string header, byte[] msg, int len, MsgType type, object obj)
        {
            ToLog(header + BitConverter.ToString(msg, 0, len), type, obj);
        }


        public void ToLog(string msg)
        {
            ToLog(msg, MsgType.MSG, LoggerObject);

        }
        public void ReportProgress(int progress)
        {

            // Progress is sent only when a window handle was supplied; otherwise the call does
            // nothing.
            if (WinPtr != IntPtr.Zero)
                SendMessage(WinPtr, WM_ecLOGGER_Progress, (IntPtr)progress, IntPtr.Zero);
        }
        public void ToLog(string msg, int progress)
        {
            ToLog(msg, MsgType.MSG, LoggerObject);
            ReportProgress(progress);
        }

        public void ToLog(string msg, MsgType type)
        {
            ToLog(msg, type, LoggerObject);
        }

        public void ToLog(string msg, Exception e)
        {
            // The exception's ToString, message plus stack trace, goes on the next line and the
            // entry is forced to ERROR.
            ToLog(msg + "\r\n" + e, MsgType.ERROR, LoggerObject);
        }
        public void ToLog(string msg, Exception e, MsgType type)
        {
            ToLog(msg + "\r\n" + e, type, LoggerObject);
        }
        public void ToLog(string msg, Exception e, object o)
        {
            if (e == null)
                ToLog(msg, MsgType.ERROR, o);
            else
                ToLog(msg + "\r\n" + e, MsgType.ERROR, o);

        }

        public void ToLog(bool addTm, string msg, params object[] args)
        {
            string _msg = msg;
            try
            {
                // If the format string does not match args, the raw msg is logged unchanged
                // instead of throwing.
                _msg = string.Format(msg, args);
            }
            catch
            {
            }
            ToLog(_msg, MsgType.MSG, LoggerObject);
        }


        public void ToLog(string msg, MsgType type, ecErrors error)
        {
            // Goes straight to ToLog_Main, so LoggerObject is not put in front of this message.
            ToLog_Main(msg + " - " + GetErrorMessage(error), type);

        }

        public void ToLog(string msg, ecErrors error, object obj)
        {
            ToLog(msg + " - " + GetErrorMessage(error), MsgType.ERROR, obj);
        }

        public void ToLog(string msg, MsgType type, object obj)
        {
            // A non-null obj is prefixed using its ToString followed by " : ", which tags lines
            // with their source object.
            if (obj == null)
                ToLog_Main(msg, type);
            else
                ToLog_Main(obj + " : " + msg, type);
        }
        private void ToLog_Main(string msg, MsgType type)
        {
            // Locking on the type object serialises writes from every logger instance in the
            // process, so lines from several threads do not interleave in a shared file.
            lock (typeof(ecLogger))
            {
                if (type > MaxType)
                    return;

                msg = MsgTypeToString(type) + msg;

                if (AddTime)
                    msg = "[" + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + "] " + msg;

                // The folder and name are worked out on each call, so lines written after midnight
                // go to the next day's folder.
                string fNameStr = GetLogName();
                string logPath = GetLogPath();
                string fName = logPath + Path.DirectorySeparatorChar + fNameStr;
                try
                {
                    if (!Directory.Exists(logPath))
                        Directory.CreateDirectory(logPath);
                    if (!File.Exists(fName))
                    {
                        FileStream fs = File.Create(fName);
                        fs.Close();
                    }

                    // Opened in append mode with the Windows-1251 code page; a new writer is
                    // opened for every line.
                    using (StreamWriter fStr = new StreamWriter(fName, true, Encoding.GetEncoding(1251)))
                    {
                        fStr.Write(msg + "\r\n");
                        fStr.Close();
                    }
                    string extStr = GetPortStr();
                    if (WinPtr != IntPtr.Zero)
                        SendMessage(WinPtr, WM_ecLOGGER, Marshal.StringToBSTR(extStr + msg + "\r\n"), (IntPtr)Port);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds the window-only prefix; e.g. with AddPort set, empty FileName and Port 7 it
        /// returns "Port id_007  -&gt; ".
        /// </summary>
        private string GetPortStr()
        {
            if (!AddPort)
                return string.Empty;
            if (!string.IsNullOrEmpty(FileName))
                return FileName + " -> ";
            if (Port == -1)
                return "Common log" + " -> ";
            return "Port id_" + Port.ToString("000") + "  -> ";
        }

        /// <summary>
        /// Lists only the .log files in today's folder, not in earlier day folders.
        /// </summary>
        public string[] GetLogsFullNames()
        {

            List<string> lgs = new List<string>();

            string ldir = GetLogPath();
            if (Directory.Exists(ldir))
                lgs.AddRange(Directory.GetFiles(ldir, "*.log"));
            return lgs.ToArray();

        }
        public string GetLogPath()
        {
            return GetLogPath(DateTime.Now);
        }
        public string GetLogPath(DateTime dt)
        {
            // One subfolder per day, named with eight year-month-day digits, so names sort in date
            // order.
            return Path.GetFullPath(LogDir + Path.DirectorySeparatorChar + dt.ToString("yyyyMMdd"));
        }

        public string GetCommonLogName()
        {
            return SelfName;
        }
        /// <summary>
        /// Order of choice is FileName, then the port, then the common name; e.g. PortSort 2,
        /// PortName "COM3", Port 5 and no callback give "#002 COM3 id5.log".
        /// </summary>
        public string GetLogName()
        {
            if (!string.IsNullOrEmpty(FileName))
                return FileName;
            if (Port != -1)
            {
                string portName = GetPortPath != null ? GetPortPath(Port.ToString(), "_") + PortName : PortName;
                return "#" + PortSort.ToString("000") + " " + RemoveIllegalChars(portName) + " id" + Port + ".log";
            }
            else
            {
                return GetCommonLogName();
            }
        }

        static string RemoveIllegalChars(string value)
        {
            string regexSearch = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(System.IO.Path.GetInvalidPathChars());
            // Escapes the invalid characters and wraps them in one character class, so a single
            // Replace removes all of them.
            Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
            return r.Replace(value, "");
        }
        public void CleanLogs(int deepDays)
        {
            // Cutoff is the full path of the folder for today minus deepDays; with 30, folders
            // dated before that day go, and the cutoff day itself is kept because equal paths do
            // not compare less.
            string dateBorder = GetLogPath(DateTime.Today.AddDays(-deepDays));
            string[] dirs;
            try
            {
                dirs= Directory.GetDirectories(LogDir);
                foreach (string dir in dirs)
                    if (string.CompareOrdinal(Path.GetFullPath(dir), dateBorder) < 0)
                        Directory.Delete(dir, true);
            }
            catch { }
        }
    }
}
