using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TC65Conf
{
    public partial class FTaskParam : Form
    {
        private int mode; //0 - добавление, 1 - редактирование
        private int taskId;
        private int taskType;
        private string[] usedNames;
        // Хранимое значение параметра до редактирования
        private string storedValue = string.Empty;

        public DataRow param;

        public FTaskParam(int _mode, DataRow _param, int _taskId, int _taskType, string[] _usedNames)
        {
            InitializeComponent();

            mode = _mode;
            param = _param;
            taskId = _taskId;
            taskType = _taskType;
            usedNames = _usedNames;
        }

        private void FTaskParam_Load(object sender, EventArgs e)
        {
            this.Text = mode == 0 ? @"Новый параметр задачи" : @"Редактирование параметра задачи";
            edIdTask.Text = taskId.ToString();

            // Параметр, уже заданный в задаче, повторно не предлагается (кроме мультипараметров)
            cbParam.Items.Clear();
            foreach (Convertor.TaskParam p in Convertor.TaskType2Params(taskType))
            {
                if (Convertor.IsMultiparam(p.Name) || Array.IndexOf(usedNames, p.Name) < 0)
                {
                    cbParam.Items.Add(p);
                }
            }

            if (mode != 0)
            {
                string name = param[1].ToString();
                foreach (Convertor.TaskParam p in cbParam.Items)
                {
                    if (p.Name == name)
                    {
                        cbParam.SelectedItem = p;
                    }
                }
                storedValue = param[2].ToString();
                edValue.Text = storedValue;
            }
            cbParam_SelectedIndexChanged(null, null);
        }

        private void cbParam_SelectedIndexChanged(object sender, EventArgs e)
        {
            Convertor.TaskParam p = cbParam.SelectedItem as Convertor.TaskParam;
            lDescr.Text = p == null ? string.Empty : p.Description;
            // Шифрованное значение хранится двумя hex-символами на символ: вводится не более 15
            bool crypted = p != null && Convertor.IsCrypted(p.Name);
            edValue.UseSystemPasswordChar = crypted;
            edValue.MaxLength = crypted ? 15 : 30;
        }

        private void btPost_Click(object sender, EventArgs e)
        {
            Convertor.TaskParam p = cbParam.SelectedItem as Convertor.TaskParam;
            if (p == null)
            {
                MessageBox.Show("Не выбран параметр задачи", "Ошибка");
                this.DialogResult = DialogResult.None;
                return;
            }

            string value = edValue.Text;
            // Нетронутое при редактировании значение остается как хранилось
            if (Convertor.IsCrypted(p.Name) && value != storedValue)
            {
                value = Crypt.Encrypt(value);
            }

            param[0] = taskId;
            param[1] = p.Name;
            param[2] = value;
        }
    }
}
