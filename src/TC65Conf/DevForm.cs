/*
 * Dialog for editing the device list held in Config.Instance.devList. The list box on the left
 * selects an entry, and the editor controls on the right show its fields. All editor controls
 * share one change handler, which moves the form from browsing into add or edit mode and enables
 * Save only when the fields required by the chosen connection type are valid. Code that fills the
 * controls sets noRefr first so those changes are not taken as user edits. Changes are written to
 * the list on Save and persisted through Config when the form closes.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace TC65Conf
{
    public partial class DevForm : Form
    {
        /// <summary>
        /// 0 = browsing, 1 = adding a new entry, 2 = editing the selected entry; btSave_Click
        /// branches on it.
        /// </summary>
        int mode = 0;
        /// <summary>
        /// While true, edName_TextChanged ignores control changes. Starting true keeps the
        /// SelectedIndex assignments in the constructor from entering edit mode.
        /// </summary>
        bool noRefr = true;
        
        public DevForm()
        {
            InitializeComponent();

            foreach (var z in MainVar.conType)
            {
                cbConnectType.Items.Add(z);
            }

            foreach (var z in MainVar.baudrates)
            {
                cbBaudRate.Items.Add(z);
            }

            // Only the ports present when the dialog opens are offered.
            String[] ports = SerialPort.GetPortNames();
            foreach (String port in ports)
            {
                cbPort.Items.Add(port);
            }

            cbDeviceType.SelectedIndex = 0;

            refreshDevList();

            // Это оконцовка формы
            noRefr = true;

            if (lbDev.Items.Count > 0)
            {
                // Raises lbDev_SelectedIndexChanged, which loads the first entry into the editor.
                lbDev.SelectedIndex = 0;
            }
            noRefr = false;
            // The selection handler already disables Save; this repeats it as the last step of
            // construction.
            btSave.Enabled = false;
        }

        /// <summary>
        /// Restores the positions set in the designer, which the TCP layout in showConTypeFields
        /// moves.
        /// </summary>
        private void setDefState()
        {
            lPort.Visible = true;
            cbPort.Visible = true;
            lBaud.Visible = true;
            cbBaudRate.Visible = true;
            lInfo.Visible = true;
            edInfo.Visible = true;
            lTm.Top = 174;
            edTm.Top = 190;
            lInfo.Top = 214;
            edInfo.Top = 230;
        }
        
        /// <summary>
        /// Lays out the editor for the selected connection type.
        /// </summary>
        private void showConTypeFields()
        {
            switch (cbConnectType.SelectedIndex)
            {
                // COM
                case 0:
                    setDefState();
                        lInfo.Visible   = false;
                        edInfo.Visible  = false;
                        lTm.Text        = "Таймаут (мс)";
                    break;
                // Модем
                case 1:
                    setDefState();
                        lInfo.Text      = "Строка модема";
                        lTm.Text        = "Таймаут (мс)";
                    break;
                // TCP
                case 2:
                    // TCP has no serial port or baud rate. The timeout box is relabelled and
                    // reused for the port number, and it and the info box move up into the rows
                    // freed by the hidden controls.
                    lPort.Visible   = false;
                    cbPort.Visible  = false;
                    lBaud.Visible   = false;
                    cbBaudRate.Visible = false;
                    lInfo.Visible   = true;
                    edInfo.Visible  = true;
                    lInfo.Text = "IP адрес";
                    lTm.Text = "Порт";

                    lTm.Top = lBaud.Top;
                    edTm.Top = cbBaudRate.Top;
                    lInfo.Top = lPort.Top;
                    edInfo.Top = cbPort.Top;
                    break;
            }
        }

        /// <summary>
        /// Shared handler for every editor control. A user change while browsing switches to edit
        /// mode (to add mode when no entry is selected), and add mode stays add mode. Add and
        /// Delete stay disabled until the change is saved or the selection changes.
        /// </summary>
        private void edName_TextChanged(object sender, EventArgs e)
        {
            if (noRefr)
                return;

            if ( mode == 0 )
            {
                // A first user change while browsing becomes an edit when an entry is selected, or
                // an add when none is.
                mode = lbDev.SelectedIndex >= 0 ? 2 : 1;
            }

            btAdd.Enabled = false;
            btDel.Enabled = false;
            showConTypeFields();

            if (edName.Text.Length > 0 && cbConnectType.SelectedIndex >= 0)
            {
                int tmp;
                switch (cbConnectType.SelectedIndex)
                {
                    // COM
                    case 0:
                        // COM needs a port, a baud rate and an integer timeout.
                        btSave.Enabled = ( cbPort.SelectedIndex >= 0 && cbBaudRate.SelectedIndex >= 0 && int.TryParse(edTm.Text, out tmp) );
                        break;
                    // Модем
                    case 1:
                        // A modem needs everything COM does plus a non-empty modem string.
                        btSave.Enabled = (cbPort.SelectedIndex >= 0 && cbBaudRate.SelectedIndex >= 0 && edInfo.Text.Length > 0 && int.TryParse(edTm.Text, out tmp) );
                        break;
                    // TCP
                    case 2:
                        // TCP needs an address and an integer in the box that holds the port.
                        btSave.Enabled = (edInfo.Text.Length > 0 && int.TryParse(edTm.Text, out tmp));
                        break;
                }
            }
            else
            {
                btSave.Enabled = false;
            }
        }


        /// <summary>
        /// Loads the selected entry into the editor, or resets the editor when the selection is
        /// empty, then returns to browsing mode.
        /// </summary>
        private void lbDev_SelectedIndexChanged(object sender, EventArgs e)
        {
            btDel.Enabled = lbDev.SelectedIndex >= 0;

            if (btDel.Enabled)
            {
                noRefr = true;
                sDevice temp = (sDevice)lbDev.Items[lbDev.SelectedIndex];
                edName.Text = temp.devName;
                cbConnectType.SelectedIndex = temp.conType;
                // Setting Text on a drop-down list selects the matching item, if one exists.
                cbBaudRate.Text = temp.baud.ToString();
                cbPort.Text = temp.comName;
                edInfo.Text = temp.conInfo;
                edTm.Text = temp.tm.ToString();
                // The device type enum is used as the combo index, so the enum order must match
                // the designer's item order.
                cbDeviceType.SelectedIndex = (int)temp.type;
                noRefr = false;
            }
            else
            {
                noRefr = true;
                edName.Text         = "";
                cbConnectType.SelectedIndex = 0;
                cbBaudRate.SelectedIndex    = 1;
                cbPort.SelectedIndex        = -1;
                edInfo.Text         = "";
                edTm.Text           = "";
                cbDeviceType.SelectedIndex = 0;
                noRefr = false;
            }
            
            showConTypeFields();
            mode = 0;
            btSave.Enabled = false;
            btAdd.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the list box from Config.Instance.devList. With no entries the editor controls
        /// are disabled, so the user must press Add before typing anything.
        /// </summary>
        private void refreshDevList()
        {
            noRefr = true;
            lbDev.Items.Clear();
            foreach (var it in Config.Instance.devList)
            {
                lbDev.Items.Add(it);
            }
            if (lbDev.Items.Count <= 0)
            {
                cbBaudRate.Enabled = false;
                cbPort.Enabled = false;
                cbConnectType.Enabled = false;
                edName.Enabled = false;
                edInfo.Enabled = false;
                edTm.Enabled = false;
            }
            else
            {
                cbBaudRate.Enabled = true;
                cbPort.Enabled = true;
                cbConnectType.Enabled = true;
                edName.Enabled = true;
                edInfo.Enabled = true;
                edTm.Enabled = true;
            }
            noRefr = false;
        }

        private void btDel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Удалить устройство из списка?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The removal relies on Delete being enabled only while an entry is selected, so
                // the index is valid.
                Config.Instance.devList.RemoveAt(lbDev.SelectedIndex);
                refreshDevList();
                // Mono's Items.Clear raises no SelectedIndexChanged, so Delete is set by the selection here.
                lbDev_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Enables the editor and fills default values with noRefr set, so mode is set to 1
        /// directly. Save stays disabled until a user edit passes validation, which requires typing
        /// a name at least.
        /// </summary>
        private void btAdd_Click(object sender, EventArgs e)
        {
            btAdd.Enabled       = false;
            cbBaudRate.Enabled  = true;
            cbPort.Enabled      = true;
            cbConnectType.Enabled = true;
            this.edName.Enabled = true;
            edInfo.Enabled = true;
            edTm.Enabled = true;

            noRefr  = true;
            mode    = 1;
            this.edName.Text = "";
            edInfo.Text = "";
            edTm.Text = "8000";
            cbPort.Text = "COM1";
            cbConnectType.SelectedIndex = 0;
            cbBaudRate.SelectedIndex = 1;
            cbDeviceType.SelectedIndex = 0;
            this.edName.Focus();
            // Matches the COM layout that SelectedIndex 0 stands for; showConTypeFields is not
            // called here.
            lInfo.Visible = false;
            edInfo.Visible = false;
            

            noRefr = false;
      
        }

        /// <summary>
        /// Both branches build a fresh sDevice from the controls. A baud rate or timeout that fails
        /// to parse is stored as 0, because TryParse sets its out argument to 0 on failure.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            if ( mode == 1 )
            {
                // Добавление записи
                sDevice devInfo = new sDevice();
                devInfo.devName = this.edName.Text;
                devInfo.comName = cbPort.Text;
                devInfo.conType = cbConnectType.SelectedIndex;
                devInfo.conInfo = edInfo.Text;
                devInfo.type = (sDevice.DeviceType)(cbDeviceType.SelectedIndex);
                int.TryParse(cbBaudRate.Text,out devInfo.baud);
                int.TryParse(edTm.Text, out devInfo.tm);
                Config.Instance.devList.Add(devInfo);

                refreshDevList();

                // Selecting the new last entry runs the selection handler, which reloads the
                // editor from the saved entry.
                noRefr = true;
                lbDev.SelectedIndex = lbDev.Items.Count - 1;
            }
            else
                if ( mode == 2 )
                {
                    // режим изменения записи

                    sDevice devInfo = new sDevice();
                    devInfo.devName = this.edName.Text;
                    devInfo.comName = cbPort.Text;
                    devInfo.conType = cbConnectType.SelectedIndex;
                    devInfo.conInfo = edInfo.Text;
                    devInfo.type = (sDevice.DeviceType)(cbDeviceType.SelectedIndex);
                    int.TryParse(cbBaudRate.Text, out devInfo.baud);
                    int.TryParse(edTm.Text, out devInfo.tm);
                    // The index is read before refreshDevList clears the list box, so the same
                    // entry can be reselected afterwards.
                    int selIndex = lbDev.SelectedIndex;
                    Config.Instance.devList[selIndex] = devInfo;

                    refreshDevList();
                    lbDev.SelectedIndex = selIndex;
                }
            mode = 0;
            btAdd.Enabled = true;
            btSave.Enabled = false;
            noRefr = false;
        }

        /// <summary>
        /// The button closes the dialog through the DialogResult set in the designer; no extra work
        /// is needed here.
        /// </summary>
        private void btClose_Click(object sender, EventArgs e)
        {
        }

        private void DevForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the form is closed, so every change saved into devList is persisted,
            // and Config is then reloaded from storage.
            Config.Instance.Save();
            Config.Reload();
        }
    }
}
