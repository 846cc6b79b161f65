/*
 * Writes a config holding two TCP devices, a chosen device, tab and window size, then opens the
 * main window through App. It checks that each setting came back and that the start was logged
 * both to the log box and to the day's log file, then that cleaning removes an older day's log
 * folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TC65Conf.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowRestoresDevicesAndLogsTheStart()
        {
            var config = new Config { devid = 1, tabid = 1, wSize = new Size(900, 600) };
            config.devList.AddRange(new[] { App.Tcp("first", 1), App.Tcp("second", 2) });
            using (var app = new App(config))
            {
                Assert.Equal(1, app.Field<TabControl>("TC").SelectedIndex);
                Assert.Equal(new Size(900, 600), Ui.Run(() => app.Main.Size));
                var devices = app.Field<ComboBox>("cbDevice");
                Assert.Equal(new[] { "first", "second" }, Ui.Run(() => devices.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
                // devid 1 is the index of the second device, "second".
                Assert.Equal(1, Ui.Run(() => devices.SelectedIndex));
                Assert.Contains("Старт программы", app.Log);
                string logFile = Path.Combine(MainF.logger.GetLogPath(), MainF.logger.GetLogName());
                // The log file is read as Windows-1251.
                Assert.Contains("Старт программы", File.ReadAllText(logFile, Encoding.GetEncoding(1251)));
                // Cleaning keeps the folders of the days asked for, today's among them.
                Directory.CreateDirectory(MainF.logger.GetLogPath(DateTime.Today.AddDays(-3)));
                MainF.logger.CleanLogs(1);
                Assert.True(File.Exists(logFile));
                // Three days back lies outside the one day kept, so its folder goes.
                Assert.False(Directory.Exists(MainF.logger.GetLogPath(DateTime.Today.AddDays(-3))));
            }
        }
    }
}
