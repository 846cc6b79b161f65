/*
 * Runs the main form against a TC65Device.Device on a loopback TCP port and checks the program's
 * log as well as the files and settings the device ends up with. Each test gets a new device with
 * its own folder and a new App connected to it. It also gets a local midlet folder holding
 * Meter.jar and Meter.jad, and Config.Instance.initDir points at that folder. Dispose closes the
 * app before stopping the device. ConnectionErrorTests instead serves a hand-written TCP
 * conversation, or names a COM port, to check how errors are reported.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TC65Device;
using Xunit;

namespace TC65Conf.Tests
{
    /// <summary>
    /// The program against the device stand-in, over TCP/IP on a loopback port the test picks.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        const string Imei = "351234567890123";
        readonly Device device;
        readonly App app;
        readonly string midlet = App.TempDir();

        public DeviceTests()
        {
            // Port 0 lets the device take a free port, which is read back through device.Port. The
            // IMEI is what AT+GSN answers, and "111111" is the password typed into the menu later.
            device = new Device(0, App.TempDir(), Imei, "111111") { Output = null };
            device.Start();
            app = new App(App.Tcp("module", device.Port));
            File.WriteAllText(Path.Combine(midlet, "Meter.jar"), "jar body");
            File.WriteAllText(Path.Combine(midlet, "Meter.jad"), "MIDlet-Name: Meter\r\n");
            // Firmware uploads take the jar from initDir, so it has to point at the folder just
            // filled; the firmware test changes the jar there and finds the change on the device.
            Config.Instance.initDir = midlet;
            app.ShowModuleTab();
        }

        public void Dispose()
        {
            app.Dispose();
            device.Stop();
        }

        string OnDevice(string name)
        {
            return Path.Combine(device.Folder, name);
        }

        /// <summary>Waits for text that the terminal thread hands to the log box.</summary>
        void WaitForLog(string text)
        {
            // Polls every 100 ms, up to 50 times (about five seconds), because the text arrives
            // from another thread. The final Assert shows the log if the text never came.
            for (int i = 0; i < 50 && !app.Log.Contains(text); i++)
                Thread.Sleep(100);
            Assert.Contains(text, app.Log);
        }

        static byte[] Task(byte id, byte type)
        {
            // Builds one 23-byte task record, the same size the save test finds. Byte 0 is the id,
            // byte 1 the type, and byte 2 is 1, as in rows NewTask makes. Bytes 6, 10 and 14 get
            // fixed values that the tests don't check.
            var b = new byte[23];
            b[0] = id; b[1] = type; b[2] = 1;
            b[6] = 60; b[10] = 120; b[14] = 200;
            return b;
        }

        [Fact]
        public void ConfigurationIsReadFromTheDevice()
        {
            // Two tasks with ids 1 and 2, one all-zero 41-byte parameter record, and one all-zero
            // 22-byte meter record, which yields one meter row.
            File.WriteAllBytes(OnDevice("t_task"), Task(1, 1).Concat(Task(2, 3)).ToArray());
            File.WriteAllBytes(OnDevice("t_taskParam"), new byte[41]);
            File.WriteAllBytes(OnDevice("t_meters"), new byte[22]);
            // The read adds the general row with id 0 ahead of the two tasks from the file.
            app.Click("btGetConf");
            app.Click("btGetConf");
            Assert.Contains("Конфигурация прочитана успешно", app.Log);
            Assert.Equal(new[] { "0", "1", "2" }, app.Data.Tables["t_task"].Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            // A second read shows the same rows, with a current one for Edit and Delete.
            var grid = app.Field<DataGridView>("grTasks");
            // Joins the grid's ids and then the current row's index, so "0 1 2 0" means three rows
            // with row 0 current.
            Assert.Equal("0 1 2 0", Ui.Run(() => string.Join(" ", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value)) + " " + grid.CurrentRow.Index));
            Assert.Equal(1, app.Data.Tables["t_meters"].Rows.Count);
        }

        [Fact]
        public void ConfigurationIsWrittenToTheDevice()
        {
            // In a fresh app with no general row, type index 1 gives type 2, which is byte 1 of
            // the first record written. Serial 258 is 0x0102, so the meter record starts 0,0,1,2:
            // four serial bytes, high byte first.
            ConfigTablesTests.NewTask(app, 1);
            ConfigTablesTests.NewMeter(app, "258", 2, 0);
            app.Click("btSetConf");
            Assert.Contains("Конфигурация записана успешно", app.Log);
            Assert.Equal(2, File.ReadAllBytes(OnDevice("t_task"))[1]);
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, File.ReadAllBytes(OnDevice("t_meters")).Take(4).ToArray());
        }

        [Fact]
        public void MeterDataIsShown()
        {
            ConfigTablesTests.NewMeter(app, "42", 1, 0);
            // Data files are named after the serial. Two 38-byte records in d_au_42 and three
            // 16-byte records in d_gr_42 must come out as 2 and 3 grid rows.
            File.WriteAllBytes(OnDevice("d_au_42"), new byte[38 * 2]);
            File.WriteAllBytes(OnDevice("d_gr_42"), new byte[16 * 3]);
            app.Click("btShowData");
            Assert.Contains("Данные прочитаны", app.Log);
            var view = Ui.Run(() => Application.OpenForms.OfType<TC65Conf.DataView>().Single());
            Assert.Equal(3, Ui.Run(() => Ui.Field<DataGridView>(view, "grGr").Rows.Count));
            Assert.Equal(2, Ui.Run(() => Ui.Field<DataGridView>(view, "grAu").Rows.Count));
            // Closes the view so it doesn't remain in Application.OpenForms, where another
            // Single() lookup would find it.
            Ui.Run(() => view.Close());
        }

        [Fact]
        public void MidletIsStartedIntoTheTerminalAndStopped()
        {
            // The jar is placed in the device folder, and the flag is cleared so that start has to
            // set it.
            File.WriteAllText(OnDevice("meter.jar"), "jar");
            device.MidletRunning = false;
            app.Click("btStart");
            Assert.Contains("Мидлет запущен", app.Log);
            Assert.True(device.MidletRunning);
            app.Click("btStopTerm");
            app.Click("btStop");
            Assert.Contains("Мидлета закрыт", app.Log);
            Assert.False(device.MidletRunning);
        }

        [Fact]
        public void MidletNotInTheStoreIsNotStarted()
        {
            // This device's folder is fresh and has no meter.jar, so start is expected to log an
            // error.
            app.Click("btStart");
            Assert.Contains("Ошибка запуска", app.Log);
        }

        void Type(string text)
        {
            // Sends each character separately to the form's private KeyPress handler with a null
            // sender, inside Ui.Run, as if it were typed into the log box.
            foreach (char c in text)
                Ui.Run(() => typeof(MainF).GetMethod("log_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(app.Main, new object[] { null, new KeyPressEventArgs(c) }));
        }

        [Fact]
        public void TerminalSendsKeysAndPastedTextAndShowsTheAnswers()
        {
            app.Click("btStartTerm");
            // AT+GSN is answered with the IMEI given to the device in the constructor.
            Type("AT+GSN\r");
            WaitForLog(Imei);
            var paste = new KeyEventArgs(Keys.Control | Keys.V);
            // Fills the clipboard and calls the private KeyDown handler with Ctrl+V inside one
            // Ui.Run. The pasted AT+CCLK? then gets a "+CCLK: " answer.
            Ui.Run(() =>
            {
                Clipboard.SetText("AT+CCLK?");
                typeof(MainF).GetMethod("log_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(app.Main, new object[] { null, paste });
            });
            WaitForLog("+CCLK: ");
            Assert.True(paste.SuppressKeyPress); // no ^V typed after the pasted text
            app.Click("btStopTerm");
            Assert.Contains("Закрытие терминала", app.Log);

            app.Click("btnEnterMenu");
            // This is the menu password given to the device in the constructor; the menu answers
            // with a prompt made of Device.Version followed by ">>".
            Type("111111\r");
            WaitForLog(Device.Version + ">>");
            app.Click("btStopTerm");
            app.Click("btCleanLog");
            Assert.Equal("", app.Log);
        }

        [Fact]
        public void ModuleCommandsChangeTheModule()
        {
            // Autostart on sets both the flag and the app name A:/Meter.jar on the module; after
            // autostart off, only the flag is checked.
            app.Click("btAutostartOn");
            Assert.Equal("1", device.GetSetting("Userware/Autostart"));
            Assert.Equal("A:/Meter.jar", device.GetSetting("Userware/Autostart/AppName"));
            app.Click("btAutostartOff");
            Assert.Equal("0", device.GetSetting("Userware/Autostart"));

            app.Click("btInfo");
            Assert.Contains("^SCFG: \"Userware/Autostart/AppName\",\"A:/Meter.jar\"", app.Log);

            app.Click("btSync");
            Assert.Contains("Время синхронизировано", app.Log);
            // Sync sets the device clock from the PC clock, and five seconds either way leaves
            // room for the round trip.
            Assert.InRange((device.Clock - DateTime.Now).TotalSeconds, -5, 5);

            device.MidletRunning = false;
            app.Click("btnRestart");
            Assert.Contains("Модем успешно перезагружен", app.Log);
        }

        [Fact]
        public void DeviceLogFilesAreListedReadAndDeleted()
        {
            Directory.CreateDirectory(OnDevice("log"));
            // Two files go in the device's log folder, and the list shows them by name as a.log,
            // b.log.
            File.WriteAllText(OnDevice("log/a.log"), "first line\r\nsecond line\r\n");
            File.WriteAllText(OnDevice("log/b.log"), "other");
            app.Click("btLogList");
            var logs = app.Field<ListBox>("lbLogs");
            Assert.Equal(new[] { "a.log", "b.log" }, Ui.Run(() => logs.Items.Cast<object>().Select(o => o.ToString()).ToArray()));

            Ui.Run(() => logs.SelectedIndex = 0);
            app.Click("btReadlog");
            Assert.Contains("first line\r\nsecond line\r\n", app.Log);

            // Confirms the delete. Afterwards nothing is selected, so the delete button is off and
            // only b.log is listed.
            Ui.AnswerMessageBox(DialogResult.OK);
            app.Click("btLogDelete");
            Assert.False(File.Exists(OnDevice("log/a.log")));
            Assert.False(app.Field<Button>("btLogDelete").Enabled); // nothing is selected now
            Assert.Equal(new[] { "b.log" }, Ui.Run(() => logs.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
        }

        /// <summary>A licence file as the program itself reads it, made with its own key text.</summary>
        string LicenceFile(string text)
        {
            // Builds the licence with the program's private routines through reflection.
            // forEnCrypt gives the key text, setPwd sets it, and decrypt turns the text's bytes
            // into the coded form, written as two lowercase hex digits per byte. Each char is cast
            // to a single byte, which suits the ASCII text passed here.
            return Ui.Run(() =>
            {
                var flags = BindingFlags.NonPublic | BindingFlags.Instance;
                var key = (string)typeof(MainF).GetMethod("forEnCrypt", flags).Invoke(app.Main, null);
                typeof(MainF).GetMethod("setPwd", flags).Invoke(app.Main, new object[] { key });
                byte[] coded = app.Main.decrypt(text.Select(c => (byte)c).ToArray());
                return string.Concat(coded.Select(b => b.ToString("x2")));
            });
        }

        [Fact]
        public void LicenceIsShownDeletedAndCreated()
        {
            Directory.CreateDirectory(OnDevice("db"));
            // The first field is the device's IMEI so the shown licence names it; the other fields
            // are checked only through the shown text.
            File.WriteAllText(OnDevice("db/tc65.crt"), LicenceFile(Imei + ":5:1735689600:16:7:255"));
            app.Click("btShowLic");
            string shown = app.Field<TextBox>("txtLic").Text;
            Assert.Contains("Код IMEI - " + Imei, shown);
            Assert.Contains("Дата окончания - 01.01.2025", shown);
            Assert.Contains("Опрос счетчиков - разрешено", shown);

            // Queues two confirmations for the replace; afterwards the db folder on the device is
            // empty.
            Ui.AnswerMessageBox(DialogResult.OK);
            Ui.AnswerMessageBox(DialogResult.OK);
            app.Click("btLicReplace");
            Assert.Empty(Directory.GetFiles(OnDevice("db")));

            string userCode = null;
            // The licence dialog shows a user code of 64 lowercase hex digits. An empty licence is
            // refused with a message and the dialog stays open. The second entry has spaces and a
            // line break around it, and only the trimmed hex is written to db/TC65.crt.
            Ui.Answer<InputLic>(f =>
            {
                userCode = Ui.Field<TextBox>(f, "edKey").Text;
                Ui.AnswerMessageBox(DialogResult.OK);
                Ui.Click(f, "btPost");
                Assert.True(f.Visible);
                Ui.Field<TextBox>(f, "edLic").Text = "  0a1b2c \r\n";
                Ui.Click(f, "btPost");
            });
            app.Click("btLicCreate");
            Assert.Matches("^[0-9a-f]{64}$", userCode);
            Assert.Equal("0a1b2c", File.ReadAllText(OnDevice("db/TC65.crt")));
        }

        [Fact]
        public void FirmwareIsReplacedWithAutostart()
        {
            // Posting the feature dialog unchanged selects all four features, and they appear in
            // the Features line of the jad copied to the device.
            Ui.Answer<FuturesSelect>(f => Ui.Click(f, "btPost"));
            app.Call("btFirmware_Click");
            Assert.Contains("Файлы скопированы", app.Log);
            Assert.Equal("jar body", File.ReadAllText(OnDevice("Meter.jar")));
            Assert.Contains("Features: Meter,Maket,IEC104,Direct", File.ReadAllText(OnDevice("Meter.jad")));

            // The local jar changes, and the autostart variant uploads it and turns
            // Userware/Autostart on. The local jad keeps no Features line, so the features are
            // added only to the copy.
            File.WriteAllText(Path.Combine(midlet, "Meter.jar"), "new jar body");
            Ui.Answer<FuturesSelect>(f => Ui.Click(f, "btPost"));
            app.Call("btFirmwareAutostart_Click");
            Assert.Equal("new jar body", File.ReadAllText(OnDevice("Meter.jar")));
            Assert.Equal("1", device.GetSetting("Userware/Autostart"));
            Assert.Equal("MIDlet-Name: Meter\r\n", File.ReadAllText(Path.Combine(midlet, "Meter.jad")));

            // A cancelled upload keeps its window until the upload has stopped.
            File.WriteAllBytes(Path.Combine(midlet, "Meter.jar"), new byte[1000000]);
            // A million-byte jar keeps the upload running long enough to cancel it. The handler
            // records whether the uploader's BackgroundWorker is still busy when the window
            // closes; the flag starts true so the assertion also catches a handler that never ran.
            bool busyAtClose = true;
            Ui.Answer<FuturesSelect>(f => Ui.Click(f, "btPost"));
            Ui.Answer<ObexFileUploader>(f =>
            {
                f.FormClosed += (s, e) => busyAtClose = Ui.Field<System.ComponentModel.BackgroundWorker>(f, "backgroundWorker").IsBusy;
                Ui.Click(f, "btnCancel");
            });
            app.Call("btFirmware_Click");
            Assert.Contains("Ошибка при копировании: Отменено пользователем", app.Log);
            Assert.False(busyAtClose);
        }
    }
}

namespace TC65Conf.Tests
{
    public class ConnectionErrorTests
    {
        /// <summary>
        /// Reads one line byte by byte up to '\r', also stopping on a zero byte or at end of stream
        /// (-1). The '\n' after the '\r' is left in the stream.
        /// </summary>
        static string Line(NetworkStream s)
        {
            var line = new System.Text.StringBuilder();
            for (int b = s.ReadByte(); b > 0 && b != '\r'; b = s.ReadByte())
                line.Append((char)b);
            return line.ToString();
        }

        [Fact]
        public void TableReplyCutShortIsAReadError()
        {
            // A midlet that logs in, then sends a t_task of 46 bytes cut off after 10.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free loopback port, read back from LocalEndpoint when
            // the app connects.
            listener.Start();
            var midlet = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var s = client.GetStream();
                    // The conversation: take the 4 bytes the program sends to enter the menu, ask
                    // for the password and read it, give the "1.0>>" prompt and read the table
                    // command. Then send a length of 46 (low byte first, two 23-byte task records)
                    // followed by only 10 bytes, and close the connection.
                    var menu = new byte[4];
                    s.Read(menu, 0, 4);
                    s.Write(System.Text.Encoding.ASCII.GetBytes("password:\r\n"), 0, 11);
                    Line(s);
                    s.Write(System.Text.Encoding.ASCII.GetBytes("1.0>>\r\n"), 0, 7);
                    Line(s);
                    s.Write(new byte[] { 46, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, 0, 14);
                }
            });
            midlet.Start();
            using (var app = new App(App.Tcp("cut", ((IPEndPoint)listener.LocalEndpoint).Port)))
            {
                app.Click("btGetConf");
                // The short table is logged as an error, and t_task stays empty, without even the
                // general row a successful read adds.
                Assert.Contains("Ошибка чтения таблицы t_task", app.Log);
                Assert.Equal(0, app.Data.Tables["t_task"].Rows.Count);
            }
            // Waits for the server thread, which ends once it has sent the cut reply and closed
            // its side.
            midlet.Join();
            listener.Stop();
        }

        [Fact]
        public void ComPortThatCannotOpenIsReported()
        {
            // COM7 is expected not to open; sync is the command that needs the connection here,
            // and its open error goes to the log.
            using (var app = new App(new sDevice { devName = "com", conType = 0, comName = "COM7", tm = 1000 }))
            {
                app.ShowModuleTab();
                app.Click("btSync");
                Assert.Contains("Ошибка открытия соединения", app.Log);
            }
        }
    }
}
