namespace TC65Conf
{
    partial class FTask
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
            this.label2 = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.cbActive = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.edDtLast = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.btPost = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.edStartTime = new System.Windows.Forms.MaskedTextBox();
            this.edStopTime = new System.Windows.Forms.MaskedTextBox();
            this.cbPeriod = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.edIdTask = new System.Windows.Forms.TextBox();
            this.cbDefault = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Код задачи";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Тип";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Items.AddRange(new object[] {
            "Опрос счетчика",
            "Макеты",
            "IEC-104",
            "Прямой порт"});
            this.cbType.Location = new System.Drawing.Point(117, 55);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(129, 21);
            this.cbType.TabIndex = 3;
            // 
            // cbActive
            // 
            this.cbActive.AutoSize = true;
            this.cbActive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbActive.Location = new System.Drawing.Point(17, 94);
            this.cbActive.Name = "cbActive";
            this.cbActive.Size = new System.Drawing.Size(116, 17);
            this.cbActive.TabIndex = 4;
            this.cbActive.Text = "Активная              ";
            this.cbActive.UseVisualStyleBackColor = true;
            this.cbActive.CheckedChanged += new System.EventHandler(this.cbActive_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Время старта";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Время остановки";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 202);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Период (секунды)";
            // 
            // edDtLast
            // 
            this.edDtLast.CustomFormat = "dd/MM/yy HH:mm:ss";
            this.edDtLast.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.edDtLast.Location = new System.Drawing.Point(117, 239);
            this.edDtLast.Name = "edDtLast";
            this.edDtLast.Size = new System.Drawing.Size(129, 20);
            this.edDtLast.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 242);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 26);
            this.label6.TabIndex = 11;
            this.label6.Text = "Дата последнего\r\nстарта";
            // 
            // btPost
            // 
            this.btPost.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btPost.Location = new System.Drawing.Point(63, 287);
            this.btPost.Name = "btPost";
            this.btPost.Size = new System.Drawing.Size(75, 23);
            this.btPost.TabIndex = 13;
            this.btPost.Text = "Сохранить";
            this.btPost.UseVisualStyleBackColor = true;
            this.btPost.Click += new System.EventHandler(this.btPost_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(156, 287);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 14;
            this.btCancel.Text = "Отменить";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // edStartTime
            // 
            this.edStartTime.Location = new System.Drawing.Point(117, 128);
            this.edStartTime.Mask = "00:00";
            this.edStartTime.Name = "edStartTime";
            this.edStartTime.Size = new System.Drawing.Size(37, 20);
            this.edStartTime.TabIndex = 6;
            // 
            // edStopTime
            // 
            this.edStopTime.Location = new System.Drawing.Point(116, 159);
            this.edStopTime.Mask = "00:00";
            this.edStopTime.Name = "edStopTime";
            this.edStopTime.Size = new System.Drawing.Size(38, 20);
            this.edStopTime.TabIndex = 8;
            this.edStopTime.ValidatingType = typeof(System.DateTime);
            // 
            // cbPeriod
            // 
            this.cbPeriod.FormattingEnabled = true;
            this.cbPeriod.Location = new System.Drawing.Point(117, 197);
            this.cbPeriod.Name = "cbPeriod";
            this.cbPeriod.Size = new System.Drawing.Size(128, 21);
            this.cbPeriod.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(169, 131);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "часы:минуты";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(168, 166);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "часы:минуты";
            // 
            // edIdTask
            // 
            this.edIdTask.Location = new System.Drawing.Point(116, 17);
            this.edIdTask.Name = "edIdTask";
            this.edIdTask.Size = new System.Drawing.Size(130, 20);
            this.edIdTask.TabIndex = 18;
            // 
            // cbDefault
            // 
            this.cbDefault.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbDefault.Location = new System.Drawing.Point(141, 94);
            this.cbDefault.Name = "cbDefault";
            this.cbDefault.Size = new System.Drawing.Size(104, 17);
            this.cbDefault.TabIndex = 19;
            this.cbDefault.Text = "По умолчанию           ";
            this.cbDefault.UseVisualStyleBackColor = true;
            // 
            // FTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 322);
            this.Controls.Add(this.cbDefault);
            this.Controls.Add(this.edIdTask);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbPeriod);
            this.Controls.Add(this.edStopTime);
            this.Controls.Add(this.edStartTime);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btPost);
            this.Controls.Add(this.edDtLast);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbActive);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FTask";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FTask";
            this.Load += new System.EventHandler(this.FTask_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.CheckBox cbActive;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker edDtLast;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btPost;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.MaskedTextBox edStartTime;
        private System.Windows.Forms.MaskedTextBox edStopTime;
        private System.Windows.Forms.ComboBox cbPeriod;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox edIdTask;
        private System.Windows.Forms.CheckBox cbDefault;
    }
}
