using System;
using System.Data;
using System.Windows.Forms;

namespace TC65Conf
{
    public partial class FMeter : Form
    {
        private int mode; //0 - добавление, 1 - редактирование

        public DataRow row;

        public FMeter(int _mode, DataRow _row)
        {
            InitializeComponent();

            InitInterface();

            mode = _mode;
            row = _row;
        }

        private void InitInterface()
        {
            // Коды типов счетчиков 1..7, как их называет Convertor.Byte2MeterType
            cbType.Items.Clear();
            for (byte i = 1; i <= 7; i++)
            {
                cbType.Items.Add(Convertor.Byte2MeterType(i));
            }
            cbPort.Items.Clear();
            cbPort.Items.Add(Convertor.Byte2PortName(0));
            cbPort.Items.Add(Convertor.Byte2PortName(1));
            cbBaud.Items.Clear();
            cbBaud.Items.AddRange(MainVar.baudrates);
        }

        private void FMeter_Load(object sender, EventArgs e)
        {
            if (mode == 0)
            {
                this.Text = @"Новый счетчик";
                cbType.SelectedIndex = 0;
                cbPort.SelectedIndex = 0;
                cbBaud.Text = "9600";
                edNp.Text = "1";
            }
            else
            {
                this.Text = @"Редактирование счетчика";
                edSN.Text = row[0].ToString();
                edCallNum.Text = row[1].ToString();
                cbType.SelectedIndex = (byte)row[2] - 1;
                cbPort.SelectedIndex = (byte)row[3];
                cbBaud.Text = row[4].ToString();
                edNp.Text = row[5].ToString();
                edPasswd.Text = row[6].ToString();
            }
        }

        private void btPost_Click(object sender, EventArgs e)
        {
            int sn, callNum, baud;
            byte np;
            if (!int.TryParse(edSN.Text, out sn) || !int.TryParse(edCallNum.Text, out callNum)
                || !byte.TryParse(edNp.Text, out np) || !int.TryParse(cbBaud.Text, out baud))
            {
                MessageBox.Show("Серийный номер, вызывной номер, скорость и порядковый номер должны быть числами", "Ошибка");
                this.DialogResult = DialogResult.None;
                return;
            }

            row[0] = sn;
            row[1] = callNum;
            row[2] = (byte)(cbType.SelectedIndex + 1);
            row[3] = (byte)cbPort.SelectedIndex;
            row[4] = baud;
            row[5] = np;
            row[6] = edPasswd.Text;
        }
    }
}
