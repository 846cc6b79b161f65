/*
 * Tests of the task, parameter and meter tables behind the main form, driven only through its
 * buttons and dialogs. The static helpers NewTask, NewMeter and NewParam queue an answer for an
 * editor dialog and then click New on the matching grid, so the dialog fills its fields and posts
 * when it opens. DeviceTests and DialogTests reuse these helpers. LoadEmpty loads three empty
 * table files, and Rows flattens a table into strings so a save followed by a reload can be
 * compared.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TC65Conf.Tests
{
    public class ConfigTablesTests
    {
        /// <summary>
        /// Joins each row's values with '|' so whole tables compare as string arrays. A t_task row
        /// is dropped when column 1, the task type, is "0". A fresh program has no type-0 task, but
        /// loading from disk adds one, so without this filter a saved-and-reloaded table would
        /// never equal the original.
        /// </summary>
        static string[] Rows(DataTable t)
        {
            return t.Rows.Cast<DataRow>().Where(r => r[1].ToString() != "0" || t.TableName != "t_task")
                .Select(r => string.Join("|", r.ItemArray.Select(v => v.ToString()))).ToArray();
        }

        /// <summary>
        /// typeIndex is the index in the type combo, and the stored type is one higher: index 2
        /// gives type 3, which the "1|3|1" check below relies on.
        /// </summary>
        internal static void NewTask(App app, int typeIndex)
        {
            Ui.Answer<FTask>(f =>
            {
                Ui.Field<ComboBox>(f, "cbType").SelectedIndex = typeIndex;
                Ui.Click(f, "btPost");
            });
            app.Enter("grTasks");
            app.Click("btNew");
        }

        internal static void NewMeter(App app, string sn, int type, int port)
        {
            Ui.Answer<FMeter>(f =>
            {
                Ui.Field<TextBox>(f, "edSN").Text = sn;
                // Every meter gets call number 7, which appears as 0,0,0,7 in the packed bytes
                // checked in DialogTests.
                Ui.Field<TextBox>(f, "edCallNum").Text = "7";
                // type is one-based, so type 4 selects combo index 3; port is used as the index
                // directly.
                Ui.Field<ComboBox>(f, "cbType").SelectedIndex = type - 1;
                Ui.Field<ComboBox>(f, "cbPort").SelectedIndex = port;
                Ui.Field<TextBox>(f, "edPasswd").Text = "pass";
                Ui.Click(f, "btPost");
            });
            app.Enter("grMeters");
            app.Click("btNew");
        }

        internal static void NewParam(App app, string caption, string value)
        {
            Ui.Answer<FTaskParam>(f =>
            {
                var cb = Ui.Field<ComboBox>(f, "cbParam");
                // Picks the parameter by its shown caption. First throws if no item has that
                // caption, as happens once that parameter is already on the task.
                cb.SelectedItem = cb.Items.Cast<object>().First(i => i.ToString() == caption);
                Ui.Field<TextBox>(f, "edValue").Text = value;
                Ui.Click(f, "btPost");
            });
            app.Enter("grParams");
            app.Click("btNew");
        }

        /// <summary>An empty configuration loaded from disk: only the general (type 0) task.</summary>
        internal static void LoadEmpty(App app)
        {
            // Writes empty files for all three tables; after loading them, the task table holds
            // only the general row, which is why a later NewTask lands at row 1.
            string dir = App.TempDir();
            foreach (string t in new[] { "t_task", "t_taskParam", "t_meters" })
                File.WriteAllBytes(Path.Combine(dir, t), new byte[0]);
            app.ChooseFolder(dir);
            app.Click("btLoad");
        }

        [Fact]
        public void NewTaskLandsInTableAndTheGeneralRowCannotBeEdited()
        {
            using (var app = new App())
            {
                LoadEmpty(app);
                // Type index 2 becomes row 1 with id 1, type 3 and a third field of 1, and the
                // grid shows that type by name rather than by number.
                NewTask(app, 2);

                var tasks = app.Data.Tables["t_task"];
                Assert.Equal(2, tasks.Rows.Count);
                Assert.Equal("1|3|1", string.Join("|", tasks.Rows[1].ItemArray.Take(3)));
                Assert.Equal("IEC-104", Ui.Run(() => app.Field<DataGridView>("grTasks").Rows[1].Cells[1].FormattedValue));

                // Row 0 is the general task from LoadEmpty. Only a message box is answered and no
                // FTask answer is queued, so the test expects Edit on this row to bring up a
                // message instead of the editor.
                app.Select("grTasks", 0);
                Ui.AnswerMessageBox(DialogResult.OK);
                app.Click("btEdit");
            }
        }

        [Fact]
        public void NewTaskOnAnEmptyConfigurationCanBeSavedAndDeletedAgain()
        {
            using (var app = new App())
            {
                // The test expects Save and send-to-device to be enabled with one task and
                // disabled with none.
                Func<bool> savable = () => Ui.Run(() => app.Field<ToolStripButton>("btSave").Enabled && app.Field<ToolStripButton>("btSetConf").Enabled);
                // There is no LoadEmpty here, so there is no general row, and deleting the only
                // task leaves the grid empty.
                NewTask(app, 1);
                Assert.True(savable());
                app.Click("btDelete");
                Assert.Equal(0, Ui.Run(() => app.Field<DataGridView>("grTasks").RowCount));
                Assert.False(savable());
            }
        }

        [Fact]
        public void TablesSavedToFolderLoadBack()
        {
            string dir = App.TempDir();
            using (var app = new App())
            {
                // Nothing is loaded first, so there is no general row. Type indexes 0 and 3 give
                // types 1 and 4, and the parameter and meter go to task row 0.
                NewTask(app, 0);
                NewTask(app, 3);
                app.Select("grTasks", 0);
                NewParam(app, "Номер счетчика", "12");
                NewMeter(app, "123456", 5, 1);
                // Snapshot of all three tables before the save, compared with the reloaded tables
                // below.
                var before = new[] { "t_task", "t_taskParam", "t_meters" }.Select(t => Rows(app.Data.Tables[t])).ToArray();

                app.ChooseFolder(dir);
                app.Click("btSave");
                // The saved files hold two task records of 23 bytes each and one parameter record
                // of 41 bytes.
                Assert.Equal(2 * 23, new FileInfo(Path.Combine(dir, "t_task")).Length);
                Assert.Equal(41, new FileInfo(Path.Combine(dir, "t_taskParam")).Length);

                app.ChooseFolder(dir);
                app.Click("btLoad");
                var after = new[] { "t_task", "t_taskParam", "t_meters" }.Select(t => Rows(app.Data.Tables[t])).ToArray();
                Assert.Equal(before, after);
                // The reload adds the general row, giving three grid rows; Rows leaves that row
                // out of the comparison above.
                Assert.Equal(3, Ui.Run(() => app.Field<DataGridView>("grTasks").RowCount));
                Assert.Contains("Конфигурация успешно прочитана", app.Log);
            }
        }
    }
}
