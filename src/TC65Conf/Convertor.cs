/*
 * Converts between the configurator's stored or wire values and display text, and packs and
 * unpacks big-endian integers, strings and timestamps in byte buffers. Task type names,
 * descriptions and parameter lists come from the nested Descriptions class. Its static constructor
 * reads Description.ini from the application folder the first time any member touches it. The task
 * and parameter lookups return empty results instead of throwing. The byte helpers come in matched
 * pairs (Int2ByteArray and ByteArray2Int, Str2ByteArray and ByteArray2Str, Baud2Byte and
 * Byte2Baud), so a change to one side must be mirrored on the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Common;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace TC65Conf
{
    /// <summary>
    /// Convertor's own methods are all static; the only shared state is the pair of tables held by
    /// Descriptions.
    /// </summary>
    class Convertor
    {
        #region Descriptions

        /// <summary>
        /// One parameter of a task type, read from a [PARAMS] line: key name, display caption and
        /// description. Its properties are set only by the constructor, and ToString returns the
        /// caption, so list and combo controls that hold a TaskParam show the caption.
        /// </summary>
        public class TaskParam
        {
            public string Name { get; private set; }
            public string Caption { get; private set; }
            public string Description { get; private set; }
    
            public TaskParam(string name, string caption, string desc)
            {
                Name = name;
                Caption = caption;
                Description = desc;
            }

            #region Object

            public override string ToString()
            {
                return Caption;
            }

            #endregion
        }

        /// <summary>
        /// Holds the task-type and parameter tables for the whole process. They are filled once by
        /// the static constructor and refilled by each later LoadConfig call, which first clears
        /// both.
        /// </summary>
        private static class Descriptions
        {
            private const string SECTION_TYPES = "[TASK_TYPES]";
            private const string SECTION_PARAMS = "[PARAMS]";

            private const char CHAR_COMMENT = '/';
            private const char CHAR_SEPARATOR = '|';

            /// <summary>
            /// Checked by IsMultiparam with exact, case-sensitive string equality.
            /// </summary>
            public static readonly string[] MULTI_PARAMS = new string[] { "METER_NUM", "METER_SN" };
            /// <summary>
            /// Checked by IsCrypted with exact, case-sensitive string equality.
            /// </summary>
            public static readonly string[] CRYPTED_PARAMS = new string[] { "CONF_PASWD", "ROOT_PASWD", "USER_PASWD" };
  
            /// <summary>
            /// Task type id mapped to a two-element array: index 0 is the short name
            /// (TaskType2String) and index 1 is the description (TaskType2Description).
            /// </summary>
            public static Dictionary<int, string[]> Types = new Dictionary<int, string[]>();
            /// <summary>
            /// Task type id mapped to its parameters in file order. A type with no [PARAMS] lines
            /// has no key here.
            /// </summary>
            public static Dictionary<int, List<TaskParam>> Params = new Dictionary<int, List<TaskParam>>();

            /// <summary>
            /// Static field initializers run before this body, whatever their position in the
            /// class, so CONFIG_PATH and both dictionaries already exist when LoadConfig runs.
            /// </summary>
            static Descriptions()
            {
                LoadConfig(CONFIG_PATH);
            }

            private static string CONFIG_PATH = Path.Combine(Application.StartupPath, "Description.ini");

            /// <summary>
            /// Reads an INI-like file line by line. A section header switches the parser, lines
            /// starting with two slashes are skipped, and other lines are split on the pipe
            /// character. Lines that appear before any header leave section at 0 and are ignored.
            /// If the file is missing, the tables stay empty. Any exception, such as a non-numeric
            /// id, too few fields or a repeated type id, is swallowed and ends the load, keeping
            /// the entries already read.
            /// </summary>
            public static void LoadConfig(string path)
            {
                // 0 means no section yet, 1 means [TASK_TYPES] and 2 means [PARAMS].
                byte section = 0;

                // Clearing first makes a reload replace the old tables rather than merge into
                // them.
                Types.Clear();
                Params.Clear();

                try
                {
                    if (File.Exists(path))
                    {
                        // Encoding.Default is the system ANSI code page, so the file must be saved
                        // in that encoding for non-ASCII captions to read correctly.
                        using (StreamReader sr = new StreamReader(path, Encoding.Default))
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();

                            if (!string.IsNullOrEmpty(line))
                            {
                                line = line.Trim();

                                if (line == SECTION_TYPES)
                                {
                                    section = 1;
                                    continue;
                                }

                                if (line == SECTION_PARAMS)
                                {
                                    section = 2;
                                    continue;
                                }

                                // A single slash does not start a comment; the line needs at least
                                // two characters and both must be slashes.
                                if (line.Length > 1 && line[0] == CHAR_COMMENT && line[1] == CHAR_COMMENT)
                                {
                                    continue;
                                }

                                // Each field is trimmed on its own below, so spaces around the
                                // separators are allowed.
                                string[] vals = line.Split(CHAR_SEPARATOR);

                                switch (section)
                                {
                                    case 1:
                                        // For example, "4 | Name | Text" adds key 4 with { "Name",
                                        // "Text" }. A key that is already present makes Add throw,
                                        // which ends the load.
                                        Types.Add(int.Parse(vals[0].Trim()), new string[] { vals[1].Trim(), vals[2].Trim() });
                                        break;

                                    case 2:
                                        int taskId = int.Parse(vals[0].Trim());

                                        // Parameter lines for one task id may be spread across the
                                        // section; each is appended to the same list.
                                        if (!Params.ContainsKey(taskId))
                                        {
                                            Params.Add(taskId, new List<TaskParam>());
                                        }

                                       Params[taskId].Add(new TaskParam(vals[1].Trim(), vals[2].Trim(), vals[3].Trim()));
                                        break;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        #endregion 

        //---------------------------------
        //  Задачи
        //---------------------------------

        #region Task methods

        public static string TaskType2String(int typeId)
        {
            try
            {
                // Reading a member of Descriptions triggers the file load on the first call. An
                // unknown id returns an empty string.
                if (Descriptions.Types.ContainsKey(typeId))
                {
                    return Descriptions.Types[typeId][0];
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        public static string TaskType2Description(int typeId)
        {
            try
            {
                if (Descriptions.Types.ContainsKey(typeId))
                {
                    return Descriptions.Types[typeId][1];
                }
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the list stored in Descriptions.Params itself, not a copy, so a caller that
        /// changes it changes the shared table. An unknown id gets a new empty list.
        /// </summary>
        public static List<TaskParam> TaskType2Params(int taskId)
        {
            try
            {
                if (Descriptions.Params.ContainsKey(taskId))
                {
                    return Descriptions.Params[taskId];
                }
            }
            catch
            {
            }
            return Descriptions.Params.ContainsKey(taskId) ? Descriptions.Params[taskId] : new List<TaskParam>();
        }

        #endregion
    
        //---------------------------------
        //  Таск
        //---------------------------------

        #region TaskState methods

        public static string TaskState2String(string val)
        {
            // The codes "0", "1" and "2" use the same mapping as TaskState2Color, so a state's
            // label and colour stay paired; any other value gets an empty string.
            if (val == "0")
            {
                return "Отключена";
            }
            if (val == "1")
            {
                return "Включена";
            }
            if (val == "2")
            {
                return "По-умолчанию";
            }
            return string.Empty;
        }

        public static Color TaskState2Color(string val)
        {
            if (val == "0")
            {
                return Color.LightGray;
            }
            if (val == "1")
            {
                return Color.LightGreen;
            }
            if (val == "2")
            {
                return Color.LightPink;
            }
            // Any unrecognised state falls back to white.
            return Color.White;
        }

        #endregion

        /// <summary>
        /// The text must be a whole number of milliseconds; int.Parse throws on anything else. For
        /// example, "90500" becomes a TimeSpan of 1 min 30.5 s, shown as "00:01:30.5000000".
        /// </summary>
        public static string MiliSeconds2String(string val)
        {
            int tm = int.Parse(val);
            TimeSpan res = new TimeSpan(0, 0, 0, 0, tm);
            return res.ToString();
        }

        public static string ParamName2String(int tasktype, string name)
        {
            try
            {
                if ( Descriptions.Params.ContainsKey(tasktype) )
                {
                    List<TaskParam> ps = Descriptions.Params[tasktype];
                    // If no parameter has this name, Find returns null and the ToString call
                    // throws. The catch below turns that into an empty string, and so does an
                    // unknown task type.
                    return ps.Find((item) => item.Name == name).ToString();
                }
            }
            catch (Exception )
            {
            }
            return String.Empty;
        }

        public static string ParamName2Description(int tasktype, string name)
        {
            try
            {
                if (Descriptions.Params.ContainsKey(tasktype))
                {
                    List<TaskParam> ps = Descriptions.Params[tasktype];
                    // Same lookup as ParamName2String, returning the description instead of the
                    // caption; a missing name also ends with an empty string.
                    return ps.Find((item) => item.Name == name).Description;
                }
            }
            catch (Exception)
            {
            }
            return String.Empty;
        }

        public static bool IsMultiparam(string param)
        {
            foreach (string item in Descriptions.MULTI_PARAMS)
            {
                if (item == param)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsCrypted(string param)
        {
            foreach (string item in Descriptions.CRYPTED_PARAMS)
            {
                if (item == param)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes value big-endian into four bytes starting at offset. For 0x01020304, i = 0 shifts
        /// by 24 and stores 0x01, and i = 3 shifts by 0 and stores 0x04. ByteArray2Int reads the
        /// same layout back.
        /// </summary>
        public static void Int2ByteArray(byte[] data, int offset, int value)
        {
            for (int i = 0; i < 4; i++)
            {
                int ff = (4 - 1 - i) * 8;
                data[i + offset] = (byte)((value >> ff) & 0xFF); 
            }
        }

        public static Int32 Time2Int(string timeString)
        {
            // Only the time-of-day part is kept, as whole seconds since midnight: "01:30" gives
            // 5400.
            return (Int32)DateTime.Parse(timeString).TimeOfDay.TotalSeconds;
        }

        public static Int64 Time2Long(string timeString)
        {
            // Like Time2Int, but in milliseconds, to pair with Long2ByteArray.
            return (Int64)DateTime.Parse(timeString).TimeOfDay.TotalMilliseconds;
        }

        /// <summary>
        /// Eight-byte big-endian counterpart of Int2ByteArray; ByteArray2Long and ByteArray2ULong
        /// read it back.
        /// </summary>
        public static void Long2ByteArray(byte[] data, int offset, Int64 value)
        {
            for (int i = 0; i < 8; i++)
            {
                int ff = (8 - 1 - i) * 8;
                data[i + offset] = (byte)((value >> ff) & 0xFF);
            }
        }

        public static string Int2Time(Int32 tm)
        {
            // Adds the seconds to the zero DateTime and shows only hours and minutes, so 3661
            // gives "01:01". Whole days beyond 24 hours are not shown.
            return new DateTime(0).AddSeconds(tm).ToString("HH:mm");
        }

        public static string Int2DateTime(Int32 tm)
        {
            // Seconds from the Unix epoch, with no time-zone conversion applied.
            return new DateTime(1970, 1, 1).AddSeconds(tm).ToString("yyyy-MM-dd HH:mm");
        }

        public static DateTime Long2DateTime(UInt64 tm)
        {
            return new DateTime(1970, 1, 1).AddMilliseconds(tm);
        }

        public static Int64 DateTime2Long(DateTime tm)
        {
            // Inverse of Long2DateTime; fractional milliseconds are dropped by the cast.
            return (Int64)((tm - new DateTime(1970, 1, 1)).TotalMilliseconds);
        }

        /// <summary>
        /// Each byte becomes one char with the same code (0 to 255). Zero chars are then trimmed
        /// from both ends, so padding written by Str2ByteArray disappears.
        /// </summary>
        public static String ByteArray2Str(byte[] buf, int start, int len)
        {
            String res = "";
            for (int i = start; i < start + len; i++)
            {
                res += (char)(buf[i]);
            }
            return res.Trim((char)0);
        }

        /// <summary>
        /// Fills exactly len bytes: the string's chars, each cast to its low byte, then zeros for
        /// the rest. A longer string is cut at len. Writing "AB" with len 4 gives 41 42 00 00,
        /// which ByteArray2Str reads back as "AB".
        /// </summary>
        public static void Str2ByteArray(byte[] buf, int start, int len, String x)
        {
            for (int i = start; i < start + len; i++)
            {
                if (x.Length <= i - start)
                {
                    buf[i] = 0;
                }
                else
                {
                    buf[i] = (byte)(x[i - start]);
                }
            }
        }

        public static Int32 ByteArray2Int(byte[] b, int start)
        {
            // Big-endian read of four bytes; the top byte shifted by 24 sets the sign, so 0xFF in
            // b[start] gives a negative result.
            return (b[start]) << 24 |
                (b[start + 1] & 0xff) << 16 |
                (b[start + 2] & 0xff) << 8 |
                (b[start + 3] & 0xff);
        }

        public static UInt16 ByteArray2Short(byte[] b, int start)
        {
            // Big-endian read of two bytes into an unsigned 16-bit value.
            return (UInt16)((b[start]) << 8 | (b[start + 1] & 0xff));
        }

        public static UInt64 ByteArray2ULong(byte[] b, int start)
        {
            UInt64 res =    ((UInt64)(b[start] & 0xff) << 56) |
                            ((UInt64)(b[start + 1] & 0xff) << 48) |
                            ((UInt64)(b[start + 2] & 0xff) << 40) |
                            ((UInt64)(b[start + 3] & 0xff) << 32) |
                            ((UInt64)(b[start + 4] & 0xff) << 24) |
                            ((UInt64)(b[start + 5] & 0xff) << 16) |
                            ((UInt64)(b[start + 6] & 0xff) << 8) |
                            ((UInt64)(b[start + 7] & 0xff));
            return res;
        }

        /// <summary>
        /// Big-endian read of eight bytes; the top byte becomes the sign bit of the result.
        /// </summary>
        public static Int64 ByteArray2Long(byte[] b, int start)
        {
            Int64 res = ((Int64)(b[start] & 0xff) << 56) |
                            ((Int64)(b[start + 1] & 0xff) << 48) |
                            ((Int64)(b[start + 2] & 0xff) << 40) |
                            ((Int64)(b[start + 3] & 0xff) << 32) |
                            ((Int64)(b[start + 4] & 0xff) << 24) |
                            ((Int64)(b[start + 5] & 0xff) << 16) |
                            ((Int64)(b[start + 6] & 0xff) << 8) |
                            ((Int64)(b[start + 7] & 0xff));
            return res;
        }

        /// <summary>
        /// Copies the stored fields into a new sDevice and attaches a connection object chosen by
        /// conType (0, 1 or 2). Any other value leaves connection unassigned. The "COM" prefix is
        /// removed from the port name, so "COM3" is passed as "3". tm is passed twice to the serial
        /// and modem constructors, and to NetworkConnection as its second argument. For TCP entries
        /// that field holds the value typed in DevForm's timeout box, which that form labels as the
        /// port.
        /// </summary>
        public static sDevice sDevice2Connection(sDevice sDevice)
        {
            sDevice dev = new sDevice();
            dev.baud = sDevice.baud;
            dev.comName = sDevice.comName;
            dev.conInfo = sDevice.conInfo;
            dev.conType = sDevice.conType;
            dev.devName = sDevice.devName;
            dev.tm = sDevice.tm;
            dev.type = sDevice.type;

            switch (sDevice.conType)
            {
                case 0:
                    dev.connection = new Rs232Connection(sDevice.comName.Replace("COM", ""), sDevice.baud, sDevice.tm, sDevice.tm);
                    break;

                case 1:
                    dev.connection = new ModemConnection(sDevice.conInfo, sDevice.comName.Replace("COM", ""), sDevice.baud, true, sDevice.tm, sDevice.tm);
                    dev.connection.ReOpenTm = 0;
                    dev.connection.ConnectTryMax = 0;
                    break;

                case 2:
                    dev.connection = new NetworkConnection(sDevice.conInfo, sDevice.tm);
                    dev.connection.ReOpenTm = 0;
                    dev.connection.ConnectTryMax = 0;
                    break;
            }
            return dev;
        }

        /// <summary>
        /// Codes 1..15 follow ascending speed, and unsupported rates give 0. Byte2Baud must stay
        /// the exact inverse of this table.
        /// </summary>
        public static Byte Baud2Byte(Int32 i)
        {
            switch (i)
            {
                case 300:
                    return 1;
                case 600:
                    return 2;
                case 1200:
                    return 3;
                case 2400:
                    return 4;
                case 4800:
                    return 5;
                case 9600:
                    return 6;
                case 14400:
                    return 7;
                case 19200:
                    return 8;
                case 38400:
                    return 9;
                case 57600:
                    return 10;
                case 115200:
                    return 11;
                case 230400:
                    return 12;
                case 380400:
                    return 13;
                case 460800:
                    return 14;
                case 921600:
                    return 15;
            }
            return 0;
        }

        /// <summary>
        /// Inverse of Baud2Byte; code 0 and codes above 15 return 0.
        /// </summary>
        public static int Byte2Baud(byte b)
        {
            switch (b)
            {
                case 1:
                    return 300;
                case 2:
                    return 600;
                case 3:
                    return 1200;
                case 4:
                    return 2400;
                case 5:
                    return 4800;
                case 6:
                    return 9600;
                case 7:
                    return 14400;
                case 8:
                    return 19200;
                case 9:
                    return 38400;
                case 10:
                    return 57600;
                case 11:
                    return 115200;
                case 12:
                    return 230400;
                case 13:
                    return 380400;
                case 14:
                    return 460800;
                case 15:
                    return 921600;
            }
            return 0;
        }

        /// <summary>
        /// Codes 1 to 7 map to meter names; any other code gives "unknown".
        /// </summary>
        public static string Byte2MeterType(byte value)
        {
            switch (value)
            {
                case 1:
                    return "A1140";
                case 2:
                    return "EPQS";
                case 3:
                    return "ZMD";
                case 4:
                    return "LZQJ-X";
                case 5:
                    return "SL7000";
                case 6:
                    return "LZQM";
                case 7:
                    return "ISKRA";
            }

            return "unknown";
        }

        /// <summary>
        /// Only 0 and 1 are named; other values give an empty string.
        /// </summary>
        public static String Byte2PortName(byte port)
        {
            if (port == 0)
                return "RS232";
            if (port == 1)
                return "RS485";
            return String.Empty;
        }

        public static string DateTime2ModemString(DateTime dateTime)
        {
            // Invariant culture keeps the slashes and colons fixed whatever the user's locale is.
            // The result has a two-digit year, then the date, a comma and the time.
            return dateTime.ToString("yy/MM/dd,HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static double ByteArray2Double(byte[] buf, int i)
        {
            // The eight bytes are read big-endian and their bits reinterpreted as an IEEE 754
            // double, not converted numerically.
            Int64 v = ByteArray2Long(buf, i);
            return BitConverter.Int64BitsToDouble(v);
        }

        /// <summary>
        /// Codes "1" to "4" map to direction labels; any other text is returned unchanged rather
        /// than emptied.
        /// </summary>
        public static string Direct2String(string val)
        {
            switch (val)
            {
                case "1":
                    return "A+";
                case "2":
                    return "A-";
                case "3":
                    return "R+";
                case "4":
                    return "R-";
            }
            return val;
        } 
    }
}
