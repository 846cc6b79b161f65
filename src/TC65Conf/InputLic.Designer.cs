namespace TC65Conf
{
    partial class InputLic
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
            this.edKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edLic = new System.Windows.Forms.TextBox();
            this.btPost = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Пользовательский код (отправьте его разработчику)";
            // 
            // edKey
            // 
            this.edKey.Location = new System.Drawing.Point(17, 32);
            this.edKey.Multiline = true;
            this.edKey.Name = "edKey";
            this.edKey.ReadOnly = true;
            this.edKey.Size = new System.Drawing.Size(420, 50);
            this.edKey.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Лицензия";
            // 
            // edLic
            // 
            this.edLic.Location = new System.Drawing.Point(17, 112);
            this.edLic.Multiline = true;
            this.edLic.Name = "edLic";
            this.edLic.Size = new System.Drawing.Size(420, 50);
            this.edLic.TabIndex = 3;
            // 
            // btPost
            // 
            this.btPost.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btPost.Location = new System.Drawing.Point(143, 177);
            this.btPost.Name = "btPost";
            this.btPost.Size = new System.Drawing.Size(75, 23);
            this.btPost.TabIndex = 4;
            this.btPost.Text = "OK";
            this.btPost.UseVisualStyleBackColor = true;
            this.btPost.Click += new System.EventHandler(this.btPost_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(236, 177);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Отменить";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // InputLic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(454, 212);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btPost);
            this.Controls.Add(this.edLic);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.edKey);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "InputLic";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ввод лицензии";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox edKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edLic;
        private System.Windows.Forms.Button btPost;
        private System.Windows.Forms.Button btCancel;
    }
}
