/*
 * Tests the program's dialogs through the main form: the device list editor, the task parameter
 * and meter editors, the midlet folder picker, and copying the midlet to disk with chosen
 * features. Each dialog is answered by a handler queued with Ui.Answer before the click or handler
 * call that opens it. Results are checked in the data tables, grids, Config.Instance, the saved
 * config file or the files written. The tests reuse the ConfigTablesTests helpers and reach
 * private members by reflection where no control exposes them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using Xunit;

namespace TC65Conf.Tests
{
    public class DialogTests
    {
        /// <summary>The program's own Crypt.Encrypt (an internal class).</summary>
        static string Encrypt(string s)
        {
            // Looks up the internal type "Crypt" by name in the program assembly and calls its
            // static Encrypt(string), so stored values can be compared with what the program
            // itself produces.
            return (string)typeof(MainF).Assembly.GetType("Crypt").GetMethod("Encrypt", new[] { typeof(string) }).Invoke(null, new object[] { s });
        }

        static void AddTcp(DevForm f, string name, string port)
        {
            Ui.Click(f, "btAdd");
            EnterTcp(f, name, port);
        }

        static void EnterTcp(DevForm f, string name, string port)
        {
            Ui.Field<TextBox>(f, "edName").Text = name;
            Ui.Field<ComboBox>(f, "cbConnectType").SelectedIndex = 2;
            Ui.Field<TextBox>(f, "edInfo").Text = "127.0.0.1";
            Ui.Field<TextBox>(f, "edTm").Text = port;
            Ui.Click(f, "btSave");
        }

        [Fact]
        public void DevicesAddedEditedAndDeletedAreSavedAndReloaded()
        {
            using (var app = new App())
            {
                Ui.Answer<DevForm>(f =>
                {
                    AddTcp(f, "first", "5001");
                    AddTcp(f, "second", "5002");
                    var list = Ui.Field<ListBox>(f, "lbDev");
                    // Selecting an entry loads it into the fields, so Save then changes that entry
                    // instead of adding a new one.
                    list.SelectedIndex = 0;
                    Ui.Field<TextBox>(f, "edName").Text = "renamed";
                    Ui.Click(f, "btSave");
                    list.SelectedIndex = 1;
                    // Delete asks for confirmation, so Yes is queued first; once the selection is
                    // gone, Del is disabled.
                    Ui.AnswerMessageBox(DialogResult.Yes);
                    Ui.Click(f, "btDel");
                    Assert.False(Ui.Field<Button>(f, "btDel").Enabled);
                    // With nothing selected, what is typed in the fields is saved as a new entry.
                    EnterTcp(f, "third", "5003");
                    f.Close();
                });
                // btDev opens the dialog. After it closes, the list is written to App.ConfigPath
                // and the device combo is refilled: second is gone, first is renamed and third is
                // added.
                app.Click("btDev");

                Assert.Contains("<devName>renamed</devName>", File.ReadAllText(App.ConfigPath));
                var dev = Config.Instance.devList.First();
                Assert.Equal("renamed", dev.devName);
                Assert.IsType<NetworkConnection>(dev.connection);
                Assert.Equal("127.0.0.1:5001", dev.connection.Name);
                Assert.Equal(new[] { "renamed", "third" }, Ui.Run(() => app.Field<ComboBox>("cbDevice").Items.Cast<object>().Select(o => o.ToString()).ToArray()));
            }
        }

        [Fact]
        public void TaskParametersAreOfferedStoredAndShownByCaption()
        {
            using (var app = new App())
            {
                ConfigTablesTests.LoadEmpty(app);
                // Parameters go to the selected task, here the general row that LoadEmpty
                // produced.
                app.Select("grTasks", 0);
                ConfigTablesTests.NewParam(app, "Пароль пользователя", "secret");
                ConfigTablesTests.NewParam(app, "Пароль администратора", "root");

                var param = app.Data.Tables["t_taskParam"].Rows[0];
                // The parameter is stored under its internal name with the value passed through
                // Crypt.Encrypt. The grid shows the caption in column 1 and a description in
                // column 3.
                Assert.Equal("USER_PASWD", param["nameParam"]);
                Assert.Equal(Encrypt("secret"), param["valParam"]);
                var row = Ui.Run(() => app.Field<DataGridView>("grParams").Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue.ToString()).ToArray());
                Assert.Equal("Пароль пользователя", row[1]);
                Assert.Equal("Пароль пользователя мидлета", row[3]);

                // USER_PASWD is on the task already; the editor keeps an untouched crypted value.
                Ui.Answer<FTaskParam>(f =>
                {
                    // With both password parameters already on the task, New offers only the one
                    // that is left.
                    var offered = Ui.Field<ComboBox>(f, "cbParam").Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    Assert.Equal(new[] { "Пароль конфигурации" }, offered);
                    Ui.Click(f, "btCancel");
                });
                app.Click("btNew");
                app.Select("grParams", 1);
                // Row 1 is the administrator password added second; posting the editor without
                // changes must leave it equal to Encrypt("root").
                Ui.Answer<FTaskParam>(f => Ui.Click(f, "btPost"));
                app.Click("btEdit");
                Assert.Equal(Encrypt("root"), app.Data.Tables["t_taskParam"].Rows[1]["valParam"]);
            }
        }

        [Fact]
        public void MeterIsShownByNamesPackedAndABadSerialRefused()
        {
            using (var app = new App())
            {
                Ui.Answer<FMeter>(f =>
                {
                    // A serial containing a non-digit is refused with a message and the editor
                    // stays open; cancelling then adds no row.
                    Ui.Field<TextBox>(f, "edSN").Text = "12x";
                    Ui.Field<TextBox>(f, "edCallNum").Text = "3";
                    Ui.AnswerMessageBox(DialogResult.OK);
                    Ui.Click(f, "btPost");
                    Assert.True(f.Visible);
                    Ui.Click(f, "btCancel");
                });
                app.Enter("grMeters");
                app.Click("btNew");
                Assert.Equal(0, app.Data.Tables["t_meters"].Rows.Count);

                // Serial 16909060 is 0x01020304. The packed 22-byte record starts with the serial
                // high byte first (1,2,3,4), then call number 7 as 0,0,0,7, type 4 and port index
                // 1. The grid shows type and port as names.
                ConfigTablesTests.NewMeter(app, "16909060", 4, 1);
                var cells = Ui.Run(() => app.Field<DataGridView>("grMeters").Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue.ToString()).ToArray());
                Assert.Equal("LZQJ-X", cells[2]);
                Assert.Equal("RS485", cells[3]);
                // Packs t_meters through the form's private TableToByteArray, called by reflection
                // on the UI side through Ui.Run.
                byte[] packed = Ui.Run(() => (byte[])typeof(MainF).GetMethod("TableToByteArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app.Main, new object[] { "t_meters" }));
                Assert.Equal(22, packed.Length);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 0, 0, 0, 7, 4, 1 }, packed.Take(10).ToArray());

                // A double-click on a meter edits it, starting from what the row holds.
                Ui.Answer<FMeter>(f =>
                {
                    Assert.Equal("16909060", Ui.Field<TextBox>(f, "edSN").Text);
                    Assert.Equal("RS485", Ui.Field<ComboBox>(f, "cbPort").Text);
                    Ui.Field<TextBox>(f, "edCallNum").Text = "8";
                    Ui.Click(f, "btPost");
                });
                // Calls the tasks grid's double-click handler with the meters grid as sender and
                // cell (0,0), which opens FMeter on that row. The new call number 8 is stored as
                // an int.
                app.Call("grTasks_CellDoubleClick", app.Field<DataGridView>("grMeters"), new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(8, app.Data.Tables["t_meters"].Rows[0]["callNum"]);

                Ui.AnswerMessageBox(DialogResult.OK);
                // Once confirmed, Delete marks the row Deleted, and it stays in Rows until the
                // changes are accepted.
                app.Click("btDelete");
                Assert.Equal(DataRowState.Deleted, app.Data.Tables["t_meters"].Rows[0].RowState);
            }
        }

        [Fact]
        public void MidletFolderIsChosenByItsJar()
        {
            string dir = App.TempDir();
            File.WriteAllText(Path.Combine(dir, "Meter.jar"), "jar");
            using (var app = new App())
            {
                // The open-file dialog is matched by its type name "DialogForm": the jar's path
                // goes into the empty combo and Open is pressed. The folder of the chosen jar then
                // becomes initDir and is shown in edFWPath.
                Ui.Answer(f => f.GetType().Name == "DialogForm", f =>
                {
                    f.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = Path.Combine(dir, "Meter.jar");
                    f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });
                app.ShowModuleTab();
                app.Click("btGetPath");
                Assert.Equal(dir, Config.Instance.initDir);
                Assert.Equal(dir, app.Field<TextBox>("edFWPath").Text);
            }
        }

        [Fact]
        public void MidletCopiedToDiskWithTheChosenFeatures()
        {
            string midlet = App.TempDir(), target = App.TempDir();
            File.WriteAllText(Path.Combine(midlet, "Meter.jar"), "jar");
            File.WriteAllText(Path.Combine(midlet, "Meter.jad"), "MIDlet-Name: Meter\r\n");
            using (var app = new App())
            {
                Config.Instance.initDir = midlet;
                app.ChooseFolder(target);
                Ui.Answer<FuturesSelect>(f =>
                {
                    // Nothing ticked is refused, and so is a jar with no jad beside it.
                    var list = Ui.Field<CheckedListBox>(f, "clbFeatures");
                    // Unchecking all four items and posting brings a message and the dialog stays
                    // open. A missing Meter.jad does the same; it is made missing by renaming it
                    // aside and then back.
                    for (int i = 0; i < 4; i++)
                        list.SetItemChecked(i, false);
                    Ui.AnswerMessageBox(DialogResult.OK);
                    Ui.Click(f, "btPost");
                    Assert.True(f.Visible);
                    list.SetItemChecked(0, true);
                    File.Move(Path.Combine(midlet, "Meter.jad"), Path.Combine(midlet, "Meter.txt"));
                    Ui.AnswerMessageBox(DialogResult.OK);
                    Ui.Click(f, "btPost");
                    Assert.True(f.Visible);
                    File.Move(Path.Combine(midlet, "Meter.txt"), Path.Combine(midlet, "Meter.jad"));
                    for (int i = 0; i < 4; i++)
                        list.SetItemChecked(i, true);
                    Ui.Click(f, "btPost");
                });
                // Answers with OK the message box the copy shows.
                Ui.AnswerMessageBox(DialogResult.OK);
                app.Call("tsmiCopyToDisk_Click");
                Assert.Equal("jar", File.ReadAllText(Path.Combine(target, "Meter.jar")));
                Assert.Contains("Features: Meter,Maket,IEC104,Direct", File.ReadAllText(Path.Combine(target, "Meter.jad")));

                app.ChooseFolder(target);
                // Unchecking items 1 and 3 leaves Meter and IEC104. This copy lands in a
                // Meter_IEC104 subfolder of the target, and its jad ends with that Features line.
                Ui.Answer<FuturesSelect>(f =>
                {
                    var list = Ui.Field<CheckedListBox>(f, "clbFeatures");
                    list.SetItemChecked(1, false);
                    list.SetItemChecked(3, false);
                    Ui.Click(f, "btPost");
                });
                Ui.AnswerMessageBox(DialogResult.OK);
                app.Call("tsmiCopyToDisk_Click");
                string jad = File.ReadAllText(Path.Combine(target, "Meter_IEC104", "Meter.jad"));
                Assert.EndsWith("Features: Meter,IEC104\r\n", jad);
                // The source jad is untouched, and the midlet folder holds only its two files,
                // with nothing left over from the rename or the copies.
                Assert.Equal("MIDlet-Name: Meter\r\n", File.ReadAllText(Path.Combine(midlet, "Meter.jad")));
                Assert.Equal(new[] { "Meter.jad", "Meter.jar" }, Directory.GetFiles(midlet).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            }
        }
    }
}
