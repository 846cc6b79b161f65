/*
 * Main window that edits a device's task, task-parameter and meter tables in one DataSet and moves
 * them to and from the device or a folder, and that also drives the device's midlet, clock,
 * license and log files. Table transfers go through ReadTable and WriteTable, which exchange a
 * '#GETTAB#' or '#SETTAB#' line, a 4-byte length and fixed-size binary records; LoadTable decodes
 * those records and TableToByteArray encodes them. File work switches the modem to OBEX mode with
 * SetOBEXMode, opens a session with CreateObexSession and ends in CloseObexAndPort. The selected
 * device, curDev, is shared by all of these; its connection is opened at the start of each
 * operation and, unless a terminal follows, closed at the end. Terminal mode runs TerminalMode on
 * its own thread, which hands received chars to the UI thread through SendMessage and WndProc,
 * while typed keys go to the connection directly.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using Brecham.Obex;
using Brecham.Obex.Objects;
using Common;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;

namespace TC65Conf
{
	public class MainF : System.Windows.Forms.Form
    {
        /// <summary>
        /// Compared by exact string equality with modem replies, so any other text, including an
        /// error reply, counts as failure.
        /// </summary>
        const string sOK = "OK";
        /// <summary>
        /// Set to this form in InitParams, which runs from the Load handler, so it is null until
        /// the form has loaded.
        /// </summary>
        public static MainF mainF; //ссылка на форму
        /// <summary>
        /// The grid that last got focus, one of grTasks, grParams or grMeters. btNew, btEdit,
        /// btDelete and CheckButtons branch on it, and any value other than the first two is
        /// handled as the meters grid.
        /// </summary>
        object activeGrd;
        /// <summary>
        /// Created at the end of InitParams with this form's handle. Every toLog call dereferences
        /// it, so nothing may log before Load.
        /// </summary>
        public static ARM.ecLogger logger;                            // собственно, лог
        /// <summary>
        /// Window handle captured on the UI thread in InitParams. toTerminal uses it from the
        /// terminal thread, where reading the control's Handle property directly would be a
        /// cross-thread access.
        /// </summary>
        public System.IntPtr MainHandle;        // указатель формы
        /// <summary>
        /// Written on the UI thread and read in the TerminalMode loop on TerminalThread. volatile
        /// makes that loop see the false set by btStopTerm_Click or MainF_FormClosed.
        /// </summary>
        private static volatile bool isTerminal = false;
        /// <summary>
        /// True while all three grids have no rows. grTasks_RowsAdded and grTasks_RowsRemoved keep
        /// it current, and CheckButtons reads it to enable writing to the device and export.
        /// </summary>
        private bool emptyTables = true;
        private Thread TerminalThread;
        /// <summary>
        /// RC4-style permutation of 0..255 built by setPwd. decrypt works on a copy, so one key
        /// state serves every call.
        /// </summary>
        private byte[] initState;
        /// <summary>
        /// The selected device, replaced in cbDevice_SelectedIndexChanged. Every device operation
        /// goes through its connection.
        /// </summary>
        private sDevice curDev = new sDevice();
        /// <summary>
        /// Midlet base name. GetFMName replaces it with the first .jar name found in
        /// Config.Instance.initDir, and the upload, start and autostart commands are built from it.
        /// </summary>
        private string FMName = "TorroZoTC65";
        /// <summary>
        /// Log folder beside the executable; SaveToLogFile creates it when it is missing.
        /// </summary>
        private readonly string LogDir = Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar + "Log";
        /// <summary>
        /// Log file name picked in lbLogs, empty when nothing is selected; btReadlog_Click fetches
        /// the file with this name.
        /// </summary>
        private string logName = "";
        /// <summary>
        /// Set by grTasks_CellDoubleClick so that the MouseDoubleClick from the same gesture does
        /// not also open a new-record dialog; grTasks_MouseDoubleClick resets it.
        /// </summary>
        private bool _clickfromcell = false;
        /// <summary>
        /// Last size and position in the normal window state. They are kept apart from the live
        /// bounds so that a window closed while maximized is saved with the bounds it restores to.
        /// </summary>
        private System.Drawing.Size _lastSize;
        private System.Drawing.Point _lastLocation;

        public MainF()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Config.Reload runs before Load, so InitParams finds Config.Instance filled when it
            // applies the window bounds, midlet path, device and tab.
            Config.Reload();
		}

        // инициализация параметров и настроек
        private void InitParams()
        {
            mainF = this; // сохраняем ссылку в глобальном свойстве

            MainHandle = Handle;//сохраняем хэндл формы

            // Устанавливаем свойства гридов
            grTasks.AutoGenerateColumns = false;
            // AutoGenerateColumns is off, so only the designer columns appear; their
            // DataPropertyName binds each one to a table column.
            grParams.AutoGenerateColumns = false;
            grMeters.AutoGenerateColumns = false;
            // grTasks binds to ds.Tables[0]. The parameter grid uses the relation path
            // t_task.master-detail, so it shows only the parameters of the current task row.
            grTasks.DataMember = "t_task";
            // Mono makes the detail binding from the current task row, so one stands while it is made
            ds.Tables[0].Rows.Add(0, 0, 0, 0, 0, 0, DateTime.Now);
            grParams.DataMember = "t_task.master-detail";
            // The temporary row is cleared right after the detail binding exists, which leaves
            // t_task empty again.
            ds.Tables[0].Clear();
            grMeters.DataMember = "t_meters";
            activeGrd = grTasks;
            // These assignments raise SizeChanged and LocationChanged, which seed _lastSize and
            // _lastLocation with the saved normal bounds.
            this.WindowState = Config.Instance.wState;
            this.Size = Config.Instance.wSize;
            this.Location = Config.Instance.wPoint;
            // A saved midlet folder is shown in the path box and enables the copy button;
            // otherwise both are left as the designer set them.
            if (!string.IsNullOrEmpty( Config.Instance.initDir ))
            {
                edFWPath.Text = Config.Instance.initDir;
                btCopyTo.Enabled = true;
            }
            
            // The combobox is filled from the config before the saved index is applied.
            refreshDevList();
            // A saved index outside the current list throws ArgumentOutOfRangeException. The
            // exception is ignored, leaving no selection.
            try
            {
                cbDevice.SelectedIndex = Config.Instance.devid;
            }
            catch {}
            // Called directly so that curDev matches the selection even when the assignment above
            // failed. With no selection, curDev stays the default new sDevice.
            cbDevice_SelectedIndexChanged( null, null );
            // Setting a different tab raises TC_SelectedIndexChanged, which sizes the log panel.
            TC.SelectedIndex = Config.Instance.tabid;
            // The saved log height is used only when it is positive and below the form height; for
            // example, 600 with a 548-high form is ignored.
            if( Config.Instance.logPanH > 0 && Config.Instance.logPanH < this.Height )
            {
                panLog.Height = Config.Instance.logPanH;
            }

            // The logger is created last, so no toLog call may come before this line.
            logger = new ARM.ecLogger(ARM.MsgType.TRACE, Handle);
        }

        /// <summary>
        /// Проверка актиности кнопок
        /// </summary>
        private void CheckButtons()
        {
            // Mono's grid misses t_task's resets while the detail binding stands and sets no current
            // row for rows added to an empty list; binding it again shows t_task's rows with one current.
            if (grTasks.RowCount != ds.Tables[0].DefaultView.Count || grTasks.CurrentRow == null)
            {
                grTasks.DataMember = "";
                grTasks.DataMember = "t_task";
            }
            // Mono raises no RowsAdded for bound rows, so the flag is brought up to date here.
            grTasks_RowsAdded(null, null);
            // Writing to the device and export both need at least one row in some grid.
            btSetConf.Enabled = !emptyTables;
            btSave.Enabled = !emptyTables;
            // Data viewing starts disabled, and only the meters branch turns it on.
            btShowData.Enabled = false;
            // With the task grid active, a new task is always allowed, while editing and deletion
            // need a row.
            if (activeGrd == grTasks)
            {
                btNew.Enabled = true;
                btEdit.Enabled = grTasks.Rows.Count > 0;
                btDelete.Enabled = btEdit.Enabled;
            }
            else
            if (activeGrd == grParams)
            {
                // A parameter needs a task to belong to, so New depends on the task grid having
                // rows.
                btNew.Enabled = grTasks.Rows.Count > 0;
                btEdit.Enabled = grParams.Rows.Count > 0;
                btDelete.Enabled = btEdit.Enabled;
            }
            else
            {
                btNew.Enabled = true;
                btEdit.Enabled = grMeters.Rows.Count > 0;
                btDelete.Enabled = btEdit.Enabled;
                // Viewing data needs a meter row, because btShowData_Click reads the meter number
                // from the selected row.
                btShowData.Enabled = grMeters.Rows.Count > 0;
            }

        }

        /// <summary>
        /// Добавление строки в лог-файл
        /// </summary>
        /// <param name="msg">Добавляемая строка</param>
        private void SaveToLogFile(string msg)
        {
            string name = Path.Combine(logger.GetLogPath(), logger.GetLogName());
            try
            {
                if (!Directory.Exists(LogDir))
                {
                    Directory.CreateDirectory(LogDir);
                }
                if (!File.Exists(name))
                {
                    FileStream f = File.Create(name);
                    f.Close();
                }
                // Appends in code page 1251 (Windows Cyrillic). msg is written as is, so any line
                // break must come from the caller.
                using (StreamWriter sw = new StreamWriter(name, true, Encoding.GetEncoding(1251)))
                {
                    sw.Write(msg);
                    sw.Close();
                }
            }
            catch
            {
                // Any IO failure ends in this message box instead of an exception.
                MessageBox.Show("Нет доступа к лог-файлу " + name);
            }
        }

        // callback для вывода в лог
        void toLog(string msg)
        {
            // Every handler logs through this method; null is dropped, and all messages use the
            // MSG level.
            if (msg == null)
            {
                return;
            }
            logger.ToLog(msg, ARM.MsgType.MSG);
        }

        // callback для вывода в терминал
        void toTerminal(string msg)
        {
            // The terminal thread cannot touch the log control directly. The text is sent as a
            // BSTR through the synchronous SendMessage with the logger's message WM_ecLOGGER, and
            // WndProc appends it on the UI thread.
            SendMessage(MainHandle, ARM.ecLogger.WM_ecLOGGER, Marshal.StringToBSTR(msg), System.IntPtr.Zero);
        }

        [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            // WM_ecLOGGER is consumed here and never reaches base.WndProc. Any other use of that
            // number would be swallowed too.
            if (m.Msg == ARM.ecLogger.WM_ecLOGGER)
            {
                // WParam carries the BSTR allocated in toTerminal. This side takes ownership and
                // frees it after copying the text; a zero pointer is skipped.
                IntPtr hText = m.WParam;
                if (hText != IntPtr.Zero)
                {
                    string sText = Marshal.PtrToStringBSTR(hText);
                    Marshal.FreeBSTR(hText);
                    // SendMessage delivers to the thread that owns the window, so this append runs
                    // on the UI thread.
                    log.AppendText(sText);
                }
            }
            else
            {
                base.WndProc(ref m);
            }

        }

        /// <summary>
        /// Win32 SendMessage returns only after WndProc has handled the message, so the terminal
        /// thread waits until each character has been appended.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);


       #region таблицы конфигурации

        #region запись
        /// <summary>
        /// Обработчик кнопки записи конфигурации
        /// </summary>
		private void btSetConf_Click(object sender, EventArgs e)
		{
            try
            {
                toLog("Попытка записать конфигурацию. Подключение " + curDev.connection);
                // If the connection fails, the handler returns from inside the try, before the
                // CheckButtons call at the end.
                if (!curDev.ConnectToDevice(new sDevice.ToLog(toLog), false))
                {
                    return;
                }
                // Tables go in the order parameters, tasks, meters. && stops at the first table
                // whose reply is not '#OK#', and a partial write then ends in the exception below.
                if (WriteTable("t_taskParam")
                    && WriteTable("t_task")
                    && WriteTable("t_meters"))
                {
                    // DisconnectFromDevice runs only after all three tables succeed; on any
                    // failure the catch closes the link with CloseConnection instead.
                    curDev.DisconnectFromDevice(new sDevice.ToLog(toLog));
                    toLog("Конфигурация записана успешно");
                }
                else
                {
                    throw (new Exception("Ошибка записи таблиц таблиц"));
                }
            }
            catch (Exception ex)
            {
                toLog("Ошибка при записи конфигурации: " + ex.ToString());
                curDev.CloseConnection(new sDevice.ToLog(toLog));
            }
            CheckButtons();
		}
        #endregion

        #region чтение
        /// <summary>
        /// Обработчик кнопки чтения конфигурации
        /// </summary>
        private void btGetConf_Click(object sender, EventArgs e)
		{
            try
            {
                if (!curDev.ConnectToDevice(new sDevice.ToLog(toLog), false))
                {
                    return;
                }
                // Meters and parameters are cleared before tasks. t_taskParam rows point at t_task
                // through the master-detail foreign key, so the children go first.
                ds.Tables[2].Clear();
                ds.Tables[1].Clear();
                ds.Tables[0].Clear();
                // Tasks are read before parameters, so the foreign key finds each parameter's
                // idTask parent when the row is inserted.
                if (ReadTable("t_task")
                    && ReadTable("t_taskParam")
                    && ReadTable("t_meters"))
                {
                    curDev.DisconnectFromDevice(new sDevice.ToLog(toLog));
                    toLog("Конфигурация прочитана успешно");
                }
                else
                {
                    throw (new Exception("Ошибка чтения таблиц"));
                }
            }
            catch (Exception ex)
            {
                toLog("Ошибка при получении конфигурации: " + ex.ToString());
                curDev.CloseConnection(new sDevice.ToLog(toLog));
            }

            CheckButtons();
        }
        #endregion

        // размер записи таблицы в байтах
		private static int getRecSize(string tname)
		{
            // Fixed record lengths of the binary table format, matching the offsets in LoadTable
            // and TableToByteArray: t_task 1+1+1+4+4+4+8 = 23, t_taskParam 1+10+30 = 41, t_meters
            // 4+4+1+1+1+1+10 = 22.
            switch (tname.ToLower())
            {
                case "t_task":
                    return 23;
                case "t_taskparam":
                    return 41;
                case "t_meters":
                    return 22;
            }
            // Per-meter tables carry the meter number after the prefix, as in d_au_1234, so they
            // match by prefix: d_au is 4+1+4*8+1 = 38 and d_gr is 4+2+1+8+1 = 16.
            if (tname.StartsWith("d_au"))
            {
                return 38;
            }
            if (tname.StartsWith("d_gr"))
            {
                return 16;
            }
                // Any other name throws, and the exception lands in the catch of the calling
                // handler or disk helper.
                throw new Exception("Неизвестная таблица " + tname);
		}

        // проверка конец. суммы
		private static bool CheckCRC(byte[] buf)
		{
			return (buf != null);
		}

        // загрузка таблицы, считанной с уст-ва
        private void LoadTable(string tname, byte[] buf)
        {
            // Per-meter names fold to the shared d_au or d_gr table, so data for any meter lands
            // in one table per kind.
            if (tname.StartsWith("d_au"))
            {
                tname = "d_au";
            }
            if (tname.StartsWith("d_gr"))
            {
                tname = "d_gr";
            }
            int reclen = getRecSize(tname);
            // When no exact match exists, the DataSet looks the table up by name without regard to
            // case, so the 't_taskparam' from btLoad_Click finds t_taskParam.
            DataTable dt = ds.Tables[tname];
            // вставляем пустую запись первую для задач
            if (tname.ToLower() == "t_task")
            {
                // The row added here has idTask 0 and typeTask 0. btEdit_Click refuses id 0,
                // btDelete_Click refuses type 0, and TableToByteArray leaves type-0 rows out, so
                // this row is never written back.
                DataRow dr1 = dt.NewRow();
                dr1[0] = 0; dr1[1] = 0;
                dr1[2] = -1; dr1[3] = 0;
                dr1[4] = 0; dr1[5] = 0;
                dr1[6] = DateTime.Now;
                dt.Rows.Add(dr1);
            }
            // Only whole records are read, since buf.Length / reclen drops a partial tail,
            // including the two extra bytes ReadTable passes along. For example, 48 bytes of
            // t_task give 2 records.
            for (int nr = 0; nr < buf.Length / reclen; nr++)
            {
                // r is the byte offset of record nr, and the field offsets in each branch are
                // relative to it.
                int r = nr * reclen;
                DataRow dr = dt.NewRow();
                if (tname.ToLower() == "t_task")
                {
                    // Task layout: id, type and state take one byte each, three 4-byte ints sit at
                    // 3, 7 and 11, and an 8-byte time at 15 becomes lastExec.
                    dr[0] = (int)buf[r];
                    dr[1] = (int)buf[1 + r];
                    dr[2] = (int)buf[2 + r];
                    dr[3] = Convertor.ByteArray2Int(buf, 3 + r);
                    dr[4] = Convertor.ByteArray2Int(buf, 7 + r);
                    dr[5] = Convertor.ByteArray2Int(buf, 11 + r);
                    dr[6] = Convertor.Long2DateTime(Convertor.ByteArray2ULong(buf, 15 + r));
                }
                else if (tname.ToLower() == "t_meters")
                {
                    // Meter layout: two ints, then type and port bytes, a baud code at 10 that
                    // Byte2Baud maps to a rate, np at 11, and a 10-byte password string at 12.
                    dr[0] = Convertor.ByteArray2Int(buf, r);
                    dr[1] = Convertor.ByteArray2Int(buf, r + 4);
                    dr[2] = buf[r + 8];
                    dr[3] = buf[r + 9];
                    dr[4] = Convertor.Byte2Baud(buf[r + 10]);
                    dr[5] = buf[r + 11];
                    dr[6] = Convertor.ByteArray2Str(buf, r + 12, 10);
                }
                else if (tname.ToLower() == "t_taskparam")
                {
                    // Parameter layout: a task id byte, a 10-byte name and a 30-byte value. These
                    // widths match the MaxLength of the nameParam and valParam columns.
                    dr[0] = buf[r];
                    dr[1] = Convertor.ByteArray2Str(buf, 1 + r, 10);
                    dr[2] = Convertor.ByteArray2Str(buf, 11 + r, 30);
                }
                else if (tname.ToLower() == "d_gr")
                {
                    // d_gr layout: an int date, a short interval number, a direction byte, an
                    // 8-byte double value and a quality byte at 15.
                    dr[0] = Convertor.ByteArray2Int(buf, r);
                    dr[1] = (int)Convertor.ByteArray2Short(buf, 4 + r);
                    dr[2] = (int)buf[6 + r];
                    dr[3] = Convertor.ByteArray2Double(buf, 7 + r);
                    dr[4] = (int)buf[15 + r];
                }
                else if (tname.ToLower() == "d_au")
                {
                    // d_au layout: an int date, a direction byte, four doubles at 5, 13, 21 and
                    // 29, and a final byte at 37.
                    dr[0] = Convertor.ByteArray2Int(buf, r);
                    dr[1] = (int)buf[4 + r];
                    dr[2] = Convertor.ByteArray2Double(buf, 5 + r);
                    dr[3] = Convertor.ByteArray2Double(buf, 13 + r);
                    dr[4] = Convertor.ByteArray2Double(buf, 21 + r);
                    dr[5] = Convertor.ByteArray2Double(buf, 29 + r);
                    dr[6] = (int)buf[37 + r];
                }
                // Rows are added one at a time, so a constraint violation such as a duplicate
                // idTask throws part way through and leaves the earlier rows in place.
                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Чтение таблицы
        /// </summary>
        /// <param name="tabname">Имя читаемой таблицы</param>
		private bool ReadTable(string tabname)
		{
            toLog("Запрос таблицы " + tabname);
			// The request is one line, '#GETTAB#' plus the table name. The device answers with a
			// 4-byte length, then that many bytes of records, then two more bytes.
			curDev.connection.WriteLine("#GETTAB#" + tabname);// посылаем запрос
            byte[] lens = new byte[4];
            curDev.connection.Read(lens, 0, 4);
            // The length is decoded in the machine's byte order, the same order WriteTable uses
            // with BitConverter.GetBytes.
            int len = BitConverter.ToInt32(lens, 0);
            // The upper bound keeps len + 2 from overflowing int; int.MaxValue - 1, for example,
            // would wrap to a negative size.
            if (len < 0 || len > int.MaxValue - 2)
            {
                toLog("Ошибка чтения таблицы " + tabname);
                return false;
            }
            // ReadBlock returns fewer bytes if the connection stops delivering, and the length
            // check below turns that into a failure.
            byte[] buffer = ReadBlock(len + 2);
            if (buffer.Length != len + 2)
            {
                toLog("Ошибка чтения таблицы " + tabname);
                return false;
            }
            if (!CheckCRC(buffer))
            {
                toLog("Ошибка контрольной суммы");
                return false;
            }

            // This count is only logged, and for t_task it excludes the placeholder row; len 230
            // gives 10 records. LoadTable derives its own count from the buffer.
            int nr = len / getRecSize(tabname);
            toLog("Получено " + nr + " записей");
			LoadTable(tabname, buffer);
			return true;
		}

        /// <summary>
        /// Чтение блока данных заданной длины порциями по мере поступления
        /// </summary>
        /// <param name="count">Ожидаемое количество байт</param>
        private byte[] ReadBlock(int count)
        {
            // Chunks of up to 4096 bytes are collected until count is reached or a read returns
            // zero or less. For example, count 9000 reads 4096, 4096, then exactly 808.
            MemoryStream ms = new MemoryStream();
            byte[] chunk = new byte[4096];
            while (ms.Length < count)
            {
                // Each request is capped at what remains, so no byte past count is taken from the
                // connection.
                int n = curDev.connection.Read(chunk, 0, (int)Math.Min(chunk.Length, count - ms.Length));
                if (n <= 0)
                {
                    break;
                }
                ms.Write(chunk, 0, n);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Запись таблицы в устройтво
        /// </summary>
        /// <param name="tabname">Имя записываемой таблицы</param>
        bool WriteTable(string tabname)
        {
            toLog("Запись таблицы " + tabname);
            curDev.connection.WriteLine("#SETTAB#" + tabname);
            // Nothing is read between the command line and the length prefix; this 1500 ms pause
            // is the only separation.
            Thread.Sleep(1500);
            byte[] data = TableToByteArray(tabname);//формируем массив записей
            int len = data.Length;
            // 4-byte length prefix in machine byte order, the form ReadTable expects on the way
            // in. Two tasks, for example, send 46.
            byte[] s = BitConverter.GetBytes(len);
            curDev.connection.Write(s, 0, 4);
            toLog("Запись данных(" + len + ")");
            curDev.connection.Write(data, 0, len);
            // Two zero bytes close the block, the counterpart of the two extra bytes ReadTable
            // takes after a table.
            byte[] buffer = new byte[2];
            curDev.connection.Write(buffer, 0, 2);
            Thread.Sleep(1000);
            toLog("Чтение результата...");
            // Only the exact reply '#OK#' counts as success. Any other line, including an empty
            // one after the 1000 ms wait, makes btSetConf_Click abort.
            string res = curDev.connection.ReadLine_trimRN();
            toLog("Запись таблицы закончена, результат - " + res);
            return res == "#OK#";
        }
        #endregion

        #region управление кнопками
        /// <summary>
        /// Назначение цвета фона панели для активной таблицы
        /// </summary>
        private void gr_Enter(object sender, System.EventArgs e)
		{
			// Enter fires for each of the three grids. The sender becomes activeGrd, which steers
			// the toolbar buttons and the panel colors.
			activeGrd = sender;
            CheckButtons();
            ColorActiveGrid();
		}

        /// <summary>
        /// Изменяет цвет фона активной таблицы
        /// </summary>
        void ColorActiveGrid()
        {
            //панель для той, в которой вызвано событие делаем красной, остальные серыми
            pMeters.BackColor = Color.Silver;
            pTask.BackColor = Color.Silver;
            // Each grid sits directly in its own panel, so the grid's Parent is the panel
            // recolored red. The cast fails if a grid is moved into another kind of container.
            pTaskParams.BackColor = Color.Silver;
            ((activeGrd as Control).Parent as Panel).BackColor = Color.Red;
        }

        /// <summary>
        /// Обработчик кнопки создания новой записи  (задача,параметр задачи или счетчик)
        /// </summary>
		private void btNew_Click(object sender, System.EventArgs e)
		{
            DataTable dt;
            Form f;
            if (activeGrd == grTasks)
            {
                dt = ds.Tables[0];
                // A new task gets FTask mode 0 and a fresh t_task row, and the row is added only
                // if the dialog returns OK.
                f = new FTask(0, 0, dt.NewRow());
            }
            else if (activeGrd == grParams)
            {
                dt = ds.Tables[1];
                // The names of the parameters already shown for the current task are passed on, so
                // the dialog can keep them from being chosen again.
                List<string> prms = new List<string>();
                foreach (DataGridViewRow row in grParams.Rows)
                {
                    prms.Add(row.Cells[1].Value.ToString());
                }
                // MainVar.curTaskId and curTaskType come from grTasks_RowEnter, so the new
                // parameter belongs to the task row last entered.
                f = new FTaskParam(0, dt.NewRow(), MainVar.curTaskId, MainVar.curTaskType, prms.ToArray());
            }
            else
            {
                dt = ds.Tables[2];
                f = new FMeter(0, dt.NewRow());
            }
			System.Windows.Forms.DialogResult dr = f.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                if (activeGrd == grTasks)
                    dt.Rows.Add(((FTask)f).row);
                else if (activeGrd == grParams)
                    dt.Rows.Add(((FTaskParam)f).param);
                else
                    dt.Rows.Add(((FMeter)f).row);
                // AcceptChanges commits every pending change in the table. Rows marked deleted by
                // btDelete_Click are removed from Rows at this point for good.
                dt.AcceptChanges();
                CheckButtons();
            }
		}

        /// <summary>
        /// Обработчик кнопки "изменить запись"
        /// </summary>
        private void btEdit_Click(object sender, System.EventArgs e)
        {
            if (activeGrd == grTasks)
            {
                object key = grTasks.SelectedRows[0].Cells[0].Value;// по первичному ключу idTask
                // Task id 0 is the placeholder row that LoadTable inserts.
                if (key.ToString() == "0")
                {
                    MessageBox.Show("Редактирование данной задачи запрещено", "Ошибка редактирования");
                    return;
                }
                // idTask is a numeric key, so the filter compares numbers, as in 'idTask=5'.
                DataRow[] drs = ds.Tables[0].Select("idTask=" + key);
                DataRow dr;
                if( drs.Length > 0 ) {
                    dr = drs[0];
                }
                else { return; }
                FTask f = new FTask(1, int.Parse(key.ToString()), dr);

                // BeginEdit before the dialog lets FTask change the row in place, and
                // AcceptChanges after OK commits the edit.
                dr.BeginEdit();// начинаем редактирование записи
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dr.AcceptChanges();
                }
            }
            else if (activeGrd == grParams)
            {
                if (grParams.SelectedRows.Count == 0)
                {
                    return;
                }
                object key = grParams.SelectedRows[0].Cells[0].Value;// по первичному ключу idTask
                object key1 = grParams.SelectedRows[0].Cells[1].Value;// и nameParam
                object key2 = grParams.SelectedRows[0].Cells[2].Value;// и valParam
                // A parameter has no single key column, so the row is found by task id, name and
                // value together. Quotes are doubled for the filter syntax, so a'b becomes 'a''b'.
                DataRow dr = ds.Tables[1].Select("idTask=" + key + " and nameParam = '" + Convert.ToString(key1).Replace("'", "''")
                    + "' and valParam = '" + Convert.ToString(key2).Replace("'", "''") + "'")[0];

                // По задаче получаем список доступных парметров и передаем в редактор
                // пользователь не сможет выбрать параметр который уже есть в этой задаче
                List<string> prms = new List<string>();
                // The edited row's own name is left out of the list, so the dialog still accepts
                // the name the parameter already has.
                foreach (DataGridViewRow row in grParams.Rows)
                {
                    if (grParams.SelectedRows[0] != row)
                        prms.Add(row.Cells[1].Value.ToString());
                }
                // запускаем редактор параметров задачи
                FTaskParam f = new FTaskParam(1, dr, int.Parse(key.ToString()), MainVar.curTaskType, prms.ToArray());
                f.ShowDialog();
            }
            else
            {
                object key = grMeters.SelectedRows[0].Cells[0].Value;

                // meterSN is an int column and is matched numerically.
                DataRow[] drs = ds.Tables[2].Select("meterSN=" + key);
                DataRow dr;
                if (drs.Length > 0)
                {
                    dr = drs[0];
                }
                else { return; }

                FMeter f = new FMeter(1, dr);

                dr.BeginEdit();// начинаем редактирование записи
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dr.AcceptChanges();
                }
                CheckButtons();
            }
        }

        /// <summary>
        /// Обработчик кнопки "Удалить запись"
        /// </summary>
        private void btDelete_Click(object sender, System.EventArgs e)
        {
            if (activeGrd == grTasks)
            {
                // Tasks are deleted without confirmation; the other two tables ask first.
                foreach (DataGridViewRow row in grTasks.SelectedRows)
                {
                    // typeTask is stored as sbyte, so the cell value must be unboxed as sbyte.
                    // Type-0 rows, such as LoadTable's placeholder, are refused.
                    if( (sbyte)row.Cells[1].Value == 0 ) {
                        MessageBox.Show("Удаление задачи с типом '"+ Convertor.TaskType2String((sbyte)row.Cells[1].Value) +"' запрещено!");
                        continue;
                    }
                    // удаление записи в DataView
                    DataRow[] drs = ds.Tables[0].Select("idTask=" + row.Cells[0].Value);
                    if (drs.Length > 0)
                    {
                        // Delete only marks the row. The cascade delete rule on master-detail
                        // marks its parameter rows too, and TableToByteArray skips rows in the
                        // Deleted state.
                        drs[0].Delete();
                    }
                }
            }
            else if (activeGrd == grParams)
            {
                if (MessageBox.Show(this, "Вы действительно желаете удалить параметр задачи?", "Удаление параметра", 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    foreach (DataGridViewRow row in grParams.SelectedRows)
                    {
                        // A parameter row without a task id falls back to 0.
                        int key = 0;
                        if (row.Cells[0].Value != null)
                        {
                            key = (sbyte)row.Cells[0].Value;
                        }
                        // удаление записи в DataView
                        DataRow[] drs = ds.Tables[1].Select("idTask=" + key + " and nameParam = '" + Convert.ToString(row.Cells[1].Value).Replace("'", "''") + "'");
                        if (drs.Length > 0)
                        {
                            drs[0].Delete();
                        }
                    }
                }
            }
            else//Удаление записи из таблицы счетчиков
            {
                if (MessageBox.Show(this, "Вы действительно желаете удалить счетчик из списка?", "Удаление счетчика", 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    foreach (DataGridViewRow row in grMeters.SelectedRows)
                    {
                        // удаление записи в DataView
                        DataRow[] drs = ds.Tables[2].Select("meterSN=" + row.Cells[0].Value);
                        if (drs.Length > 0)
                        {
                            drs[0].Delete();
                        }
                    }
                }
            }
            CheckButtons();
		}
        #endregion

        /// <summary>
        /// Формирование значения первичного ключа для новой записи таблицы t_task
        /// </summary>
        public int getNextTaskId()
        {
            // Ids above 0 are collected and their maximum plus one is returned. The appended 0
            // keeps Max from failing when there are no tasks: ids 1, 3, 7 give 8, and only the
            // placeholder gives 1.
            DataRow[] tasks = ds.Tables["t_task"].Select("idTask>0");
            var defId = (from row in tasks select int.Parse(row[0].ToString())).Concat(new int[] { 0 }).Max();
            return defId + 1;
        }

        /// <summary>
        /// Обработчик события при выборе строки в таблице t_task - первичное определение выбранного задания
        /// </summary>
        private void grTasks_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Both values start at -1, so an empty or null cell leaves -1 for FTaskParam and the
            // parameter formatting.
            MainVar.curTaskId = -1;
            MainVar.curTaskType = -1;
            DataGridViewRow row;
            if( grTasks.RowCount > 0 ) {
                // e.RowIndex is the row being entered, which is not yet CurrentRow, so the cells
                // are read from it.
                row = grTasks.Rows[e.RowIndex];
                if( row.Cells[0].Value != System.DBNull.Value && row.Cells[0].Value != null )
                {
                    MainVar.curTaskId = int.Parse(row.Cells[0].Value.ToString());
                }
                if (row.Cells[1].Value != System.DBNull.Value && row.Cells[1].Value != null)
                {
                    MainVar.curTaskType = int.Parse(row.Cells[1].Value.ToString());
                }

            }
            else
            {
                return;
            }
        }

        //Обработчик загрузки окна- устанавливает надпись в хедере программы
        private void MainF_Load(object sender, EventArgs e)
        {
            // InitParams must run first: it sets activeGrd, which CheckButtons and ColorActiveGrid
            // branch on, and it creates the logger that toLog uses.
            InitParams();
            CheckButtons();
            ColorActiveGrid();

            // The title gains the assembly version.
            this.Text = this.Text + " (верс. " + Assembly.GetExecutingAssembly().GetName().Version + ")";
            toLog("Старт программы");
        }

        /// <summary>
        /// Обработчик закрытия окна - записывает настройки в конфиг и сохраняет его
        /// </summary>
        private void MainF_FormClosed(object sender, FormClosedEventArgs e)
        {
            // отключаемся
            isTerminal = false;
            // по закрытии запись в лог
            toLog("Выход из программы");
            // The tracked normal bounds are saved instead of the current Size and Location. A
            // maximized window then reopens with its normal bounds, and WindowState brings back
            // the maximized state.
            Config.Instance.wSize = _lastSize;
            Config.Instance.wPoint = _lastLocation;
            Config.Instance.wState = this.WindowState;
            Config.Instance.devid = cbDevice.SelectedIndex;
            Config.Instance.tabid = TC.SelectedIndex;
            Config.Instance.logPanH = panLog.Height;
            // Save persists every value set above, including the device and tab indexes that
            // InitParams applies on the next start.
            Config.Instance.Save();
        }

        /// <summary>
        /// Кнопка выбора пути к мидлету
        /// </summary>
        private void btGetPath_Click(object sender, System.EventArgs e)
        {
            // The copy button is off while the dialog is open and is turned back on once a jar has
            // been chosen.
            this.btCopyTo.Enabled = false;
            OpenFileDialog dlg = new OpenFileDialog();
            if (Config.Instance.initDir == "")
                Config.Instance.initDir = Path.GetDirectoryName(Application.ExecutablePath);
            dlg.InitialDirectory = Config.Instance.initDir;
            dlg.Multiselect = false;
            dlg.Filter = "Jar-Files|*.jar";
            DialogResult dr = dlg.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                // Only the folder is kept. GetFMName later picks the first .jar in that folder,
                // which need not be the file chosen here.
                Config.Instance.initDir = Path.GetDirectoryName(dlg.FileName);
                this.btCopyTo.Enabled = true;
                if (!this.btCopyTo.Enabled)
                {
                    toLog("Файл прошивки " + FMName + ".jar не найден!");
                    return;
                }
                edFWPath.Text = Config.Instance.initDir;
            }
        }


        /// <summary>
        /// Функция очищает входной буфер последовательного порта, от символов, которые остались там
        /// после предыдущей работы
        /// </summary>
        private void ClearCurInBuffer()
        {
            //Сохраняем таймаут
            int ot = curDev.connection.Rtm;
            try
            {
                byte[] buf = new byte[1024];
                // A 500 ms timeout bounds the read, so stale bytes are dropped without a long
                // wait. At most 1024 bytes are discarded per call, and any failure is ignored.
                curDev.connection.Rtm = 500;
                curDev.connection.ReadAvailable(buf, 0, 1024);
            }
            catch { }

            //Востанавливаем таймаут
            curDev.connection.Rtm = ot;
        }

        /// <summary>
        /// Обработка AT-команд со стороны пользователя
        /// </summary>
        private string SendCommand(string cmd)
        {
            //Отправляем команду
            curDev.connection.WriteLine(cmd);
            //Принимаем без отсечения \r\n конца строки и проверяем
            string ret = curDev.connection.ReadLine_trimRN();
            // With echo on, the first line can be the command itself or a blank line, in which
            // case the reply is the next line. For 'AT+CCLK=...', the echo comes first and 'OK'
            // second.
            if (ret == cmd || string.IsNullOrEmpty(ret.Trim()))
            {
                return curDev.connection.ReadLine_trimRN();
            }

            return ret;
        }

        /// <summary>
        /// Обработчик кнопки замены прошивки
        /// </summary>
        private void btFirmware_Click(object sender, EventArgs e)
        {
            // GetFMName refreshes FMName from the chosen folder; with no jar there, the handler
            // stops after its message.
            if (!GetFMName())
            {
                return;
            }
            string pathMidlet = Config.Instance.initDir + "\\" + FMName + ".jar";
            // FuturesSelect starts from the jar path and reports the files to upload through
            // ResultPath_Jar and ResultPath_Jad.
            FuturesSelect fs = new FuturesSelect(pathMidlet);
            if( fs.ShowDialog() != DialogResult.OK ) {
                return;
            }
            // The form is repainted after the dialog closes and before the blocking transfer
            // starts.
            this.Refresh();
            if( curDev.OpenConnection(new sDevice.ToLog(toLog)) )
            {
                // Upload closes the port and deletes both result files when it ends.
                Upload(fs.ResultPath_Jar, fs.ResultPath_Jad);
            }
        }

        private void Upload(string path_jar, string path_jad)
        {
            try
            {
                // переходим в obex-режим
                if (!SetOBEXMode())
                {
                    toLog("Ошибка перехода в OBEX режим (возможно на модеме работает мидлет, попробуйте его остановить)");
                    return;
                }
                // если перешли в OBEX-режим просим список файлов
                ObexClientSession s = CreateObexSession();
                // For ctSerial2Modem only, old copies of the jar and jad are deleted and the
                // listing is checked again. A file still present throws and is caught below.
                if ((ConnectionType)curDev.type == ConnectionType.ctSerial2Modem)//на модеме delete не проходит
                {
                    IList<ObexFileItem> files = s.GetFolderListing().Files;

                    // если файл jar есть удаляем
                    if (files.FirstOrDefault(x => x.Name == FMName + ".jar") != null)
                        s.Delete(FMName + ".jar");

                    // если файл jad есть удаляем
                    if (files.FirstOrDefault(x => x.Name == FMName + ".jad") != null)
                        s.Delete(FMName + ".jad");

                    // проверяем что файлов нет в наличии
                    files = s.GetFolderListing().Files;
                    if (files.FirstOrDefault(x => x.Name == FMName + ".jar") != null)
                        throw (new Exception("Не могу удалить файл " + FMName + ".jar"));
                    if (files.FirstOrDefault(x => x.Name == FMName + ".jad") != null)
                        throw (new Exception("Не могу удалить файл " + FMName + ".jad"));
                }
                // копируем новые файлы
                ObexFileUploader ofu = new ObexFileUploader(s, new string[] { path_jad, path_jar });
                if (ofu.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    toLog("Файлы скопированы");
                }
                else
                {
                    toLog("Ошибка при копировании: " + ofu.Result.Message);
                }
            }
            catch (Exception e)
            {
                toLog("Ошибка работы OBEX: " + e);
            }
            finally
            {
                // Runs on every exit, including the early return when OBEX mode fails, so the
                // modem is taken out of OBEX mode and the port closed.
                CloseObexAndPort();

                try
                {
                    // The uploaded files are deleted whatever the outcome, and a failed delete is
                    // ignored.
                    File.Delete(path_jad);
                }
                catch { }

                try
                {
                    File.Delete(path_jar);
                }
                catch { }
            }
        }

        private void TerminalMode()
        {
            // Runs on TerminalThread. Each pass blocks in ReadChar, so after isTerminal turns
            // false the loop ends only when that read returns.
            while (isTerminal)
            {
                char c = curDev.connection.ReadChar();
                // A zero char is skipped; anything else goes to the log window through toTerminal.
                if (c != 0)
                {
                    toTerminal(c.ToString());
                }
            }
        }

        /// <summary>
        /// Запуск мидлета
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            // Открываем соединение
            if(!GetFMName())
            {
                return;
            }
            toLog("Запуск мидлета");
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog))) { return; }
            //Считываем ответ и на основании его выводим соответствующую информацию
            if (SendCommand("AT^SJRA=a:/" + FMName + ".jar") == sOK)
            {
                toLog("Мидлет запущен, переход в режим терминала ...");
                this.btStartTerm_Click(sender, e);
            }
            else
            {
                toLog("Ошибка запуска (возможно мидлет уже запущен)");
                curDev.CloseConnection(new sDevice.ToLog(toLog));
            }
        }

        /// <summary>
        /// Обработчик кнопки отключения от терминала
        /// </summary>
        private void btStopTerm_Click(object sender, EventArgs e)
        {
            // Without a connection object there is nothing to close. cbDevice_SelectedIndexChanged
            // also calls this before any device has been used.
            if (curDev.connection == null)
            {
                return;
            }
            if (isTerminal)
            {
                toLog("Закрытие терминала");
            }
            // Clearing the flag stops TerminalMode after its current read. The button states below
            // are the reverse of those set by btStartTerm_Click and btnEnterMenu_Click.
            isTerminal = false;

            this.btStart.Enabled = true;
            this.btStopTerm.Enabled = false;
            this.btStartTerm.Enabled = true;
            this.btnEnterMenu.Enabled = true;
            this.btStop.Enabled = true;
            this.btSync.Enabled = true;
            this.btCopyTo.Enabled = true;
            this.gbApplet.Enabled = true;
            this.gbFS.Enabled = true;
            curDev.connection.Close();
        }

        //Получение списка лог файлов
        private void btLogList_Click(object sender, EventArgs e)
        {
            // The button is disabled and repainted at once because the OBEX exchange blocks the UI
            // thread. The outer finally re-enables it on every path, including the early returns.
            this.btLogList.Enabled = false;
            this.btLogList.Refresh();
            try
            {
                if (!curDev.OpenConnection(new sDevice.ToLog(toLog)))
                {
                    return;
                }
                // переключаемся в OBEX режим
                if (!SetOBEXMode())
                {
                    toLog("Ошибка перехода в OBEX режим");
                    CloseObexAndPort();
                    return;
                }
                toLog("Попытка получить список лог-файлов ...");
                try
                {
                    ObexClientSession session = CreateObexSession();
                    // перейти в каталог log
                    // получить список файлов
                    session.SetPath(BackupFirst.No, "log", IfFolderDoesNotExist.Create);
                    Brecham.Obex.Objects.ObexFolderListing f = session.GetFolderListing();
                    // The list is replaced only after the listing succeeds, so an OBEX error
                    // leaves the old entries in place.
                    lbLogs.Items.Clear();
                    foreach (ObexFileItem i in f.Files)
                    {
                        lbLogs.Items.Add(i.Name);
                    }
                    toLog("Список лог-файлов получен");
                }
                catch (Exception ex)
                {
                    toLog(string.Format("Ошибка работы OBEX: {0}", ex));
                }
                finally
                {
                    CloseObexAndPort();
                }
            }
            finally
            {
                this.btLogList.Enabled = true;
            }
        }

        /// <summary>
        /// Сбрасывает режим OBEX с последующим закрытием порта
        /// </summary>
        void CloseObexAndPort()
        {
            try
            {
                // Any failure in CloseObex or in closing the port is swallowed, so the callers'
                // finally blocks cannot throw from here.
                CloseObex();
                curDev.connection.Close();
            }
            catch { }
        }

        /// <summary>
        /// Отключает режим OBEX на модеме
        /// </summary>
        void CloseObex()
        {
            // Open is called first so that the escape sequence can be written even if the
            // connection is closed at this point.
            curDev.connection.Open();
            toLog("Отключение от режима OBEX...");
            // The silent pauses around '+++' give the escape sequence its guard time; without them
            // the three characters could be taken as data.
            Thread.Sleep(1000);
            curDev.connection.Write("+++");
            Thread.Sleep(500);
            // Only ctSerial2Modem replies are checked. Two lines are read looking for OK, then
            // '+++' is sent once more and two more lines are read; four misses log an error.
            if ((ConnectionType)curDev.type == ConnectionType.ctSerial2Modem)
            {
                string res = curDev.connection.ReadLine_trimRN();
                if (res != sOK)
                {
                    res = curDev.connection.ReadLine_trimRN();
                    if (res != sOK)
                    {
                        Thread.Sleep(300);
                        curDev.connection.Write("+++");
                        Thread.Sleep(300);
                        res = curDev.connection.ReadLine_trimRN();
                        if (res != sOK)
                        {
                            res = curDev.connection.ReadLine_trimRN();
                            if (res != sOK)
                            {
                                toLog("Ошибка отключения!");
                                return;
                            }
                        }
                    }
                }
            }
            // Other connection types reach this line without any reply being read.
            toLog("Отключено!");
        }

        /// <summary>
        /// Обработка события изменения выбранного лог-файла в списке
        /// </summary>
        private void lbLogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            btReadlog.Enabled = lbLogs.SelectedIndex >= 0;
            // удоление
            btLogDelete.Enabled = btReadlog.Enabled;
            logName = "";
            try
            {
                // With nothing selected the index is -1 and this lookup throws. The catch leaves
                // logName empty and keeps the button states set above.
                logName = lbLogs.Items[lbLogs.SelectedIndex].ToString();
                btReadlog.Enabled = logName.Length > 0;
            }
            catch { }
        }

        /// <summary>
        /// Обработчик события нажатия кнопки "Читать лог"
        /// </summary>
        private void btReadlog_Click(object sender, EventArgs e)
        {
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog)))
            {
                return;
            }
            // переключаемся в OBEX режим
            if (!SetOBEXMode())
            {
                toLog("Ошибка перехода в OBEX режим");
                CloseObexAndPort();
                return;
            }
            btReadlog.Enabled = false;
            toLog(string.Format("Получение лог-файла {0}", logName));
            toLog("**********************************");
            try
            {
                ObexClientSession session = CreateObexSession();
                // перейти в каталог log
                session.SetPath(BackupFirst.No, "log", IfFolderDoesNotExist.Create);
                MemoryStream s = new MemoryStream();
                // The named file is fetched from the log folder into memory in one piece, with
                // 'txt' passed as its type.
                session.GetTo(s, logName, "txt");
                string cur = "";
                byte[] buffer = s.ToArray();
                // Bytes are split into lines on CR or LF, and blank lines are dropped:
                // 'a\r\n\r\nb' yields 'a' and 'b', each sent with CRLF. Each byte becomes one
                // char, so multi-byte text is not decoded.
                foreach (byte b in buffer)
                {
                    if (b == '\n' || b == '\r')
                    {
                        if (cur != "")
                        {
                            toTerminal(cur + "\r\n");
                            cur = "";
                        }
                        continue;
                    }
                    cur += (char)b;
                }
                // A last line with no terminator is still sent.
                if (cur != "")
                {
                    toTerminal(cur + "\r\n");
                }
            }
            catch (Exception ex) { toLog("Ошибка работы OBEX: " + ex); }
            finally { CloseObexAndPort(); }
        }

        private void refreshDevList()
        {
            // Items.Clear resets the selection, so the old index is remembered and restored when
            // it is still in range. That assignment raises cbDevice_SelectedIndexChanged, which
            // switches curDev.
            int i = cbDevice.SelectedIndex;
            cbDevice.Items.Clear();
            foreach (sDevice dev in Config.Instance.devList)
            {
                cbDevice.Items.Add(dev);
            }
            if (cbDevice.Items.Count > i)
            {
                cbDevice.SelectedIndex = i;
            }
        }

        private void btDev_Click(object sender, EventArgs e)
        {
            DevForm f = new DevForm();
            f.ShowDialog();
            // The list is rebuilt after the dialog so that added or removed devices show.
            refreshDevList();
        }

        private void grParams_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Column 1 shows the readable name for the current task type. Column 3's bound value
            // is replaced by a description looked up from the same name, and column 4 shows
            // nameParam unchanged.
            switch (e.ColumnIndex)
            {
                case 1:
                    e.Value = Convertor.ParamName2String(MainVar.curTaskType, e.Value.ToString());
                    break;
                case 3:
                    // The lookup reads the cell's stored Value, not its formatted text, so it uses
                    // the raw parameter name.
                    e.Value = Convertor.ParamName2Description(MainVar.curTaskType, (grParams.Rows[e.RowIndex].Cells[1]).Value.ToString());
                    break;
                default:
                    break;
            }
        }

        private void grTasks_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Null cells keep the default formatting.
            if (e.Value == null)
            {
                return;
            }
            string val = e.Value.ToString();
            switch (e.ColumnIndex)
            {
                case 1:
                    // Type, state and period are translated by Convertor, and the state also sets
                    // the cell background.
                    e.Value = Convertor.TaskType2String(int.Parse(val));
                    break;
                case 2:
                    e.Value = Convertor.TaskState2String(val);
                    e.CellStyle.BackColor = Convertor.TaskState2Color(val);
                    break;
                case 3:
                    // Start and stop are stored as ints and shown as HH:mm through Long2DateTime;
                    // column 6, lastExec, keeps the default formatting.
                    e.Value = Convertor.Long2DateTime((ulong)int.Parse(val)).ToString("HH:mm");
                    break;
                case 4:
                    e.Value = Convertor.Long2DateTime((ulong)int.Parse(val)).ToString("HH:mm");
                    break;
                case 5:
                    e.Value = Convertor.MiliSeconds2String(val);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Преобразование строки в массив байтов
        /// </summary>
        /// <param name="a">преобразуемая строка</param>
        /// <returns>массив байтов</returns>
        private byte[] strToByte(string a)
        {
            // Each char keeps only its low 8 bits: 'A' (0x41) stays 0x41, and U+0416 becomes 0x16.
            byte[] b = new byte[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                b[i] = (byte)a[i];
            }
            return b;
        }

        /// <summary>
        /// Функция формирования открытой части ключа шифрования
        /// </summary>
        private string forEnCrypt()
        {
            //Случайно заданная комбинация
            return "LICENSE_KEY_PLACEHOLDER";
        }

        /// <summary>
        /// Функция установки пароля (для шифрования или расшифровывания)
        /// </summary>
        /// <param name="keyStr">Парль(секретная часть пароля + открытая часть)</param>
        private void setPwd(string keyStr)
        {
            // RC4-style key scheduling: initState starts as 0..255, and each position is swapped
            // with j = (j + key byte + S[i]) mod 256 while cycling through the key. An empty key
            // throws on key[0].
            byte[] key = strToByte(keyStr);
            int keyLength = key.Length;
            // The array is allocated once and rebuilt on every call, so a new key fully replaces
            // the old state.
            if (initState == null)
            {
                initState = new byte[256];
            }
            for (int i = 0; i < 256; i++)
            {
                initState[i] = (byte)i;
            }
            int j = 0;
            int i1 = 0;
            for (int i2 = 0; i2 < 256; i2++)
            {
                int a = key[i1];
                int a0 = initState[i2];
                j = (a + a0 + j) & 255;
                byte b0 = initState[i2];
                initState[i2] = initState[j];
                initState[j] = b0;
                i1 = (i1 + 1) % keyLength;
            }
        }

        //Обработка треубемой строки для дешифрования
        public byte[] decrypt(byte[] cipherText)
        {
            // RC4-style output: after the i/j swap, each byte is XORed with S[(S[i] + S[j]) mod
            // 256], so the same step both encrypts and decrypts. The copy makes each call start
            // from the state setPwd left, and setPwd must run first.
            int i1 = 0;
            int j = 0;
            int msgSize = cipherText.Length;
            byte[] initCopy = new byte[256];
            byte[] msg = new byte[msgSize];
            Array.Copy(initState, 0, initCopy, 0, initCopy.Length);
            for (int i = 0; i < msgSize; i++)
            {
                i1 = (i1 + 1) & 255;
                j = (j + initCopy[i1]) & 255;
                byte b = initCopy[i1];
                initCopy[i1] = initCopy[j];
                initCopy[j] = b;
                int rightIndex = (initCopy[i1] + initCopy[j]) & 255;
                msg[i] = (byte)(cipherText[i] ^ initCopy[rightIndex]);
            }
            return msg;
        }

        /// <summary>
        /// Преобразование строки шестнадциричных чисел в массив байт
        /// </summary>
        /// <param name="s">преобразуемая строка</param>
        /// <returns>полученный массив</returns>
        public byte[] hexToBytes(string s)
        {
            // Two hex digits make each byte. An odd last digit is ignored and a non-hex pair
            // throws FormatException; '0A1' gives { 0x0A }.
            int n = s.Length / 2;
            byte[] res = new byte[n];
            for (int i = 0; i < n; i++)
            {
                res[i] = (byte)int.Parse(s.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return res;
        }

        /// <summary>
        /// Преобразование массива байт в строку символов
        /// </summary>
        /// <param name="a">преобразуемый массив</param>
        /// <returns>полученная строка</returns>
        private static string byteToStr(IEnumerable<byte> a)
        {
            // Each byte becomes the char with the same code, 0 to 255, with no decoding.
            StringBuilder sb = new StringBuilder();
            foreach (byte b in a)
            {
                sb.Append((char)b);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Перевод целого числа в дату
        /// </summary>
        /// <param name="sd">входная строка содержащая целое неотрицательное число</param>
        /// <returns>полуаемая дата</returns>
        private static DateTime str2Date(string sd)
        {
            // Seconds counted from the start of 1970, with the kind left unspecified; '86400'
            // gives one day after that point, and a non-number throws.
            return new DateTime(1970, 1, 1).AddSeconds(int.Parse(sd));
        }

        /// <summary>
        /// Перевод количества секунд в точку отсчета даты
        /// </summary>
        /// <param name="srok">количество секунд</param>
        /// <param name="edt">начало отсчета (базовая дата)</param>
        /// <returns>полученная дата</returns>
        private static DateTime str2DateStart(string srok, string edt)
        {
            // The term code is subtracted from the end date to get the start date: code '3' moves
            // back three months and code '0' ten years. Unknown codes return the end date
            // unchanged.
            DateTime d = str2Date(edt);
            switch (srok)
            {
                case "0":
                    d = d.AddYears(-10);
                    break;
                case "1":
                    d = d.AddMonths(-1);
                    break;
                case "2":
                    d = d.AddMonths(-2);
                    break;
                case "3":
                    d = d.AddMonths(-3);
                    break;
                case "4":
                    d = d.AddMonths(-6);
                    break;
                case "5":
                    d = d.AddYears(-1);
                    break;
                case "6":
                    d = d.AddMonths(-1).AddMonths(-6);
                    break;
                case "7":
                    d = d.AddYears(-2);
                    break;
                default:
                    break;
            }
            return d;
        }

        private string str2Srok(string s)
        {
            // Maps the same term codes to labels; an unknown code is shown as given.
            switch (s)
            {
                case "0":
                    return "Безлимитный";
                case "1":
                    return "1 месяц";
                case "2":
                    return "2 месяца";
                case "3":
                    return "3 месяца";
                case "4":
                    return "6 месяцев";
                case "5":
                    return "1 год";
                case "6":
                    return "1,5 года";
                case "7":
                    return "2 года";
                default:
                    return s;
            }
        }

        /// <summary>
        /// Функция преобразвания данных о разрешениях в текст
        /// </summary>
        /// <param name="lic">строка разрешения</param>
        /// <param name="licNum">номер разрешения</param>
        /// <returns>разрешено/запрещено</returns>
        private string licToStr(int lic, byte licNum)
        {
            // Each permission needs two bits, bit n-1 and bit n+3; 17 is 0x11 for permission 1.
            // With lic 0x33, permissions 1 and 2 are allowed and 3 and 4 are not. An unknown
            // number keeps mask 0, which always matches.
            int mask = 0;
            switch (licNum)
            {
                case 1: mask = 17; break;
                case 2: mask = 34; break;
                case 3: mask = 68; break;
                case 4: mask = 136; break;
                default: break;
            }

            if ((lic & mask) == mask)
            {
                return "разрешено";
            }
            else
            {
                return "запрещено";
            }
        }

        /// <summary>
        /// Функция установки режима OBEX модема (из стандартного режима)
        /// </summary>
        /// <returns>OBEX мод установлен/не установлен</returns>
        private bool SetOBEXMode()
        {
            // Leftover bytes are flushed first, so the echo and reply checks in SendCommand see
            // only new lines.
            ClearCurInBuffer();
            //Устанавливаем скорость порта
            Rs232Connection t = curDev.connection as Rs232Connection;
            // Only serial connections send AT+IPR with their own baud rate; other connection types
            // skip it.
            if (t != null)
            {
                SendCommand("AT+IPR=" + t.BaudRate);
            }
            // ATE1V1 turns echo on with text result codes, which SendCommand's echo skipping and
            // the comparisons with 'OK' rely on.
            SendCommand("ATE1V1");
            SendCommand("AT\\Q3");
            Thread.Sleep(500);
            toLog("Подключение к модему в режиме OBEX...");
            // The switch counts as done only on an exact OK; the replies to the earlier commands
            // are not checked.
            string res = SendCommand("AT^SQWE=3");
            if (res == MainF.sOK)
            {
                // This fixed frame is written as it stands right after the switch. After the 100
                // ms pause, ClearCurInBuffer discards whatever the modem returns, before
                // CreateObexSession starts.
                byte[] cmd = {
							0x80,0x00,0x1A,0x10,0x00,0x40,0x06,0x46,0x00,0x13,0x6B,0x01,0xCB,0x31,0x41,0x06,0x11,0xD4,0x9A,0x77
							,0x00,0x50,0xDA,0x3F,0x47,0x1F
						};
                curDev.connection.Write(cmd, 0, cmd.Length);
                Thread.Sleep(100);
                ClearCurInBuffer();
                toLog("Подключено!");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Обработчик нажатия кнопки "Показать лицензию"
        /// </summary>
        private void btShowLic_Click(object sender, EventArgs e)
        {
            // Read-log is disabled together with this button, and the outer finally turns both
            // back on.
            btShowLic.Enabled = false;
            btShowLic.Refresh();
            btReadlog.Enabled = false;
            try
            {
                toLog("**********************************");

                if (!curDev.OpenConnection(new sDevice.ToLog(toLog)))
                {
                    return;
                }
                // переключаемся в OBEX режим
                if (!SetOBEXMode())
                {
                    toLog("Ошибка перехода в OBEX режим");
                    CloseObexAndPort();
                    return;
                }
                toLog("Попытка прочитать файл лицензии");
                try
                {
                    // перейти в каталог db
                    ObexClientSession s = CreateObexSession();
                    s.SetPath(BackupFirst.No, "db", IfFolderDoesNotExist.Create);
                    MemoryStream ms = new MemoryStream();
                    // The license file is fetched from the db folder, created there if missing,
                    // into memory.
                    s.GetTo(ms, "tc65.crt", "");
                    //Получаем строку файла - лицензии
                    byte[] buffer = ms.GetBuffer();
                    if (buffer.Length > 0)
                    {
                        string res = byteToStr(buffer);
                        //Удаляем нулевые символы с концов строки
                        res = res.Trim(new char[] { '\0' });
                        // The text is hex. It is decrypted with the key from forEnCrypt and split
                        // on ':' into the fields listed below.
                        setPwd(forEnCrypt());
                        //обработка полученной строки
                        byte[] d = decrypt(hexToBytes(res));
                        res = byteToStr(d);
                        txtLic.Clear();
                        try
                        {
                            string[] status = res.Split(':');
                            /* формат
                                 * 0 - IMEI
                                 * 1 - Срок действия
                                 * 2 - STARTTIME
                                 * 3 - Количество счетчиков
                                 * 4 - SMS
                                 * 5 - Разрешения
                                 */
                            txtLic.AppendText(string.Format("Код IMEI - {0}\r\n", status[0]));
                            txtLic.AppendText(string.Format("Дата установки - {0}\r\n", str2DateStart(status[1], status[2]).ToString("dd.MM.yyyy")));
                            txtLic.AppendText(string.Format("Срок действия - {0}\r\n", str2Srok(status[1])));
                            // Term '0' has no end date. Otherwise field 2 is printed as the end
                            // date, and str2DateStart also uses it to derive the install date.
                            if (status[1] != "0")
                            {
                                txtLic.AppendText(string.Format("Дата окончания - {0}\r\n", str2Date(status[2]).ToString("dd.MM.yyyy")));
                            }
                            txtLic.AppendText(string.Format("Количество счетчиков - {0}\r\n", status[3]));
                            txtLic.AppendText(string.Format("Код SMS - {0}\r\n", status[4]));
                            // The permissions field is optional. When present, it is parsed as a
                            // decimal int, shown in hex, and split into four flags by licToStr.
                            if (status.Length > 5)
                            {
                                int lic = int.Parse(status[5]);
                                txtLic.AppendText(string.Format("Разрешения = {0:X2} :\r\n", lic));
                                txtLic.AppendText(string.Format("Транзит (прямой порт) - {0}\r\n", licToStr(lic, 1)));
                                txtLic.AppendText(string.Format("Опрос счетчиков - {0}\r\n", licToStr(lic, 2)));
                                txtLic.AppendText(string.Format("Макеты - {0}\r\n", licToStr(lic, 3)));
                                txtLic.AppendText(string.Format("IEC-104 - {0}\r\n", licToStr(lic, 4)));
                            }

                            toLog("Лицензия прочитана");
                        }
                        catch (Exception er)
                        {
                            toLog("Ошибка при чтении лицензии: " + er);
                        }
                    }
                    else
                    {
                        toLog("Не найден файл лицензии!");
                    }
                }
                catch (Exception ex)
                {
                    toLog("Ошибка работы OBEX: " + ex);
                }
                finally
                {
                    CloseObexAndPort();
                }
            }
            finally
            {
                btShowLic.Enabled = true;
                btReadlog.Enabled = true;
            }
        }

        private ObexClientSession CreateObexSession()
        {
            // The session runs over the connection's stream with a buffer size of 65535.
            // SetPathReset moves to the root folder, and a ProtocolViolationException from it is
            // ignored so the session is still returned.
            Stream s = curDev.connection.GetStream();
            ObexClientSession session = new ObexClientSession(s, 65535);
            try
            {
                session.SetPathReset();
            }
            catch (ProtocolViolationException) { }

            return session;
        }

        private void btStop_Click(object sender, EventArgs e)
        {
            toLog("Закрытие мидлета");
            // CloseApplet runs only when ConnectToDevice succeeds, but CloseConnection runs on
            // both paths.
            if (curDev.ConnectToDevice(new sDevice.ToLog(toLog), false))
            {
                curDev.CloseApplet(new sDevice.ToLog(toLog));
            }
            else
            {
                toLog("Ошибка закрытия мидлета(возможно мидлет не запущен)");
            }
            curDev.CloseConnection(new sDevice.ToLog(toLog));
        }

        /// <summary>
        /// Обработчик события изменения выбранного устройства в списке
        /// </summary>
        private void cbDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any terminal on the old device is stopped and its connection closed before curDev
            // changes.
            if (cbDevice.SelectedIndex >= 0)
            {
                btStopTerm_Click(sender, e);
                curDev = (sDevice)cbDevice.Items[cbDevice.SelectedIndex];
            }
        }

        /// <summary>
        /// Обработчик кнопки входа в режим терминала
        /// </summary>
        private void btStartTerm_Click(object sender, EventArgs e)
        {
            // Открываем соединение
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog))) { return; }

            // The flag is set before the thread starts, because TerminalMode exits at once while
            // it is false.
            isTerminal = true;

            this.btStart.Enabled = false;
            this.btStopTerm.Enabled = true;
            this.btStartTerm.Enabled = false;
            this.btStop.Enabled = false;
            this.btSync.Enabled = false;
            this.btCopyTo.Enabled = false;
            this.btnEnterMenu.Enabled = false;
            this.gbApplet.Enabled = false;
            this.gbFS.Enabled = false;
            //фокус ставим только после разрешения ввода, иначе не получится
            log.Focus();
            // log.con gets the same connection that the terminal thread reads.
            log.con = curDev.connection;
            // A new thread is created for each connect; the previous one ends once isTerminal goes
            // false and its read returns.
            TerminalThread = new Thread(TerminalMode);
            TerminalThread.Start();
        }

        private void grMeters_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Type and port bytes are replaced by names from Convertor. The cell's text is parsed,
            // so it must hold a number from 0 to 255.
            switch (e.ColumnIndex)
            {
                case 2:
                    e.Value = Convertor.Byte2MeterType(Byte.Parse(e.Value.ToString()));
                    break;
                case 3:
                    e.Value = Convertor.Byte2PortName(Byte.Parse(e.Value.ToString()));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Обработчик события измения выбранной вкладки TabControl 
        /// </summary>
        private void TC_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Изменяем размер панели логгера
            //Для вкладки работы с устройством(файлами)
            //Устанавливаем высоту бокса = 4 строки текста
            if (TC.SelectedIndex == 0)
            {
                // Only a real tab change, with the TabControl as sender, stops the terminal;
                // MainF_Resize calls this with the form as sender just to resize.
                if (sender is TabControl) btStopTerm_Click(sender, e);
                // The configuration tab keeps the log at four text lines, 48 pixels for a font
                // height of 12. Other tabs give it the right panel's height minus 300, so 248 of
                // 548.
                panLog.Height = 4 * log.Font.Height;
            }
            else
            {
                //Иначе
                panLog.Height = panR.Height - 300;
            }
        }

        /// <summary>
        /// Синхронизация времени
        /// </summary>
        private void btSync_Click(object sender, EventArgs e)
        {
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog))) { return; }

            toLog("Синхронизация времени...");
            // The modem clock is set from the PC's local time in DateTime2ModemString format, and
            // only an exact OK counts as success.
            if (SendCommand("AT+CCLK=\"" + Convertor.DateTime2ModemString(DateTime.Now) + "\"") != MainF.sOK)
            {
                toLog("Ошибка синхронизации!");
            }
            else
            {
                toLog("Время синхронизировано! новое время - " + DateTime.Now);
            }
            curDev.CloseConnection(new sDevice.ToLog(toLog));
        }

        /// <summary>
        /// Обработчик кнопки очистки лицензии
        /// </summary>
        private void btLicReplace_Click(object sender, EventArgs e)
        {
            // Two confirmations are needed before anything touches the device.
            if (MessageBox.Show(this, "Внимание!\r\nУдаление лицензии повлечет за собой необходимость запроса и ввода новой лицензии.\r\n" +
                    "Вы действительно желаете удалить лицензию?", "Удаление лицензии", 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                if (MessageBox.Show(this, "Внимание!\r\nДля получения новой лицензии Вам необходимо будет связаться с разработчиком\r\n" +
                    "Вы все еще желаете удалить лицензию?", "Удаление лицензии", MessageBoxButtons.OKCancel, 
                    MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    toLog("Попытка удаления файла лицензии");
                    toLog("**********************************");

                    if (!curDev.OpenConnection(new sDevice.ToLog(toLog)))
                    {
                        return;
                    }
                    // переключаемся в OBEX режим
                    if (!SetOBEXMode())
                    {
                        toLog("Ошибка перехода в OBEX режим");
                        CloseObexAndPort();
                        return;
                    }
                    try
                    {
                        // перейти в каталог db
                        ObexClientSession s = CreateObexSession();
                        s.SetPath(BackupFirst.No, "db", IfFolderDoesNotExist.Create);
                        // The file is deleted from the db folder; a failed delete lands in the
                        // catch and is only logged.
                        s.Delete("TC65.crt");
                        toLog("Файл лицензии удален");
                    }
                    catch (Exception ex)
                    {
                        toLog("Ошибка работы OBEX: " + ex);
                    }
                    finally
                    {
                        CloseObexAndPort();
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик события на нажатие комбинации клавиш (CTRL + v)
        /// </summary>
        private void log_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V has an effect only in terminal mode.
            if (isTerminal)
            {
                //При нажатии комби - "Paste"
                if (e.Control && e.KeyCode == Keys.V)
                {
                    //Копия окна textBox 
                    TextBox tbox = new TextBox();
                    //Вставка (Via BufferData)
                    tbox.Paste();
                    // The clipboard text is taken through a throwaway TextBox's Paste and sent
                    // with a carriage return appended.
                    try
                    {
                        curDev.connection.WriteLine(tbox.Text + '\r');
                    }
                    catch (Exception ex)
                    {
                        toLog("Ошибка записи! " + ex);
                    }

                    //Отмена действий по умолчанию
                    e.SuppressKeyPress = true;
                }
            }
        }

        /// <summary>
        /// Обработчик кнопки удаления лог-файла
        /// </summary>
        private void btLogDelete_Click(object sender, EventArgs e)
        {
            // The button is enabled only while a log is selected, which keeps SelectedIndex valid
            // here.
            string fn = lbLogs.Items[lbLogs.SelectedIndex].ToString();
            if (MessageBox.Show(this, "Вы желаете удалить лог-файл " + fn + "?", "Удаление лог-файла", 
                MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                toLog("**********************************");
                toLog("Попытка удаления лог-файла " + fn);
                if (!curDev.OpenConnection(new sDevice.ToLog(toLog)))
                {
                    return;
                }
                // переключаемся в OBEX режим
                if (!SetOBEXMode())
                {
                    toLog("Ошибка перехода в OBEX режим");
                    CloseObexAndPort();
                    return;
                }
                try
                {
                    // перейти в каталог log
                    ObexClientSession s = CreateObexSession();
                    s.SetPath(BackupFirst.No, "log", IfFolderDoesNotExist.Create);
                    s.Delete(fn);
                    toLog("Файл " + fn + " удален");
                    // The list entry is removed only after the device delete succeeds; the
                    // selection handler then runs by hand to refresh logName and the buttons.
                    lbLogs.Items.RemoveAt(lbLogs.SelectedIndex);
                    lbLogs_SelectedIndexChanged(null, null);
                    lbLogs.Refresh();
                }
                catch (Exception ex)
                {
                    toLog("Ошибка работы OBEX: " + ex);
                }
                finally
                {
                    CloseObexAndPort();
                }
            }
        }

        /// <summary>
        /// Обработчик события g_textBox.KeyPress, возникает при вводе символа
        /// </summary>
        private void log_KeyPress(object sender, KeyPressEventArgs e)
        {
            // In terminal mode each typed char goes straight to the connection, one at a time. The
            // read-only log shows only what the device sends back.
            if (isTerminal)
            {
                try
                {
                    curDev.connection.Write(new char[] { e.KeyChar }, 0, 1);
                }
                catch (Exception ex)
                {
                    toLog("Ошибка записи! " + ex);
                }
            }
        }

        /// <summary>
        /// Обработчик кнопки "Замена c автозагрузкой"
        /// </summary>
        private void btFirmwareAutostart_Click(object sender, EventArgs e)
        {
            if (!GetFMName())
            {
                return;
            }
            string pathMidlet = Config.Instance.initDir + "\\" + FMName + ".jar";
            FuturesSelect fs = new FuturesSelect(pathMidlet);
            if( fs.ShowDialog() != DialogResult.OK ) {
                return;
            }
            if (curDev.OpenConnection(new sDevice.ToLog(toLog)))
            {
                // Autostart is set over the AT connection before Upload switches to OBEX mode,
                // with a 500 ms pause between the two.
                SetAutostart(true, FMName);
                Thread.Sleep(500);
                Upload(fs.ResultPath_Jar, fs.ResultPath_Jad);
            }
        }

        /// <summary>
        /// Установка настройки автозагрузки
        /// </summary>
        /// <param name="onoff">Включить/отключить</param>
        /// <param name="fmName">Имя запускаемого приложения</param>
        void SetAutostart(bool onoff, string fmName)
        {
            toLog("Установка значения автозагрузки - " + (onoff ? "включена" : "отключена"));
            // Three AT^SCFG settings are sent: the jar path on A:/, a delay value of 202, and the
            // switch 1 or 0. SendCommand results are discarded, so the final message is logged in
            // either case.
            SendCommand(string.Format("at^scfg=\"Userware/Autostart/AppName\",\"\",\"A:/{0}.jar\"", fmName));
            Thread.Sleep(100);
            SendCommand("at^scfg=\"Userware/Autostart/Delay\",\"\", \"202\"");
            Thread.Sleep(100);
            SendCommand("at^scfg=\"Userware/Autostart\",\"\", \"" + (onoff ? 1 : 0) + "\"");
            toLog("Установка автозагрузки успешно завершена");
        }

        /// <summary>
        /// Проверка корректности пути к мидлету
        /// </summary>
        private bool GetFMName()
        {
            try
            {
                // The first .jar, in the order Directory.GetFiles returns, supplies the name. No
                // jar throws IndexOutOfRangeException, and a null or bad path throws as well; all
                // of these end in the same message.
                string fName = Directory.GetFiles(Config.Instance.initDir, "*.jar")[0];
                FMName = Path.GetFileNameWithoutExtension(fName);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Не указан, или указан не верный путь к мидлету \r\n" +
                    "Пожалуйста, введите корректный путь!", "Ошибка в пути к мидлету");
            }
            return false;
        }

        /// <summary>
        /// Обработчик кнопки "Показать данные"
        /// </summary>
        private void btShowData_Click(object sender, EventArgs e)
        {
            try
            {
                if (!curDev.ConnectToDevice(new sDevice.ToLog(toLog), false))
                {
                    return;
                }
                // Both per-meter tables are emptied and then filled with this meter's records; the
                // serial from the selected row names them, as in d_au_1234.
                ds.Tables[3].Clear();
                ds.Tables[4].Clear();
                string t = grMeters.SelectedRows[0].Cells[0].Value.ToString();
                if (ReadTable("d_au_" + t)
                    && ReadTable("d_gr_" + t))
                {
                    curDev.DisconnectFromDevice(new sDevice.ToLog(toLog));
                    toLog("Данные прочитаны");
                    DataView dv = new DataView(ds, t);
                    dv.Show();
                }
                else
                {
                    throw (new Exception("Ошибка чтения таблиц"));
                }
            }
            catch (Exception ex)
            {
                toLog("Ошибка при получении данных: " + ex.ToString());
                curDev.CloseConnection(new sDevice.ToLog(toLog));
            }
        }

        private void grTasks_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Shared by the RowsAdded and RowsRemoved events of all three grids and called by
            // CheckButtons. The flag is recomputed from row counts, never from the event
            // arguments, so null arguments do no harm.
            emptyTables = grMeters.RowCount == 0 && grTasks.RowCount == 0 && grParams.RowCount == 0;
        }

        private void grTasks_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            emptyTables = grMeters.RowCount == 0 && grTasks.RowCount == 0 && grParams.RowCount == 0;
        }

        // запись таблицы в массив
        private byte[] TableToByteArray(string tabname)
		{
			// Any name other than the two below falls back to t_task.
			DataTable t = ds.Tables[0];
			if (tabname == "t_taskParam") t = ds.Tables[1]; //читаем данные из двух таблиц
            if (tabname == "t_meters") t = ds.Tables[2];
			
            // учитываем только записи без удаленных
			int rc = t.Rows.Count;
			// The first pass counts the rows to write, leaving out deleted rows and t_task rows of
			// type 0. The placeholder plus three tasks, one of them deleted, gives rc = 2 and 46
			// bytes.
			foreach (DataRow row in t.Rows)
			{
				// The Deleted test must come first: reading a deleted row's current values throws,
				// and || keeps row[1] from being read for it.
				if (row.RowState == DataRowState.Deleted ||
                    (tabname.ToLower() == "t_task" && row[1].ToString() == "0"))
				{
					rc--;
				}
			}
			int buflen = rc*getRecSize(tabname);
			byte[] s = new byte[buflen];
			// j is the write offset. A deleted row subtracts one record size and the shared j +=
			// below adds it back, so j stays put; a type-0 task continues before that line, so it
			// does not move j either.
			for (int i = 0, j = 0; i < t.Rows.Count; i++)
			{
				DataRow row = t.Rows[i];
				if (row.RowState == DataRowState.Deleted)
				{
					j -= getRecSize(tabname);// не учитываем удаленную запись
				}
                else if (tabname.ToLower() == "t_task" )
                {
                    if (row[1].ToString() == "0") {// пропускаем нулевые задачи
                        continue;
                    }
					// Id, type and state are sbyte columns stored as their byte bit pattern, so -1
					// becomes 0xFF.
					s[j] = (byte)((sbyte)row[0]); s[j + 1] = (byte)((sbyte)row[1]); s[j + 2] = (byte)((sbyte)row[2]);
					Convertor.Int2ByteArray(s, j + 3, (int)row[3]);
					Convertor.Int2ByteArray(s, j + 7, (int)row[4]);
					Convertor.Int2ByteArray(s, j + 11, (int)row[5]);
					Convertor.Long2ByteArray(s, j + 15, Convertor.DateTime2Long((DateTime)row[6]));
				}
                else if (tabname.ToLower() == "t_meters")
                {
                    Convertor.Int2ByteArray(s, j, (int)row[0]);
                    Convertor.Int2ByteArray(s, j + 4, (int)row[1]);
                    s[j + 8] = (byte)(row[2]);
                    s[j + 9] = (byte)(row[3]);
                    // Baud2Byte turns the rate back into the one-byte code that Byte2Baud reads in
                    // LoadTable.
                    s[j + 10] = Convertor.Baud2Byte((int)row[4]);
                    s[j + 11] = (byte)(row[5]);
                    Convertor.Str2ByteArray(s, j + 12, 10, (string)row[6]);
                }
                else
				{
					// The remaining case is task parameters: the id byte, then name and value
					// written into 10-byte and 30-byte fields.
					s[j] = (byte)((sbyte)row[0]);
					Convertor.Str2ByteArray(s, j + 1, 10, (string)row[1]);
					Convertor.Str2ByteArray(s, j + 11, 30, (string)row[2]);
				}
				j += getRecSize(tabname);// следующая запись
			}
			return s;
		}

        /// <summary>
        /// Обработчик кнопки "Сохранить конфигурацию"
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowserDialog.SelectedPath;
                // Each table goes to a file named after it in the chosen folder. && stops at the
                // first failure, whose error has already been logged.
                if ( WriteTableToDisk("t_task", path)
                    && WriteTableToDisk("t_taskParam", path)
                    && WriteTableToDisk("t_meters", path))
                {
                    toLog("Конфигурация успешно сохранена в директорию '"+ path +"'");
                }
            }
        }

        /// <summary>
        /// Обработчик кнопки "Загрузить конфигурацию"
        /// </summary>
        private void btLoad_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowserDialog.SelectedPath;
                // Cleared child-first as in btGetConf_Click, and tasks load before parameters so
                // the foreign key finds their parents.
                ds.Tables[2].Clear();
                ds.Tables[1].Clear();
                ds.Tables[0].Clear();

                if (ReadTableFromDisk("t_task", path)
                    && ReadTableFromDisk("t_taskparam", path)
                    && ReadTableFromDisk("t_meters", path))
                {
                    toLog("Конфигурация успешно прочитана из директории '" + path + "'");
                }
            }
            // The buttons are rechecked even when the dialog is cancelled.
            CheckButtons();
        }

        /// <summary>
        /// Сохранение таблицы в файл
        /// </summary>
        /// <param name="tabname">Название таблицы</param>
        /// <param name="path">Путь к файлу</param>
        private bool WriteTableToDisk(string tabname, string path)
        {
            try
            {
                toLog("Сохранение таблицы " + tabname + " ...");
                byte[] data = TableToByteArray(tabname);
                string fn = System.IO.Path.Combine(path, tabname);
                // An existing file is deleted and recreated, so the saved bytes are exactly the
                // current table.
                if (File.Exists(fn))
                {
                    File.Delete(fn);
                }
                using (FileStream fs = File.Create(fn))
                {
                    fs.Write(data, 0, data.Length);
                    fs.Close();
                }
            }
            catch(Exception ex)
            {
                toLog("Ошибка сохранения таблицы " + tabname + "\r\n " + ex);
                return false;
            }
            toLog("Таблица " + tabname + " успешно сохранена");
            return true;
        }

        /// <summary>
        /// Чтение таблицы нз файла
        /// </summary>
        /// <param name="tabname">Название таблицы</param>
        /// <param name="path">Путь к файлу</param>
        private bool ReadTableFromDisk(string tabname, string path)
        {
            try
            {
                toLog("Чтение таблицы " + tabname + " ...");
                string fn = System.IO.Path.Combine(path, tabname);
                using (FileStream fs = File.OpenRead(fn))
                {
                    // The file is read whole and parsed like a device reply. Trailing bytes short
                    // of a record are ignored by LoadTable, and for t_task the placeholder row is
                    // added first.
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    fs.Close();
                    LoadTable(tabname, buffer);
                }
            }
            catch (Exception ex)
            {
                toLog("Ошибка чтения таблицы " + tabname + "\r\n " + ex);
                return false;
            }
            toLog("Таблица " + tabname + " успешно прочитана");
            return true;
        }

        private void grTasks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Shared by all three grids. A double click on a cell raises CellDoubleClick first,
            // which edits and sets the flag, so this handler opens a new record only for clicks
            // outside cells.
            if (!_clickfromcell)
            {
                if (btNew.Enabled) btNew_Click(sender, e);
            }
            _clickfromcell = false;
        }

        private void grTasks_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Edit runs only if its button is enabled, so the rules from CheckButtons apply here
            // too.
            if (btEdit.Enabled) btEdit_Click(sender, e);
            _clickfromcell = true;
        }

        private void btLicCreate_Click(object sender, EventArgs e)
        {
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog)))
            {
                return;
            }
            // Crypt.GetKey reads a user code over the open AT connection before OBEX mode starts.
            // An empty code aborts the handler and closes the port.
            string key = Crypt.GetKey(curDev.connection);
            if (string.IsNullOrEmpty( key ))
            {
                MessageBox.Show("Ошибка при получении пользовательского кода!","Ошибка");
                curDev.CloseConnection(new sDevice.ToLog(toLog));
                return;
            }
            // InputLic shows the code and hands back the license text in Lic.
            InputLic lic = new InputLic(key);
            if( lic.ShowDialog() != DialogResult.OK ) {
                curDev.CloseConnection(new sDevice.ToLog(toLog));
                return;
            }
            this.Refresh();
            // переключаемся в OBEX режим
            if (!SetOBEXMode())
            {
                toLog("Ошибка перехода в OBEX режим");
                CloseObexAndPort();
                return;
            }
            try
            {
                ObexClientSession s = CreateObexSession();
                s.SetPath(BackupFirst.No, "db", IfFolderDoesNotExist.Create);
                toLog("Создание нового файла лицензии...");
                // The old file is deleted before the new one is written as ASCII into the db
                // folder. An exception at either step skips the rest and is logged.
                s.Delete("TC65.crt");
                MemoryStream ms = new MemoryStream(Encoding.ASCII.GetBytes(lic.Lic));
                s.PutFrom(ms, "TC65.crt", null);
                toLog("Файл лицензии создан");
            }
            catch (Exception ex)
            {
                toLog("Ошибка работы OBEX: " + ex);
            }
            finally
            {
                CloseObexAndPort();
            }
        }

        private void btnEnterMenu_Click(object sender, EventArgs e)
        {
            // Behaves like btStartTerm_Click, except that the link is made with
            // ConnectToDevice(..., true) instead of OpenConnection.
            if (!curDev.ConnectToDevice(new sDevice.ToLog(toLog), true))
            {
                return;
            }

            isTerminal = true;

            btStart.Enabled = false;
            btnEnterMenu.Enabled = false;
            this.btStopTerm.Enabled = true;
            this.btStartTerm.Enabled = false;
            this.btStop.Enabled = false;
            this.btSync.Enabled = false;
            this.btCopyTo.Enabled = false;
            this.gbApplet.Enabled = false;
            this.gbFS.Enabled = false;
            //фокус ставим только после разрешения ввода, иначе не получится
            log.Focus();
            log.con = curDev.connection;
            TerminalThread = new Thread(TerminalMode);
            TerminalThread.Start();
        }

        private void btCleanLog_Click(object sender, EventArgs e)
        {
            log.Clear();
        }

        private void MainF_Resize(object sender, EventArgs e)
        {
            // Reuses the tab handler to recompute the log panel height; with the form as sender it
            // does not stop the terminal.
            TC_SelectedIndexChanged(sender, e);
        }

        private void MainF_LocationChanged(object sender, EventArgs e)
        {
            // Position and size are tracked only outside the maximized state, so they hold the
            // normal bounds that MainF_FormClosed saves.
            if (WindowState != FormWindowState.Maximized)
            {
                _lastLocation = this.Location;
            }
        }

        private void MainF_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Maximized)
            {
                _lastSize = this.Size;
            }
        }

        // перезагрузка модема
        private void btnRestart_Click(object sender, EventArgs e)
        {
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog)))
            {
                return;
            }
            toLog("Попытка перезагрузки...");
            // AT+CFUN=0,1 is sent and an exact OK counts as success; the connection is closed
            // either way.
            if (SendCommand("AT+CFUN=0,1") != MainF.sOK)
            {
                toLog("Ошибка перезагрузки!");
            }
            else
            {
                toLog("Модем успешно перезагружен");
            }
            curDev.CloseConnection(new sDevice.ToLog(toLog));
        }

        // установка автозагрузки
        private void btAutostartOn_Click(object sender, EventArgs e)
        {
            if (!GetFMName())
            {
                return;
            }
            // GetFMName runs first because SetAutostart builds the jar path from FMName.
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog))) { return; }

            SetAutostart(true, FMName);
            curDev.CloseConnection(new sDevice.ToLog(toLog));
        }

        // отключение автозагрузки
        private void btAutostartOff_Click(object sender, EventArgs e)
        {
            if (!GetFMName())
            {
                return;
            }
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog))) { return; }

            // Switching off still writes the app name and the delay; only the final switch value
            // differs.
            SetAutostart(false, FMName);

            curDev.CloseConnection(new sDevice.ToLog(toLog));
        }

        private void btInfo_Click(object sender, EventArgs e)
        {
            if (!curDev.OpenConnection(new sDevice.ToLog(toLog))) { return; }
            toLog("Попытка чтения конфигурации...");
            curDev.connection.WriteLine("AT^SCFG?");
            // The first line, the command's echo, is discarded. Each following line is logged
            // until an empty or null line ends the loop, and that last line is passed to toLog
            // too.
            curDev.connection.ReadLine_trimRN();

            string s;
            do
            {
                s = curDev.connection.ReadLine_trimRN();
                toLog(s);
            } while (!string.IsNullOrEmpty(s));
            
            curDev.CloseConnection(new sDevice.ToLog(toLog));
        }

        private void tsmiCopyToDisk_Click(object sender, EventArgs e)
        {
            if (!GetFMName())
            {
                return;
            }
            string path;
            if (this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                path = this.folderBrowserDialog.SelectedPath;
            }
            else
            {
                return;
            }
            string pathMidlet = Config.Instance.initDir + "\\" + FMName + ".jar";
            FuturesSelect fs = new FuturesSelect(pathMidlet);
            if (fs.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                toLog("Начало копирования");
                // When only some features are chosen, the files go into a subfolder named by
                // SelectedFeatures, which is created when missing.
                if (!fs.AllFuturesSelected)
                {
                    path = path + "\\" + fs.SelectedFeatures;
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                }
                // Both files get the FMName base name and overwrite any copies already there.
                System.IO.File.Copy(fs.ResultPath_Jar, path + "\\" + FMName + ".jar", true);
                System.IO.File.Copy(fs.ResultPath_Jad, path + "\\" + FMName + ".jad", true);
                toLog("Копирование успешно завершено");
                MessageBox.Show(this,"Копирование успешно завершено","Копирование мидлета");
            }
            catch (Exception e1)
            {
                toLog("Ошибка копирования: " + e1);
            }
        }

        private void btCopyTo_Click(object sender, EventArgs e)
        {
            // Shows the copy menu at the button's top-left corner. Its items run btFirmware_Click,
            // btFirmwareAutostart_Click and tsmiCopyToDisk_Click.
            this.contextMenuStripCopy.Show(this.btCopyTo, 0, 0);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Serves as both the log window and the terminal screen; the terminal handlers set its con
        /// field to the active connection.
        /// </summary>
        private myTextBox log;
        private System.Windows.Forms.Panel panR;
        private System.Windows.Forms.Panel panGr;
        /// <summary>
        /// Other code reaches the tables by position: 0 t_task, 1 t_taskParam, 2 t_meters, 3 d_gr,
        /// 4 d_au, the order InitializeComponent adds them in.
        /// </summary>
        private System.Data.DataSet ds;
        private System.Data.DataTable t_task;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataTable t_taskParam;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Windows.Forms.DataGridView grParams;
        private System.Windows.Forms.DataGridView grTasks;
        private System.Data.DataColumn dataColumn11;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btNew;
        private System.Windows.Forms.ToolStripButton btEdit;
        private System.Windows.Forms.ToolStripButton btDelete;
        private System.Windows.Forms.TabControl TC;
        private System.Windows.Forms.TabPage tsConf;
        private System.Windows.Forms.TabPage tsFiles;
        private System.Windows.Forms.Button btGetPath;
        private System.Windows.Forms.Button btStart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edFWPath;
        private System.Windows.Forms.Panel panLog;
        private System.Windows.Forms.Splitter spl1;
        private System.Windows.Forms.ListBox lbLogs;
        private System.Windows.Forms.Button btLogList;
        private System.Windows.Forms.Button btReadlog;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbDevice;
        private System.Windows.Forms.Button btDev;
        private System.Windows.Forms.PictureBox img;
        private System.Windows.Forms.Button btShowLic;
        private System.Windows.Forms.TextBox txtLic;
        private System.Windows.Forms.Button btStop;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.DataGridView grMeters;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btGetConf;
        private System.Windows.Forms.ToolStripButton btSetConf;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Data.DataTable t_meters;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataColumn dataColumn17;
        private System.Windows.Forms.GroupBox gbApplet;
        private System.Windows.Forms.Button btStartTerm;
        private System.Windows.Forms.Button btStopTerm;
        private System.Windows.Forms.GroupBox gbFS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btSync;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn idTask;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeTask;
        private System.Windows.Forms.DataGridViewTextBoxColumn stateTask;
        private System.Windows.Forms.DataGridViewTextBoxColumn startTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn stopTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn period;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastExec;
        private System.Windows.Forms.DataGridViewTextBoxColumn idTask1;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn valParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn paramDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn PName;
        private System.Windows.Forms.Button btLicReplace;
        private System.Windows.Forms.Button btLogDelete;
        private System.Data.DataColumn dataColumn18;
        private System.Windows.Forms.DataGridViewTextBoxColumn meterSN;
        private System.Windows.Forms.DataGridViewTextBoxColumn callNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn port;
        private System.Windows.Forms.DataGridViewTextBoxColumn baud;
        private System.Windows.Forms.DataGridViewTextBoxColumn np;
        private System.Windows.Forms.DataGridViewTextBoxColumn passwd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btShowData;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Data.DataTable d_gr;
        private System.Data.DataTable d_au;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn20;
        private System.Data.DataColumn dataColumn21;
        private System.Data.DataColumn dataColumn22;
        private System.Data.DataColumn dataColumn23;
        private System.Data.DataColumn dataColumn24;
        private System.Data.DataColumn dataColumn25;
        private System.Data.DataColumn dataColumn26;
        private System.Data.DataColumn dataColumn27;
        private System.Data.DataColumn dataColumn28;
        private System.Data.DataColumn dataColumn29;
        private System.Data.DataColumn dataColumn30;
        private System.Windows.Forms.ToolStripButton btSave;
        private System.Windows.Forms.ToolStripButton btLoad;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Panel pMeters;
        private System.Windows.Forms.Panel pTaskParams;
        private System.Windows.Forms.Panel pTask;
        private System.Windows.Forms.Button btLicCreate;
        private System.Windows.Forms.Button btnEnterMenu;
        private System.Windows.Forms.Button btCleanLog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btAutostartOff;
        private System.Windows.Forms.Button btAutostartOn;
        private System.Windows.Forms.Button btInfo;
        private System.Windows.Forms.Button btCopyTo;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmiReplace;
        private System.Windows.Forms.ToolStripMenuItem tsmiReplaceAndAutostart;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyToDisk;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and the data set. master-detail links t_taskParam.idTask to
        /// t_task.idTask with cascading update, delete and accept, and idTask is t_task's unique
        /// primary key. Handlers such as gr_Enter and the double-click and row-count handlers are
        /// shared across the three grids here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainF));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btCleanLog = new System.Windows.Forms.Button();
            this.img = new System.Windows.Forms.PictureBox();
            this.btDev = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cbDevice = new System.Windows.Forms.ComboBox();
            this.panR = new System.Windows.Forms.Panel();
            this.spl1 = new System.Windows.Forms.Splitter();
            this.TC = new System.Windows.Forms.TabControl();
            this.tsConf = new System.Windows.Forms.TabPage();
            this.panGr = new System.Windows.Forms.Panel();
            this.pMeters = new System.Windows.Forms.Panel();
            this.grMeters = new System.Windows.Forms.DataGridView();
            this.meterSN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.callNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.baud = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.np = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.passwd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ds = new System.Data.DataSet();
            this.t_task = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.t_taskParam = new System.Data.DataTable();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.t_meters = new System.Data.DataTable();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.d_gr = new System.Data.DataTable();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dataColumn22 = new System.Data.DataColumn();
            this.dataColumn23 = new System.Data.DataColumn();
            this.d_au = new System.Data.DataTable();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn26 = new System.Data.DataColumn();
            this.dataColumn27 = new System.Data.DataColumn();
            this.dataColumn28 = new System.Data.DataColumn();
            this.dataColumn29 = new System.Data.DataColumn();
            this.dataColumn30 = new System.Data.DataColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pTaskParams = new System.Windows.Forms.Panel();
            this.grParams = new System.Windows.Forms.DataGridView();
            this.idTask1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paramDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pTask = new System.Windows.Forms.Panel();
            this.grTasks = new System.Windows.Forms.DataGridView();
            this.idTask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeTask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stateTask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.period = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastExec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label5 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btNew = new System.Windows.Forms.ToolStripButton();
            this.btEdit = new System.Windows.Forms.ToolStripButton();
            this.btDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.btGetConf = new System.Windows.Forms.ToolStripButton();
            this.btSetConf = new System.Windows.Forms.ToolStripButton();
            this.btSave = new System.Windows.Forms.ToolStripButton();
            this.btLoad = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.btShowData = new System.Windows.Forms.ToolStripButton();
            this.tsFiles = new System.Windows.Forms.TabPage();
            this.gbFS = new System.Windows.Forms.GroupBox();
            this.btInfo = new System.Windows.Forms.Button();
            this.btAutostartOff = new System.Windows.Forms.Button();
            this.btAutostartOn = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btLicCreate = new System.Windows.Forms.Button();
            this.btLogDelete = new System.Windows.Forms.Button();
            this.btLicReplace = new System.Windows.Forms.Button();
            this.btSync = new System.Windows.Forms.Button();
            this.btShowLic = new System.Windows.Forms.Button();
            this.txtLic = new System.Windows.Forms.TextBox();
            this.lbLogs = new System.Windows.Forms.ListBox();
            this.btReadlog = new System.Windows.Forms.Button();
            this.btLogList = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnEnterMenu = new System.Windows.Forms.Button();
            this.btStartTerm = new System.Windows.Forms.Button();
            this.btStopTerm = new System.Windows.Forms.Button();
            this.gbApplet = new System.Windows.Forms.GroupBox();
            this.btCopyTo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btGetPath = new System.Windows.Forms.Button();
            this.btStart = new System.Windows.Forms.Button();
            this.btStop = new System.Windows.Forms.Button();
            this.edFWPath = new System.Windows.Forms.TextBox();
            this.panLog = new System.Windows.Forms.Panel();
            this.log = new myTextBox();
            this.contextMenuStripCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReplaceAndAutostart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyToDisk = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img)).BeginInit();
            this.panR.SuspendLayout();
            this.TC.SuspendLayout();
            this.tsConf.SuspendLayout();
            this.panGr.SuspendLayout();
            this.pMeters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grMeters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_task)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_taskParam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_meters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.d_gr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.d_au)).BeginInit();
            this.pTaskParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grParams)).BeginInit();
            this.pTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grTasks)).BeginInit();
            this.panel5.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.tsFiles.SuspendLayout();
            this.gbFS.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbApplet.SuspendLayout();
            this.panLog.SuspendLayout();
            this.contextMenuStripCopy.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btCleanLog);
            this.panel1.Controls.Add(this.img);
            this.panel1.Controls.Add(this.btDev);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cbDevice);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(143, 548);
            this.panel1.TabIndex = 0;
            // 
            // btCleanLog
            // 
            this.btCleanLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btCleanLog.Location = new System.Drawing.Point(10, 510);
            this.btCleanLog.Name = "btCleanLog";
            this.btCleanLog.Size = new System.Drawing.Size(123, 28);
            this.btCleanLog.TabIndex = 12;
            this.btCleanLog.Text = "Очистить лог";
            this.btCleanLog.UseVisualStyleBackColor = true;
            this.btCleanLog.Click += new System.EventHandler(this.btCleanLog_Click);
            // 
            // img
            // 
            this.img.ErrorImage = null;
            this.img.Image = ((System.Drawing.Image)(resources.GetObject("img.Image")));
            this.img.Location = new System.Drawing.Point(19, 9);
            this.img.Name = "img";
            this.img.Size = new System.Drawing.Size(85, 71);
            this.img.TabIndex = 11;
            this.img.TabStop = false;
            // 
            // btDev
            // 
            this.btDev.Location = new System.Drawing.Point(12, 127);
            this.btDev.Name = "btDev";
            this.btDev.Size = new System.Drawing.Size(121, 28);
            this.btDev.TabIndex = 1;
            this.btDev.Text = "Устройства";
            this.btDev.UseVisualStyleBackColor = true;
            this.btDev.Click += new System.EventHandler(this.btDev_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 79);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Устройство";
            // 
            // cbDevice
            // 
            this.cbDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDevice.FormattingEnabled = true;
            this.cbDevice.Location = new System.Drawing.Point(12, 100);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.Size = new System.Drawing.Size(121, 21);
            this.cbDevice.TabIndex = 0;
            this.cbDevice.SelectedIndexChanged += new System.EventHandler(this.cbDevice_SelectedIndexChanged);
            // 
            // panR
            // 
            this.panR.Controls.Add(this.spl1);
            this.panR.Controls.Add(this.TC);
            this.panR.Controls.Add(this.panLog);
            this.panR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panR.Location = new System.Drawing.Point(143, 0);
            this.panR.MinimumSize = new System.Drawing.Size(0, 440);
            this.panR.Name = "panR";
            this.panR.Size = new System.Drawing.Size(842, 548);
            this.panR.TabIndex = 0;
            // 
            // spl1
            // 
            this.spl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.spl1.Location = new System.Drawing.Point(0, 498);
            this.spl1.Name = "spl1";
            this.spl1.Size = new System.Drawing.Size(842, 3);
            this.spl1.TabIndex = 2;
            this.spl1.TabStop = false;
            // 
            // TC
            // 
            this.TC.Controls.Add(this.tsConf);
            this.TC.Controls.Add(this.tsFiles);
            this.TC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TC.Location = new System.Drawing.Point(0, 0);
            this.TC.Name = "TC";
            this.TC.SelectedIndex = 0;
            this.TC.Size = new System.Drawing.Size(842, 501);
            this.TC.TabIndex = 0;
            this.TC.SelectedIndexChanged += new System.EventHandler(this.TC_SelectedIndexChanged);
            // 
            // tsConf
            // 
            this.tsConf.Controls.Add(this.panGr);
            this.tsConf.Location = new System.Drawing.Point(4, 22);
            this.tsConf.Name = "tsConf";
            this.tsConf.Padding = new System.Windows.Forms.Padding(3);
            this.tsConf.Size = new System.Drawing.Size(834, 475);
            this.tsConf.TabIndex = 0;
            this.tsConf.Text = "Конфигурация";
            this.tsConf.UseVisualStyleBackColor = true;
            // 
            // panGr
            // 
            this.panGr.Controls.Add(this.pMeters);
            this.panGr.Controls.Add(this.splitter2);
            this.panGr.Controls.Add(this.pTaskParams);
            this.panGr.Controls.Add(this.splitter1);
            this.panGr.Controls.Add(this.pTask);
            this.panGr.Controls.Add(this.panel5);
            this.panGr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panGr.Location = new System.Drawing.Point(3, 3);
            this.panGr.Name = "panGr";
            this.panGr.Size = new System.Drawing.Size(828, 469);
            this.panGr.TabIndex = 2;
            // 
            // pMeters
            // 
            this.pMeters.BackColor = System.Drawing.Color.Silver;
            this.pMeters.Controls.Add(this.grMeters);
            this.pMeters.Controls.Add(this.label2);
            this.pMeters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pMeters.Location = new System.Drawing.Point(0, 391);
            this.pMeters.Name = "pMeters";
            this.pMeters.Padding = new System.Windows.Forms.Padding(1);
            this.pMeters.Size = new System.Drawing.Size(731, 78);
            this.pMeters.TabIndex = 10;
            // 
            // grMeters
            // 
            this.grMeters.AllowUserToAddRows = false;
            this.grMeters.AllowUserToDeleteRows = false;
            this.grMeters.AutoGenerateColumns = false;
            this.grMeters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grMeters.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.grMeters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grMeters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grMeters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.meterSN,
            this.callNum,
            this.type,
            this.port,
            this.baud,
            this.np,
            this.passwd});
            this.grMeters.DataSource = this.ds;
            this.grMeters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grMeters.Location = new System.Drawing.Point(1, 18);
            this.grMeters.Name = "grMeters";
            this.grMeters.ReadOnly = true;
            this.grMeters.RowHeadersWidth = 15;
            this.grMeters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grMeters.Size = new System.Drawing.Size(729, 59);
            this.grMeters.TabIndex = 3;
            this.grMeters.Enter += new System.EventHandler(this.gr_Enter);
            this.grMeters.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grTasks_CellDoubleClick);
            this.grMeters.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grTasks_MouseDoubleClick);
            this.grMeters.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grMeters_CellFormatting);
            this.grMeters.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.grTasks_RowsAdded);
            this.grMeters.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.grTasks_RowsRemoved);
            // 
            // meterSN
            // 
            this.meterSN.DataPropertyName = "meterSN";
            this.meterSN.HeaderText = "Серийный номер";
            this.meterSN.Name = "meterSN";
            this.meterSN.ReadOnly = true;
            // 
            // callNum
            // 
            this.callNum.DataPropertyName = "callNum";
            this.callNum.HeaderText = "Вызывной номер";
            this.callNum.Name = "callNum";
            this.callNum.ReadOnly = true;
            // 
            // type
            // 
            this.type.DataPropertyName = "type";
            this.type.HeaderText = "Тип";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            // 
            // port
            // 
            this.port.DataPropertyName = "port";
            this.port.HeaderText = "Порт";
            this.port.Name = "port";
            this.port.ReadOnly = true;
            // 
            // baud
            // 
            this.baud.DataPropertyName = "bound";
            this.baud.HeaderText = "Скорость соединения";
            this.baud.Name = "baud";
            this.baud.ReadOnly = true;
            // 
            // np
            // 
            this.np.DataPropertyName = "np";
            this.np.HeaderText = "Порядковый номер";
            this.np.Name = "np";
            this.np.ReadOnly = true;
            // 
            // passwd
            // 
            this.passwd.DataPropertyName = "passwd";
            this.passwd.HeaderText = "Пароль";
            this.passwd.Name = "passwd";
            this.passwd.ReadOnly = true;
            // 
            // ds
            // 
            this.ds.DataSetName = "tc65";
            this.ds.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("master-detail", "t_task", "t_taskParam", new string[] {
                        "idTask"}, new string[] {
                        "idTask"}, false)});
            this.ds.Tables.AddRange(new System.Data.DataTable[] {
            this.t_task,
            this.t_taskParam,
            this.t_meters,
            this.d_gr,
            this.d_au});
            // 
            // t_task
            // 
            this.t_task.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7});
            this.t_task.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "idTask"}, true)});
            this.t_task.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumn1};
            this.t_task.TableName = "t_task";
            // 
            // dataColumn1
            // 
            this.dataColumn1.AllowDBNull = false;
            this.dataColumn1.Caption = "Код";
            this.dataColumn1.ColumnName = "idTask";
            this.dataColumn1.DataType = typeof(sbyte);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Тип";
            this.dataColumn2.ColumnName = "typeTask";
            this.dataColumn2.DataType = typeof(sbyte);
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Состояние";
            this.dataColumn3.ColumnName = "stateTask";
            this.dataColumn3.DataType = typeof(sbyte);
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Время старта";
            this.dataColumn4.ColumnName = "startTime";
            this.dataColumn4.DataType = typeof(int);
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Время остановки";
            this.dataColumn5.ColumnName = "stopTime";
            this.dataColumn5.DataType = typeof(int);
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Период опроса";
            this.dataColumn6.ColumnName = "period";
            this.dataColumn6.DataType = typeof(int);
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Дата последнего старта";
            this.dataColumn7.ColumnName = "lastExec";
            this.dataColumn7.DataType = typeof(System.DateTime);
            // 
            // t_taskParam
            // 
            this.t_taskParam.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11});
            this.t_taskParam.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("master-detail", "t_task", new string[] {
                        "idTask"}, new string[] {
                        "idTask"}, System.Data.AcceptRejectRule.Cascade, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.t_taskParam.TableName = "t_taskParam";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Код";
            this.dataColumn8.ColumnName = "idTask";
            this.dataColumn8.DataType = typeof(sbyte);
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Название параметра";
            this.dataColumn9.ColumnName = "nameParam";
            this.dataColumn9.MaxLength = 10;
            // 
            // dataColumn10
            // 
            this.dataColumn10.Caption = "Значение";
            this.dataColumn10.ColumnName = "valParam";
            this.dataColumn10.MaxLength = 30;
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "paramDescr";
            // 
            // t_meters
            // 
            this.t_meters.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18});
            this.t_meters.TableName = "t_meters";
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "meterSN";
            this.dataColumn12.DataType = typeof(int);
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "callNum";
            this.dataColumn13.DataType = typeof(int);
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "type";
            this.dataColumn14.DataType = typeof(byte);
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "port";
            this.dataColumn15.DataType = typeof(byte);
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "bound";
            this.dataColumn16.DataType = typeof(int);
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "np";
            this.dataColumn17.DataType = typeof(byte);
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Пароль";
            this.dataColumn18.ColumnName = "passwd";
            // 
            // d_gr
            // 
            this.d_gr.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn19,
            this.dataColumn20,
            this.dataColumn21,
            this.dataColumn22,
            this.dataColumn23});
            this.d_gr.TableName = "d_gr";
            // 
            // dataColumn19
            // 
            this.dataColumn19.Caption = "Дата";
            this.dataColumn19.ColumnName = "dt";
            this.dataColumn19.DataType = typeof(int);
            // 
            // dataColumn20
            // 
            this.dataColumn20.Caption = "Номер интервала";
            this.dataColumn20.ColumnName = "ind";
            this.dataColumn20.DataType = typeof(int);
            // 
            // dataColumn21
            // 
            this.dataColumn21.Caption = "Направление";
            this.dataColumn21.ColumnName = "dr";
            this.dataColumn21.DataType = typeof(int);
            // 
            // dataColumn22
            // 
            this.dataColumn22.Caption = "Значение";
            this.dataColumn22.ColumnName = "val";
            this.dataColumn22.DataType = typeof(double);
            // 
            // dataColumn23
            // 
            this.dataColumn23.Caption = "Код качества";
            this.dataColumn23.ColumnName = "rcode";
            this.dataColumn23.DataType = typeof(short);
            // 
            // d_au
            // 
            this.d_au.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn24,
            this.dataColumn25,
            this.dataColumn26,
            this.dataColumn27,
            this.dataColumn28,
            this.dataColumn29,
            this.dataColumn30});
            this.d_au.TableName = "d_au";
            // 
            // dataColumn24
            // 
            this.dataColumn24.Caption = "Дата";
            this.dataColumn24.ColumnName = "dt";
            this.dataColumn24.DataType = typeof(int);
            // 
            // dataColumn25
            // 
            this.dataColumn25.Caption = "Направление";
            this.dataColumn25.ColumnName = "dr";
            this.dataColumn25.DataType = typeof(int);
            // 
            // dataColumn26
            // 
            this.dataColumn26.Caption = "Сумма";
            this.dataColumn26.ColumnName = "zn1";
            this.dataColumn26.DataType = typeof(double);
            // 
            // dataColumn27
            // 
            this.dataColumn27.Caption = "Зона 1";
            this.dataColumn27.ColumnName = "zn2";
            this.dataColumn27.DataType = typeof(double);
            // 
            // dataColumn28
            // 
            this.dataColumn28.Caption = "Зона 2";
            this.dataColumn28.ColumnName = "zn3";
            this.dataColumn28.DataType = typeof(double);
            // 
            // dataColumn29
            // 
            this.dataColumn29.Caption = "Зона 3";
            this.dataColumn29.ColumnName = "zn4";
            this.dataColumn29.DataType = typeof(double);
            // 
            // dataColumn30
            // 
            this.dataColumn30.Caption = "Текущие значения";
            this.dataColumn30.ColumnName = "tb";
            this.dataColumn30.DataType = typeof(int);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(1, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(729, 17);
            this.label2.TabIndex = 7;
            this.label2.Text = "Список счетчиков";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 388);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(731, 3);
            this.splitter2.TabIndex = 5;
            this.splitter2.TabStop = false;
            // 
            // pTaskParams
            // 
            this.pTaskParams.BackColor = System.Drawing.Color.Silver;
            this.pTaskParams.Controls.Add(this.grParams);
            this.pTaskParams.Controls.Add(this.label3);
            this.pTaskParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTaskParams.Location = new System.Drawing.Point(0, 187);
            this.pTaskParams.Name = "pTaskParams";
            this.pTaskParams.Padding = new System.Windows.Forms.Padding(1);
            this.pTaskParams.Size = new System.Drawing.Size(731, 201);
            this.pTaskParams.TabIndex = 9;
            // 
            // grParams
            // 
            this.grParams.AllowUserToAddRows = false;
            this.grParams.AllowUserToDeleteRows = false;
            this.grParams.AutoGenerateColumns = false;
            this.grParams.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grParams.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.grParams.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grParams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grParams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idTask1,
            this.nameParam,
            this.valParam,
            this.paramDescr,
            this.PName});
            this.grParams.DataSource = this.ds;
            this.grParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grParams.Location = new System.Drawing.Point(1, 18);
            this.grParams.Name = "grParams";
            this.grParams.ReadOnly = true;
            this.grParams.RowHeadersWidth = 15;
            this.grParams.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grParams.Size = new System.Drawing.Size(729, 182);
            this.grParams.TabIndex = 1;
            this.grParams.Enter += new System.EventHandler(this.gr_Enter);
            this.grParams.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grTasks_CellDoubleClick);
            this.grParams.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grTasks_MouseDoubleClick);
            this.grParams.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grParams_CellFormatting);
            this.grParams.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.grTasks_RowsAdded);
            this.grParams.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.grTasks_RowsRemoved);
            // 
            // idTask1
            // 
            this.idTask1.DataPropertyName = "idTask";
            this.idTask1.HeaderText = "Код";
            this.idTask1.Name = "idTask1";
            this.idTask1.ReadOnly = true;
            // 
            // nameParam
            // 
            this.nameParam.DataPropertyName = "nameParam";
            this.nameParam.HeaderText = "Название параметра";
            this.nameParam.Name = "nameParam";
            this.nameParam.ReadOnly = true;
            // 
            // valParam
            // 
            this.valParam.DataPropertyName = "valParam";
            this.valParam.HeaderText = "Значение";
            this.valParam.Name = "valParam";
            this.valParam.ReadOnly = true;
            // 
            // paramDescr
            // 
            this.paramDescr.DataPropertyName = "paramDescr";
            this.paramDescr.HeaderText = "Описание параметра";
            this.paramDescr.Name = "paramDescr";
            this.paramDescr.ReadOnly = true;
            // 
            // PName
            // 
            this.PName.DataPropertyName = "nameParam";
            this.PName.HeaderText = "Параметр";
            this.PName.Name = "PName";
            this.PName.ReadOnly = true;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(1, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(729, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "Параметры выбранной задачи";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 184);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(731, 3);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // pTask
            // 
            this.pTask.BackColor = System.Drawing.Color.Silver;
            this.pTask.Controls.Add(this.grTasks);
            this.pTask.Controls.Add(this.label5);
            this.pTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTask.Location = new System.Drawing.Point(0, 0);
            this.pTask.Name = "pTask";
            this.pTask.Padding = new System.Windows.Forms.Padding(1);
            this.pTask.Size = new System.Drawing.Size(731, 184);
            this.pTask.TabIndex = 8;
            // 
            // grTasks
            // 
            this.grTasks.AllowUserToAddRows = false;
            this.grTasks.AllowUserToDeleteRows = false;
            this.grTasks.AutoGenerateColumns = false;
            this.grTasks.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grTasks.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.grTasks.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grTasks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grTasks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idTask,
            this.typeTask,
            this.stateTask,
            this.startTime,
            this.stopTime,
            this.period,
            this.lastExec});
            this.grTasks.DataSource = this.ds;
            this.grTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grTasks.GridColor = System.Drawing.SystemColors.Control;
            this.grTasks.Location = new System.Drawing.Point(1, 18);
            this.grTasks.Name = "grTasks";
            this.grTasks.ReadOnly = true;
            this.grTasks.RowHeadersWidth = 15;
            this.grTasks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grTasks.Size = new System.Drawing.Size(729, 165);
            this.grTasks.TabIndex = 0;
            this.grTasks.Enter += new System.EventHandler(this.gr_Enter);
            this.grTasks.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grTasks_RowEnter);
            this.grTasks.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grTasks_CellDoubleClick);
            this.grTasks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grTasks_MouseDoubleClick);
            this.grTasks.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grTasks_CellFormatting);
            this.grTasks.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.grTasks_RowsAdded);
            this.grTasks.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.grTasks_RowsRemoved);
            // 
            // idTask
            // 
            this.idTask.DataPropertyName = "idTask";
            this.idTask.HeaderText = "Код";
            this.idTask.Name = "idTask";
            this.idTask.ReadOnly = true;
            // 
            // typeTask
            // 
            this.typeTask.DataPropertyName = "typeTask";
            this.typeTask.HeaderText = "Тип";
            this.typeTask.Name = "typeTask";
            this.typeTask.ReadOnly = true;
            // 
            // stateTask
            // 
            this.stateTask.DataPropertyName = "stateTask";
            this.stateTask.HeaderText = "Состояние";
            this.stateTask.Name = "stateTask";
            this.stateTask.ReadOnly = true;
            // 
            // startTime
            // 
            this.startTime.DataPropertyName = "startTime";
            this.startTime.HeaderText = "Время старта";
            this.startTime.Name = "startTime";
            this.startTime.ReadOnly = true;
            // 
            // stopTime
            // 
            this.stopTime.DataPropertyName = "stopTime";
            this.stopTime.HeaderText = "Время остановки";
            this.stopTime.Name = "stopTime";
            this.stopTime.ReadOnly = true;
            // 
            // period
            // 
            this.period.DataPropertyName = "period";
            this.period.HeaderText = "Период (чч:мм:сс)";
            this.period.Name = "period";
            this.period.ReadOnly = true;
            // 
            // lastExec
            // 
            this.lastExec.DataPropertyName = "lastExec";
            this.lastExec.HeaderText = "Дата последнего старта";
            this.lastExec.Name = "lastExec";
            this.lastExec.ReadOnly = true;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label5.Dock = System.Windows.Forms.DockStyle.Top;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(1, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(729, 17);
            this.label5.TabIndex = 8;
            this.label5.Text = "Список задач";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.toolStrip);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(731, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(97, 469);
            this.panel5.TabIndex = 2;
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.toolStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btNew,
            this.btEdit,
            this.btDelete,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.btGetConf,
            this.btSetConf,
            this.btSave,
            this.btLoad,
            this.toolStripSeparator2,
            this.toolStripLabel2,
            this.btShowData});
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(97, 467);
            this.toolStrip.TabIndex = 4;
            this.toolStrip.Text = "ToolStrip";
            // 
            // btNew
            // 
            this.btNew.Enabled = false;
            this.btNew.Image = ((System.Drawing.Image)(resources.GetObject("btNew.Image")));
            this.btNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btNew.Name = "btNew";
            this.btNew.Size = new System.Drawing.Size(95, 43);
            this.btNew.Text = "Новая запись";
            this.btNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btNew.Click += new System.EventHandler(this.btNew_Click);
            // 
            // btEdit
            // 
            this.btEdit.Enabled = false;
            this.btEdit.Image = ((System.Drawing.Image)(resources.GetObject("btEdit.Image")));
            this.btEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btEdit.Name = "btEdit";
            this.btEdit.Size = new System.Drawing.Size(95, 43);
            this.btEdit.Text = "Редактировать";
            this.btEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btEdit.Click += new System.EventHandler(this.btEdit_Click);
            // 
            // btDelete
            // 
            this.btDelete.Enabled = false;
            this.btDelete.Image = ((System.Drawing.Image)(resources.GetObject("btDelete.Image")));
            this.btDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btDelete.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(95, 43);
            this.btDelete.Text = "Удалить";
            this.btDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(95, 6);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(95, 15);
            this.toolStripLabel1.Text = "Конфигурация";
            // 
            // btGetConf
            // 
            this.btGetConf.Image = ((System.Drawing.Image)(resources.GetObject("btGetConf.Image")));
            this.btGetConf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btGetConf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btGetConf.Name = "btGetConf";
            this.btGetConf.Size = new System.Drawing.Size(95, 51);
            this.btGetConf.Text = "Прочитать";
            this.btGetConf.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btGetConf.ToolTipText = "Прочитать конфигурацию  на уст-во";
            this.btGetConf.Click += new System.EventHandler(this.btGetConf_Click);
            // 
            // btSetConf
            // 
            this.btSetConf.Enabled = false;
            this.btSetConf.Image = ((System.Drawing.Image)(resources.GetObject("btSetConf.Image")));
            this.btSetConf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btSetConf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btSetConf.Name = "btSetConf";
            this.btSetConf.Size = new System.Drawing.Size(95, 51);
            this.btSetConf.Text = "Записать";
            this.btSetConf.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btSetConf.ToolTipText = "Записать конфигурацию на уст-во";
            this.btSetConf.Click += new System.EventHandler(this.btSetConf_Click);
            // 
            // btSave
            // 
            this.btSave.Image = ((System.Drawing.Image)(resources.GetObject("btSave.Image")));
            this.btSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(95, 51);
            this.btSave.Text = "Экспорт";
            this.btSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btSave.ToolTipText = "Сохранить конфигурацию ТС65 на диск компьютера";
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btLoad
            // 
            this.btLoad.Image = ((System.Drawing.Image)(resources.GetObject("btLoad.Image")));
            this.btLoad.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btLoad.Name = "btLoad";
            this.btLoad.Size = new System.Drawing.Size(95, 51);
            this.btLoad.Text = "Импорт";
            this.btLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btLoad.ToolTipText = "Востановить конфигурацию ТС65 с диска компьютера";
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(95, 6);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(95, 15);
            this.toolStripLabel2.Text = "Данные";
            // 
            // btShowData
            // 
            this.btShowData.Enabled = false;
            this.btShowData.Image = ((System.Drawing.Image)(resources.GetObject("btShowData.Image")));
            this.btShowData.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btShowData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btShowData.Name = "btShowData";
            this.btShowData.Size = new System.Drawing.Size(95, 51);
            this.btShowData.Text = "Просмотр";
            this.btShowData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btShowData.ToolTipText = "Просмотр данных по выбранному счетчику";
            this.btShowData.Click += new System.EventHandler(this.btShowData_Click);
            // 
            // tsFiles
            // 
            this.tsFiles.Controls.Add(this.gbFS);
            this.tsFiles.Controls.Add(this.groupBox2);
            this.tsFiles.Controls.Add(this.gbApplet);
            this.tsFiles.Location = new System.Drawing.Point(4, 22);
            this.tsFiles.Name = "tsFiles";
            this.tsFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tsFiles.Size = new System.Drawing.Size(834, 475);
            this.tsFiles.TabIndex = 1;
            this.tsFiles.Text = "Файловая система";
            this.tsFiles.UseVisualStyleBackColor = true;
            // 
            // gbFS
            // 
            this.gbFS.Controls.Add(this.btInfo);
            this.gbFS.Controls.Add(this.btAutostartOff);
            this.gbFS.Controls.Add(this.btAutostartOn);
            this.gbFS.Controls.Add(this.btnRestart);
            this.gbFS.Controls.Add(this.btLicCreate);
            this.gbFS.Controls.Add(this.btLogDelete);
            this.gbFS.Controls.Add(this.btLicReplace);
            this.gbFS.Controls.Add(this.btSync);
            this.gbFS.Controls.Add(this.btShowLic);
            this.gbFS.Controls.Add(this.txtLic);
            this.gbFS.Controls.Add(this.lbLogs);
            this.gbFS.Controls.Add(this.btReadlog);
            this.gbFS.Controls.Add(this.btLogList);
            this.gbFS.Location = new System.Drawing.Point(6, 109);
            this.gbFS.Name = "gbFS";
            this.gbFS.Size = new System.Drawing.Size(691, 155);
            this.gbFS.TabIndex = 9;
            this.gbFS.TabStop = false;
            this.gbFS.Text = "Работа с файловой системой (мидлет должен быть остановлен)";
            // 
            // btInfo
            // 
            this.btInfo.Image = global::TC65Conf.Properties.Resources.settings_39;
            this.btInfo.Location = new System.Drawing.Point(512, 112);
            this.btInfo.Name = "btInfo";
            this.btInfo.Size = new System.Drawing.Size(114, 37);
            this.btInfo.TabIndex = 12;
            this.btInfo.Text = "Посмотреть конфигурацию";
            this.btInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btInfo.UseVisualStyleBackColor = true;
            this.btInfo.Click += new System.EventHandler(this.btInfo_Click);
            // 
            // btAutostartOff
            // 
            this.btAutostartOff.Image = global::TC65Conf.Properties.Resources._1347540228_stock_form_checkbox1;
            this.btAutostartOff.Location = new System.Drawing.Point(392, 112);
            this.btAutostartOff.Name = "btAutostartOff";
            this.btAutostartOff.Size = new System.Drawing.Size(114, 37);
            this.btAutostartOff.TabIndex = 11;
            this.btAutostartOff.Text = "Отключить автозагрузку";
            this.btAutostartOff.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btAutostartOff.UseVisualStyleBackColor = true;
            this.btAutostartOff.Click += new System.EventHandler(this.btAutostartOff_Click);
            // 
            // btAutostartOn
            // 
            this.btAutostartOn.Image = global::TC65Conf.Properties.Resources._1347540228_stock_form_checkbox;
            this.btAutostartOn.Location = new System.Drawing.Point(272, 112);
            this.btAutostartOn.Name = "btAutostartOn";
            this.btAutostartOn.Size = new System.Drawing.Size(114, 37);
            this.btAutostartOn.TabIndex = 10;
            this.btAutostartOn.Text = "Включить автозагрузку";
            this.btAutostartOn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btAutostartOn.UseVisualStyleBackColor = true;
            this.btAutostartOn.Click += new System.EventHandler(this.btAutostartOn_Click);
            // 
            // btnRestart
            // 
            this.btnRestart.Image = global::TC65Conf.Properties.Resources.icon_restart24;
            this.btnRestart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRestart.Location = new System.Drawing.Point(148, 112);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(118, 37);
            this.btnRestart.TabIndex = 9;
            this.btnRestart.Text = "Перезагрузить модем";
            this.btnRestart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btLicCreate
            // 
            this.btLicCreate.Image = global::TC65Conf.Properties.Resources.add_key_icon;
            this.btLicCreate.Location = new System.Drawing.Point(547, 48);
            this.btLicCreate.Name = "btLicCreate";
            this.btLicCreate.Size = new System.Drawing.Size(135, 25);
            this.btLicCreate.TabIndex = 8;
            this.btLicCreate.Text = "Создать лицензию";
            this.btLicCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btLicCreate.UseVisualStyleBackColor = true;
            this.btLicCreate.Click += new System.EventHandler(this.btLicCreate_Click);
            // 
            // btLogDelete
            // 
            this.btLogDelete.Enabled = false;
            this.btLogDelete.Image = global::TC65Conf.Properties.Resources.icon_delete;
            this.btLogDelete.Location = new System.Drawing.Point(130, 76);
            this.btLogDelete.Name = "btLogDelete";
            this.btLogDelete.Size = new System.Drawing.Size(130, 25);
            this.btLogDelete.TabIndex = 7;
            this.btLogDelete.Text = "Удалить лог файл";
            this.btLogDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btLogDelete.UseVisualStyleBackColor = true;
            this.btLogDelete.Click += new System.EventHandler(this.btLogDelete_Click);
            // 
            // btLicReplace
            // 
            this.btLicReplace.Image = global::TC65Conf.Properties.Resources.remove_key_icon;
            this.btLicReplace.Location = new System.Drawing.Point(547, 76);
            this.btLicReplace.Name = "btLicReplace";
            this.btLicReplace.Size = new System.Drawing.Size(135, 25);
            this.btLicReplace.TabIndex = 6;
            this.btLicReplace.Text = "Удалить лицензию";
            this.btLicReplace.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btLicReplace.UseVisualStyleBackColor = true;
            this.btLicReplace.Click += new System.EventHandler(this.btLicReplace_Click);
            // 
            // btSync
            // 
            this.btSync.Image = global::TC65Conf.Properties.Resources.clock;
            this.btSync.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSync.Location = new System.Drawing.Point(6, 112);
            this.btSync.Name = "btSync";
            this.btSync.Size = new System.Drawing.Size(136, 37);
            this.btSync.TabIndex = 5;
            this.btSync.Text = "Синхронизировать время";
            this.btSync.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btSync.UseVisualStyleBackColor = true;
            this.btSync.Click += new System.EventHandler(this.btSync_Click);
            // 
            // btShowLic
            // 
            this.btShowLic.Image = global::TC65Conf.Properties.Resources.key_icon;
            this.btShowLic.Location = new System.Drawing.Point(547, 21);
            this.btShowLic.Name = "btShowLic";
            this.btShowLic.Size = new System.Drawing.Size(135, 25);
            this.btShowLic.TabIndex = 3;
            this.btShowLic.Text = "Показать лицензию";
            this.btShowLic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btShowLic.UseVisualStyleBackColor = true;
            this.btShowLic.Click += new System.EventHandler(this.btShowLic_Click);
            // 
            // txtLic
            // 
            this.txtLic.Location = new System.Drawing.Point(266, 19);
            this.txtLic.Multiline = true;
            this.txtLic.Name = "txtLic";
            this.txtLic.ReadOnly = true;
            this.txtLic.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLic.Size = new System.Drawing.Size(275, 80);
            this.txtLic.TabIndex = 4;
            // 
            // lbLogs
            // 
            this.lbLogs.FormattingEnabled = true;
            this.lbLogs.Location = new System.Drawing.Point(6, 21);
            this.lbLogs.Name = "lbLogs";
            this.lbLogs.Size = new System.Drawing.Size(120, 82);
            this.lbLogs.TabIndex = 0;
            this.lbLogs.SelectedIndexChanged += new System.EventHandler(this.lbLogs_SelectedIndexChanged);
            // 
            // btReadlog
            // 
            this.btReadlog.Enabled = false;
            this.btReadlog.Image = global::TC65Conf.Properties.Resources.view_icon;
            this.btReadlog.Location = new System.Drawing.Point(130, 48);
            this.btReadlog.Name = "btReadlog";
            this.btReadlog.Size = new System.Drawing.Size(130, 25);
            this.btReadlog.TabIndex = 2;
            this.btReadlog.Text = "Читать лог файл";
            this.btReadlog.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btReadlog.UseVisualStyleBackColor = true;
            this.btReadlog.Click += new System.EventHandler(this.btReadlog_Click);
            // 
            // btLogList
            // 
            this.btLogList.Image = global::TC65Conf.Properties.Resources.list;
            this.btLogList.Location = new System.Drawing.Point(130, 21);
            this.btLogList.Name = "btLogList";
            this.btLogList.Size = new System.Drawing.Size(130, 25);
            this.btLogList.TabIndex = 1;
            this.btLogList.Text = "Список лог файлов";
            this.btLogList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btLogList.UseVisualStyleBackColor = true;
            this.btLogList.Click += new System.EventHandler(this.btLogList_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnEnterMenu);
            this.groupBox2.Controls.Add(this.btStartTerm);
            this.groupBox2.Controls.Add(this.btStopTerm);
            this.groupBox2.Location = new System.Drawing.Point(438, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(259, 97);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Прямая работа с устройством";
            // 
            // btnEnterMenu
            // 
            this.btnEnterMenu.Image = global::TC65Conf.Properties.Resources.connectM;
            this.btnEnterMenu.Location = new System.Drawing.Point(6, 52);
            this.btnEnterMenu.Name = "btnEnterMenu";
            this.btnEnterMenu.Size = new System.Drawing.Size(247, 25);
            this.btnEnterMenu.TabIndex = 7;
            this.btnEnterMenu.Text = "Подключить и войти в меню";
            this.btnEnterMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnEnterMenu.UseVisualStyleBackColor = true;
            this.btnEnterMenu.Click += new System.EventHandler(this.btnEnterMenu_Click);
            // 
            // btStartTerm
            // 
            this.btStartTerm.Image = global::TC65Conf.Properties.Resources.connect;
            this.btStartTerm.Location = new System.Drawing.Point(6, 19);
            this.btStartTerm.Name = "btStartTerm";
            this.btStartTerm.Size = new System.Drawing.Size(121, 25);
            this.btStartTerm.TabIndex = 6;
            this.btStartTerm.Text = "Подключить";
            this.btStartTerm.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btStartTerm.UseVisualStyleBackColor = true;
            this.btStartTerm.Click += new System.EventHandler(this.btStartTerm_Click);
            // 
            // btStopTerm
            // 
            this.btStopTerm.Enabled = false;
            this.btStopTerm.Image = global::TC65Conf.Properties.Resources.disconnect;
            this.btStopTerm.Location = new System.Drawing.Point(133, 19);
            this.btStopTerm.Name = "btStopTerm";
            this.btStopTerm.Size = new System.Drawing.Size(121, 25);
            this.btStopTerm.TabIndex = 4;
            this.btStopTerm.Text = "Отключить";
            this.btStopTerm.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btStopTerm.UseVisualStyleBackColor = true;
            this.btStopTerm.Click += new System.EventHandler(this.btStopTerm_Click);
            // 
            // gbApplet
            // 
            this.gbApplet.Controls.Add(this.btCopyTo);
            this.gbApplet.Controls.Add(this.label1);
            this.gbApplet.Controls.Add(this.btGetPath);
            this.gbApplet.Controls.Add(this.btStart);
            this.gbApplet.Controls.Add(this.btStop);
            this.gbApplet.Controls.Add(this.edFWPath);
            this.gbApplet.Location = new System.Drawing.Point(6, 6);
            this.gbApplet.Name = "gbApplet";
            this.gbApplet.Size = new System.Drawing.Size(426, 98);
            this.gbApplet.TabIndex = 7;
            this.gbApplet.TabStop = false;
            this.gbApplet.Text = "Работа с мидлетом";
            // 
            // btCopyTo
            // 
            this.btCopyTo.Image = global::TC65Conf.Properties.Resources.copy;
            this.btCopyTo.Location = new System.Drawing.Point(285, 19);
            this.btCopyTo.Name = "btCopyTo";
            this.btCopyTo.Size = new System.Drawing.Size(130, 25);
            this.btCopyTo.TabIndex = 11;
            this.btCopyTo.Text = "Копирование...";
            this.btCopyTo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btCopyTo.UseVisualStyleBackColor = true;
            this.btCopyTo.Click += new System.EventHandler(this.btCopyTo_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Путь к файлам мидлета";
            // 
            // btGetPath
            // 
            this.btGetPath.Location = new System.Drawing.Point(385, 64);
            this.btGetPath.Name = "btGetPath";
            this.btGetPath.Size = new System.Drawing.Size(26, 23);
            this.btGetPath.TabIndex = 1;
            this.btGetPath.Text = "...";
            this.btGetPath.UseVisualStyleBackColor = true;
            this.btGetPath.Click += new System.EventHandler(this.btGetPath_Click);
            // 
            // btStart
            // 
            this.btStart.Image = global::TC65Conf.Properties.Resources.icon_Execute;
            this.btStart.Location = new System.Drawing.Point(6, 19);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(130, 25);
            this.btStart.TabIndex = 3;
            this.btStart.Text = "Запуск мидлета";
            this.btStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // btStop
            // 
            this.btStop.Image = global::TC65Conf.Properties.Resources.stop_icon;
            this.btStop.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btStop.Location = new System.Drawing.Point(146, 19);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(133, 25);
            this.btStop.TabIndex = 5;
            this.btStop.Text = "Остановка мидлета";
            this.btStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // edFWPath
            // 
            this.edFWPath.Location = new System.Drawing.Point(6, 66);
            this.edFWPath.Name = "edFWPath";
            this.edFWPath.ReadOnly = true;
            this.edFWPath.Size = new System.Drawing.Size(373, 20);
            this.edFWPath.TabIndex = 0;
            // 
            // panLog
            // 
            this.panLog.Controls.Add(this.log);
            this.panLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panLog.Location = new System.Drawing.Point(0, 501);
            this.panLog.Name = "panLog";
            this.panLog.Size = new System.Drawing.Size(842, 47);
            this.panLog.TabIndex = 1;
            // 
            // log
            // 
            this.log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.log.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.log.Location = new System.Drawing.Point(0, 0);
            this.log.Multiline = true;
            this.log.Name = "log";
            this.log.ReadOnly = true;
            this.log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.log.Size = new System.Drawing.Size(842, 47);
            this.log.TabIndex = 1;
            this.log.KeyDown += new System.Windows.Forms.KeyEventHandler(this.log_KeyDown);
            this.log.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.log_KeyPress);
            // 
            // contextMenuStripCopy
            // 
            this.contextMenuStripCopy.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuStripCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiReplace,
            this.tsmiReplaceAndAutostart,
            this.tsmiCopyToDisk});
            this.contextMenuStripCopy.Name = "contextMenuStripCopy";
            this.contextMenuStripCopy.Size = new System.Drawing.Size(206, 70);
            // 
            // tsmiReplace
            // 
            this.tsmiReplace.Image = global::TC65Conf.Properties.Resources.arrow_rotate_clockwise;
            this.tsmiReplace.Name = "tsmiReplace";
            this.tsmiReplace.Size = new System.Drawing.Size(205, 22);
            this.tsmiReplace.Text = "Замена мидлета";
            this.tsmiReplace.Click += new System.EventHandler(this.btFirmware_Click);
            // 
            // tsmiReplaceAndAutostart
            // 
            this.tsmiReplaceAndAutostart.Image = global::TC65Conf.Properties.Resources.arrow_rotate_clockwise;
            this.tsmiReplaceAndAutostart.Name = "tsmiReplaceAndAutostart";
            this.tsmiReplaceAndAutostart.Size = new System.Drawing.Size(205, 22);
            this.tsmiReplaceAndAutostart.Text = "Замена с автозагрузкой";
            this.tsmiReplaceAndAutostart.Click += new System.EventHandler(this.btFirmwareAutostart_Click);
            // 
            // tsmiCopyToDisk
            // 
            this.tsmiCopyToDisk.Image = global::TC65Conf.Properties.Resources.hard_disk;
            this.tsmiCopyToDisk.Name = "tsmiCopyToDisk";
            this.tsmiCopyToDisk.Size = new System.Drawing.Size(205, 22);
            this.tsmiCopyToDisk.Text = "Сформировать на диск";
            this.tsmiCopyToDisk.Click += new System.EventHandler(this.tsmiCopyToDisk_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // MainF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(985, 548);
            this.Controls.Add(this.panR);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainF";
            this.Text = "Конфигуратор WelleFen TC65/TU41";
            this.Load += new System.EventHandler(this.MainF_Load);
            this.SizeChanged += new System.EventHandler(this.MainF_SizeChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainF_FormClosed);
            this.Resize += new System.EventHandler(this.MainF_Resize);
            this.LocationChanged += new System.EventHandler(this.MainF_LocationChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img)).EndInit();
            this.panR.ResumeLayout(false);
            this.TC.ResumeLayout(false);
            this.tsConf.ResumeLayout(false);
            this.panGr.ResumeLayout(false);
            this.pMeters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grMeters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_task)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_taskParam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_meters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.d_gr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.d_au)).EndInit();
            this.pTaskParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grParams)).EndInit();
            this.pTask.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grTasks)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tsFiles.ResumeLayout(false);
            this.gbFS.ResumeLayout(false);
            this.gbFS.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.gbApplet.ResumeLayout(false);
            this.gbApplet.PerformLayout();
            this.panLog.ResumeLayout(false);
            this.panLog.PerformLayout();
            this.contextMenuStripCopy.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
