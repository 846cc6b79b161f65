namespace TC65Conf
{
    partial class FMeter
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.edSN = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edCallNum = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbBaud = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.edNp = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.edPasswd = new System.Windows.Forms.TextBox();
            this.btPost = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 20);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Серийный номер";
            // 
            // edSN
            // 
            this.edSN.Location = new System.Drawing.Point(127, 17);
            this.edSN.Name = "edSN";
            this.edSN.Size = new System.Drawing.Size(140, 20);
            this.edSN.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 52);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Вызывной номер";
            // 
            // edCallNum
            // 
            this.edCallNum.Location = new System.Drawing.Point(127, 49);
            this.edCallNum.Name = "edCallNum";
            this.edCallNum.Size = new System.Drawing.Size(140, 20);
            this.edCallNum.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 84);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Тип";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(127, 81);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(140, 20);
            this.cbType.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 116);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Порт";
            // 
            // cbPort
            // 
            this.cbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPort.FormattingEnabled = true;
            this.cbPort.Location = new System.Drawing.Point(127, 113);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(140, 20);
            this.cbPort.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 148);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Скорость";
            // 
            // cbBaud
            // 
            this.cbBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaud.FormattingEnabled = true;
            this.cbBaud.Location = new System.Drawing.Point(127, 145);
            this.cbBaud.Name = "cbBaud";
            this.cbBaud.Size = new System.Drawing.Size(140, 20);
            this.cbBaud.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 180);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Порядковый номер";
            // 
            // edNp
            // 
            this.edNp.Location = new System.Drawing.Point(127, 177);
            this.edNp.Name = "edNp";
            this.edNp.Size = new System.Drawing.Size(140, 20);
            this.edNp.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 212);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "Пароль";
            // 
            // edPasswd
            // 
            this.edPasswd.Location = new System.Drawing.Point(127, 209);
            this.edPasswd.MaxLength = 10;
            this.edPasswd.Name = "edPasswd";
            this.edPasswd.Size = new System.Drawing.Size(140, 20);
            this.edPasswd.TabIndex = 13;
            // 
            // btPost
            // 
            this.btPost.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btPost.Location = new System.Drawing.Point(63, 254);
            this.btPost.Name = "btPost";
            this.btPost.Size = new System.Drawing.Size(75, 23);
            this.btPost.TabIndex = 14;
            this.btPost.Text = "Сохранить";
            this.btPost.UseVisualStyleBackColor = true;
            this.btPost.Click += new System.EventHandler(this.btPost_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(156, 254);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 15;
            this.btCancel.Text = "Отменить";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // FMeter
            // 
            this.AcceptButton = this.btPost;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(287, 289);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btPost);
            this.Controls.Add(this.edPasswd);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.edNp);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cbBaud);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.edCallNum);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.edSN);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FMeter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FMeter";
            this.Load += new System.EventHandler(this.FMeter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edSN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edCallNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbBaud;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox edNp;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox edPasswd;
        private System.Windows.Forms.Button btPost;
        private System.Windows.Forms.Button btCancel;
    }
}
