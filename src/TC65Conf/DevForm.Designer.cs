namespace TC65Conf
{
    partial class DevForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevForm));
            this.label3 = new System.Windows.Forms.Label();
            this.cbConnectType = new System.Windows.Forms.ComboBox();
            this.lBaud = new System.Windows.Forms.Label();
            this.lPort = new System.Windows.Forms.Label();
            this.cbBaudRate = new System.Windows.Forms.ComboBox();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.lInfo = new System.Windows.Forms.Label();
            this.edInfo = new System.Windows.Forms.TextBox();
            this.lbDev = new System.Windows.Forms.ListBox();
            this.btAdd = new System.Windows.Forms.Button();
            this.btDel = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.edName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btSave = new System.Windows.Forms.Button();
            this.edTm = new System.Windows.Forms.TextBox();
            this.lTm = new System.Windows.Forms.Label();
            this.cbDeviceType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(166, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Тип соединения";
            // 
            // cbConnectType
            // 
            this.cbConnectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConnectType.FormattingEnabled = true;
            this.cbConnectType.Location = new System.Drawing.Point(169, 66);
            this.cbConnectType.Name = "cbConnectType";
            this.cbConnectType.Size = new System.Drawing.Size(150, 21);
            this.cbConnectType.TabIndex = 1;
            this.cbConnectType.SelectedIndexChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // lBaud
            // 
            this.lBaud.AutoSize = true;
            this.lBaud.Location = new System.Drawing.Point(166, 132);
            this.lBaud.Name = "lBaud";
            this.lBaud.Size = new System.Drawing.Size(55, 13);
            this.lBaud.TabIndex = 11;
            this.lBaud.Text = "Скорость";
            // 
            // lPort
            // 
            this.lPort.AutoSize = true;
            this.lPort.Location = new System.Drawing.Point(166, 91);
            this.lPort.Name = "lPort";
            this.lPort.Size = new System.Drawing.Size(32, 13);
            this.lPort.TabIndex = 10;
            this.lPort.Text = "Порт";
            // 
            // cbBaudRate
            // 
            this.cbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaudRate.FormattingEnabled = true;
            this.cbBaudRate.Location = new System.Drawing.Point(169, 149);
            this.cbBaudRate.Name = "cbBaudRate";
            this.cbBaudRate.Size = new System.Drawing.Size(150, 21);
            this.cbBaudRate.TabIndex = 3;
            this.cbBaudRate.SelectedIndexChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // cbPort
            // 
            this.cbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPort.FormattingEnabled = true;
            this.cbPort.Location = new System.Drawing.Point(169, 107);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(150, 21);
            this.cbPort.TabIndex = 2;
            this.cbPort.SelectedIndexChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // lInfo
            // 
            this.lInfo.AutoSize = true;
            this.lInfo.Location = new System.Drawing.Point(166, 214);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(10, 13);
            this.lInfo.TabIndex = 14;
            this.lInfo.Text = "-";
            // 
            // edInfo
            // 
            this.edInfo.Location = new System.Drawing.Point(169, 230);
            this.edInfo.Name = "edInfo";
            this.edInfo.Size = new System.Drawing.Size(150, 20);
            this.edInfo.TabIndex = 5;
            this.edInfo.TextChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // lbDev
            // 
            this.lbDev.FormattingEnabled = true;
            this.lbDev.Location = new System.Drawing.Point(13, 12);
            this.lbDev.Name = "lbDev";
            this.lbDev.Size = new System.Drawing.Size(147, 277);
            this.lbDev.TabIndex = 10;
            this.lbDev.SelectedIndexChanged += new System.EventHandler(this.lbDev_SelectedIndexChanged);
            // 
            // btAdd
            // 
            this.btAdd.Image = ((System.Drawing.Image)(resources.GetObject("btAdd.Image")));
            this.btAdd.Location = new System.Drawing.Point(9, 304);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(75, 54);
            this.btAdd.TabIndex = 6;
            this.btAdd.Text = "Добавить";
            this.btAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btDel
            // 
            this.btDel.Enabled = false;
            this.btDel.Image = ((System.Drawing.Image)(resources.GetObject("btDel.Image")));
            this.btDel.Location = new System.Drawing.Point(86, 304);
            this.btDel.Name = "btDel";
            this.btDel.Size = new System.Drawing.Size(75, 54);
            this.btDel.TabIndex = 7;
            this.btDel.Text = "Удалить";
            this.btDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btDel.UseVisualStyleBackColor = true;
            this.btDel.Click += new System.EventHandler(this.btDel_Click);
            // 
            // btClose
            // 
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Image = ((System.Drawing.Image)(resources.GetObject("btClose.Image")));
            this.btClose.Location = new System.Drawing.Point(245, 305);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(75, 54);
            this.btClose.TabIndex = 9;
            this.btClose.Text = "Закрыть";
            this.btClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // edName
            // 
            this.edName.Location = new System.Drawing.Point(169, 28);
            this.edName.Name = "edName";
            this.edName.Size = new System.Drawing.Size(150, 20);
            this.edName.TabIndex = 0;
            this.edName.TextChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(166, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Название (описание)";
            // 
            // btSave
            // 
            this.btSave.Enabled = false;
            this.btSave.Image = ((System.Drawing.Image)(resources.GetObject("btSave.Image")));
            this.btSave.Location = new System.Drawing.Point(167, 305);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(75, 54);
            this.btSave.TabIndex = 8;
            this.btSave.Text = "Сохранить";
            this.btSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // edTm
            // 
            this.edTm.Location = new System.Drawing.Point(169, 190);
            this.edTm.Name = "edTm";
            this.edTm.Size = new System.Drawing.Size(150, 20);
            this.edTm.TabIndex = 4;
            this.edTm.TextChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // lTm
            // 
            this.lTm.AutoSize = true;
            this.lTm.Location = new System.Drawing.Point(166, 174);
            this.lTm.Name = "lTm";
            this.lTm.Size = new System.Drawing.Size(73, 13);
            this.lTm.TabIndex = 22;
            this.lTm.Text = "Таймаут (мс)";
            // 
            // cbDeviceType
            // 
            this.cbDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeviceType.FormattingEnabled = true;
            this.cbDeviceType.Items.AddRange(new object[] {
            "ТС65",
            "TU41"});
            this.cbDeviceType.Location = new System.Drawing.Point(169, 268);
            this.cbDeviceType.Name = "cbDeviceType";
            this.cbDeviceType.Size = new System.Drawing.Size(150, 21);
            this.cbDeviceType.TabIndex = 23;
            this.cbDeviceType.SelectedIndexChanged += new System.EventHandler(this.edName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(164, 252);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Тип";
            // 
            // DevForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 370);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbDeviceType);
            this.Controls.Add(this.edTm);
            this.Controls.Add(this.lTm);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.edName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btDel);
            this.Controls.Add(this.btAdd);
            this.Controls.Add(this.lbDev);
            this.Controls.Add(this.edInfo);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbConnectType);
            this.Controls.Add(this.lBaud);
            this.Controls.Add(this.lPort);
            this.Controls.Add(this.cbBaudRate);
            this.Controls.Add(this.cbPort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DevForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Список устройств";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DevForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbConnectType;
        private System.Windows.Forms.Label lBaud;
        private System.Windows.Forms.Label lPort;
        private System.Windows.Forms.ComboBox cbBaudRate;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.Label lInfo;
        private System.Windows.Forms.TextBox edInfo;
        private System.Windows.Forms.ListBox lbDev;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Button btDel;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.TextBox edName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.TextBox edTm;
        private System.Windows.Forms.Label lTm;
        private System.Windows.Forms.ComboBox cbDeviceType;
        private System.Windows.Forms.Label label2;
    }
}
