/*
 * Edits one task row in a modal dialog. In add mode (mode 0) it asks the main form for a new id
 * and fills in defaults; otherwise it loads the values of the passed DataRow into the controls.
 * Saving copies the controls back into columns 0–6 of that same row, so the caller reads the
 * result from row after the dialog closes with OK. Periods are stored in milliseconds, while the
 * combo works with captions or seconds, and PeriodItem connects the two.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TC65Conf
{
    public partial class FTask : Form
    {
        /// <summary>
        /// Fixed period choices for cbPeriod. ToString supplies the caption the combo displays, and
        /// Value is in milliseconds.
        /// </summary>
        class PeriodItem
        {
            public string Caption { get; set; }
            public int Value { get; set; }
            
            static public List<PeriodItem> Items;

            static PeriodItem()
            {
                Items = new List<PeriodItem>();
                Items.Add(new PeriodItem() { Caption = "1 минута", Value = 1 * 60 * 1000 });
                Items.Add(new PeriodItem() { Caption = "5 минут", Value = 5 * 60 * 1000 });
                Items.Add(new PeriodItem() { Caption = "15 минут", Value = 15 * 60 * 1000 });
                Items.Add(new PeriodItem() { Caption = "30 минут", Value = 30 * 60 * 1000 });
                Items.Add(new PeriodItem() { Caption = "1 час", Value = 1 * 60 * 60 * 1000 });
                Items.Add(new PeriodItem() { Caption = "2 часа", Value = 2 * 60 * 60 * 1000 });
                Items.Add(new PeriodItem() { Caption = "6 часов", Value = 6 * 60 * 60 * 1000 });
                Items.Add(new PeriodItem() { Caption = "24 часа", Value = 24 * 60 * 60 * 1000 });
            }

            public override string ToString()
            {
                return Caption;
            }
        }

        private int mode; //0 - добавление, 1 - редактирование
        private int taskId;

        public DataRow row;

        public FTask(int _mode, int _taskId, DataRow _row)
        {
            InitializeComponent();

            InitInterface();

            mode = _mode;
            taskId = _taskId;
            row = _row;
        }

        private void InitInterface()
        {
            cbPeriod.Items.Clear();
            cbPeriod.Items.AddRange(FTask.PeriodItem.Items.ToArray());
        }

        private void FTask_Load(object sender, EventArgs e)
        {
            // In add mode the taskId given to the constructor is replaced by the id from
            // getNextTaskId.
            if (mode == 0)
            {
                this.Text = @"Новая задача";
                taskId = MainF.mainF.getNextTaskId();
                edIdTask.Text = taskId.ToString();
                cbActive.Checked = true;
                cbType.SelectedIndex = 0;
                cbPeriod.SelectedIndex = 0;
                edStartTime.Text = "00:00";
                edStopTime.Text = "23:59";
                edDtLast.Value = DateTime.Today;
            }
            else
            {
                this.Text = @"Редактирование задачи";
                edIdTask.Text = row[0].ToString();
                // Column 1 holds a 1-based type as sbyte, so a stored 1 selects index 0; btPost
                // writes SelectedIndex + 1 back. The type cannot be changed while editing.
                cbType.SelectedIndex = (sbyte)row[1] - 1;
                cbType.Enabled = false;
                // Column 2 packs two flags: 2 means active and default, 1 means active, and
                // anything else means inactive.
                if (row[2].ToString() == "2")
                {
                    cbActive.Checked = true;
                    cbDefault.Checked = true;
                }
                else
                {
                    cbActive.Checked = row[2].ToString() == "1";
                }
                // Columns 3 and 4 hold the times as int, widened to UInt64 for Long2DateTime; only
                // hours and minutes are shown.
                edStartTime.Text = Convertor.Long2DateTime((UInt64)(int)row[3]).ToString("HH:mm");
                edStopTime.Text = Convertor.Long2DateTime((UInt64)(int)row[4]).ToString("HH:mm");
                // The text is set first because FindSelectedPeriod parses it: 300000 ms gives
                // "300", which matches 300 * 1000 and selects "5 минут".
                cbPeriod.Text = ((int)row[5] / 1000).ToString();
                edDtLast.Value = (DateTime)row[6];
                cbPeriod.SelectedItem = FindSelectedPeriod(cbPeriod.Text);
            }
            // Called directly so that cbDefault's enabled state follows cbActive even when Checked
            // did not change and no event fired.
            cbActive_CheckedChanged(null, null);
        }

        private FTask.PeriodItem FindSelectedPeriod(string s)
        {
            int value = int.Parse(s);

            foreach (var item in cbPeriod.Items)
            {
                // Returns null when the stored period matches none of the fixed items.
                if ((item as FTask.PeriodItem).Value == value * 1000)
                    return item as FTask.PeriodItem;
            }

            return null;
        }

        private void btPost_Click(object sender, EventArgs e)
        {
            MainVar.curTaskId = taskId;

            row[0] = taskId;
            row[1] = cbType.SelectedIndex + 1;
            // Default is saved only together with active, so a checked but disabled cbDefault on
            // an inactive task saves 0.
            if (cbActive.Checked && cbDefault.Checked)
            {
                row[2] = 2;
            }
            else
            {
                row[2] = cbActive.Checked ? 1 : 0;
            }
            row[3] = (int)Convertor.Time2Long(edStartTime.Text);
            row[4] = (int)Convertor.Time2Long(edStopTime.Text);
            row[6] = edDtLast.Value;
            // A value typed into the combo that is not one of the list items is read as seconds.
            // If it is not an integer, column 5 keeps its previous value.
            if (cbPeriod.SelectedItem != null)
            {
                row[5] = (cbPeriod.SelectedItem as FTask.PeriodItem).Value;
            }
            else
            {
                int perSec;
                if (int.TryParse(cbPeriod.Text, out perSec))
                    row[5] = perSec * 1000;
            }
        }

        private void cbActive_CheckedChanged(object sender, EventArgs e)
        {
            this.cbDefault.Enabled = this.cbActive.Checked;
        }
    }
}
