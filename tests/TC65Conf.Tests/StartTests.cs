using System.IO;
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
            using (var app = new App(1, App.Tcp("first", 1), App.Tcp("second", 2)))
            {
                var devices = app.Field<ComboBox>("cbDevice");
                Assert.Equal(new[] { "first", "second" }, Ui.Run(() => devices.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
                Assert.Equal(1, Ui.Run(() => devices.SelectedIndex));
                Assert.Contains("Старт программы", app.Log);
            }
        }
    }
}
