namespace TC65Conf
{
	partial class DataView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataView));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.grAu = new System.Windows.Forms.DataGridView();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.grGr = new System.Windows.Forms.DataGridView();
			this.dtDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.indDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.drDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.valDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.rcodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.dataSet1 = new System.Data.DataSet();
			this.dtAuDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.drAuDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.zn1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.zn2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.zn3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.zn4DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grAu)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grGr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.grAu);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(10, 10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(617, 148);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Авточтения";
			// 
			// grAu
			// 
			this.grAu.AllowUserToAddRows = false;
			this.grAu.AllowUserToDeleteRows = false;
			this.grAu.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.grAu.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
			this.grAu.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grAu.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dtAuDataGridViewTextBoxColumn,
            this.drAuDataGridViewTextBoxColumn,
            this.zn1DataGridViewTextBoxColumn,
            this.zn2DataGridViewTextBoxColumn,
            this.zn3DataGridViewTextBoxColumn,
            this.zn4DataGridViewTextBoxColumn,
            this.tbDataGridViewTextBoxColumn});
			this.grAu.DataMember = "d_gr";
			this.grAu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grAu.Location = new System.Drawing.Point(3, 16);
			this.grAu.Name = "grAu";
			this.grAu.ReadOnly = true;
			this.grAu.RowHeadersWidth = 22;
			this.grAu.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grAu.Size = new System.Drawing.Size(611, 129);
			this.grAu.TabIndex = 6;
			this.grAu.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grAu_CellFormatting);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.grGr);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(10, 169);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(617, 305);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "График нагрузки";
			// 
			// grGr
			// 
			this.grGr.AllowUserToAddRows = false;
			this.grGr.AllowUserToDeleteRows = false;
			this.grGr.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.grGr.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
			this.grGr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grGr.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dtDataGridViewTextBoxColumn,
            this.indDataGridViewTextBoxColumn,
            this.drDataGridViewTextBoxColumn,
            this.valDataGridViewTextBoxColumn,
            this.rcodeDataGridViewTextBoxColumn});
			this.grGr.DataMember = "d_gr";
			this.grGr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grGr.Location = new System.Drawing.Point(3, 16);
			this.grGr.Name = "grGr";
			this.grGr.ReadOnly = true;
			this.grGr.RowHeadersWidth = 22;
			this.grGr.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grGr.Size = new System.Drawing.Size(611, 286);
			this.grGr.TabIndex = 5;
			this.grGr.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grGr_CellFormatting);
			// 
			// dtDataGridViewTextBoxColumn
			// 
			this.dtDataGridViewTextBoxColumn.DataPropertyName = "dt";
			this.dtDataGridViewTextBoxColumn.HeaderText = "Дата";
			this.dtDataGridViewTextBoxColumn.Name = "dtDataGridViewTextBoxColumn";
			this.dtDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// indDataGridViewTextBoxColumn
			// 
			this.indDataGridViewTextBoxColumn.DataPropertyName = "ind";
			this.indDataGridViewTextBoxColumn.HeaderText = "Номер";
			this.indDataGridViewTextBoxColumn.Name = "indDataGridViewTextBoxColumn";
			this.indDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// drDataGridViewTextBoxColumn
			// 
			this.drDataGridViewTextBoxColumn.DataPropertyName = "dr";
			this.drDataGridViewTextBoxColumn.HeaderText = "Направление";
			this.drDataGridViewTextBoxColumn.Name = "drDataGridViewTextBoxColumn";
			this.drDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// valDataGridViewTextBoxColumn
			// 
			this.valDataGridViewTextBoxColumn.DataPropertyName = "val";
			this.valDataGridViewTextBoxColumn.HeaderText = "Значение";
			this.valDataGridViewTextBoxColumn.Name = "valDataGridViewTextBoxColumn";
			this.valDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// rcodeDataGridViewTextBoxColumn
			// 
			this.rcodeDataGridViewTextBoxColumn.DataPropertyName = "rcode";
			this.rcodeDataGridViewTextBoxColumn.HeaderText = "Код качества";
			this.rcodeDataGridViewTextBoxColumn.Name = "rcodeDataGridViewTextBoxColumn";
			this.rcodeDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(10, 158);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(617, 11);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			// 
			// dtAuDataGridViewTextBoxColumn
			// 
			this.dtAuDataGridViewTextBoxColumn.DataPropertyName = "dt";
			this.dtAuDataGridViewTextBoxColumn.HeaderText = "Дата";
			this.dtAuDataGridViewTextBoxColumn.Name = "dtAuDataGridViewTextBoxColumn";
			this.dtAuDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// drAuDataGridViewTextBoxColumn
			// 
			this.drAuDataGridViewTextBoxColumn.DataPropertyName = "dr";
			this.drAuDataGridViewTextBoxColumn.HeaderText = "Направление";
			this.drAuDataGridViewTextBoxColumn.Name = "drAuDataGridViewTextBoxColumn";
			this.drAuDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// zn1DataGridViewTextBoxColumn
			// 
			this.zn1DataGridViewTextBoxColumn.DataPropertyName = "zn1";
			this.zn1DataGridViewTextBoxColumn.HeaderText = "Значение";
			this.zn1DataGridViewTextBoxColumn.Name = "zn1DataGridViewTextBoxColumn";
			this.zn1DataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// zn2DataGridViewTextBoxColumn
			// 
			this.zn2DataGridViewTextBoxColumn.DataPropertyName = "zn2";
			this.zn2DataGridViewTextBoxColumn.HeaderText = "Зона 1";
			this.zn2DataGridViewTextBoxColumn.Name = "zn2DataGridViewTextBoxColumn";
			this.zn2DataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// zn3DataGridViewTextBoxColumn
			// 
			this.zn3DataGridViewTextBoxColumn.DataPropertyName = "zn3";
			this.zn3DataGridViewTextBoxColumn.HeaderText = "Зона 2";
			this.zn3DataGridViewTextBoxColumn.Name = "zn3DataGridViewTextBoxColumn";
			this.zn3DataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// zn4DataGridViewTextBoxColumn
			// 
			this.zn4DataGridViewTextBoxColumn.DataPropertyName = "zn4";
			this.zn4DataGridViewTextBoxColumn.HeaderText = "Зона 3";
			this.zn4DataGridViewTextBoxColumn.Name = "zn4DataGridViewTextBoxColumn";
			this.zn4DataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// tbDataGridViewTextBoxColumn
			// 
			this.tbDataGridViewTextBoxColumn.DataPropertyName = "tb";
			this.tbDataGridViewTextBoxColumn.HeaderText = "Тип";
			this.tbDataGridViewTextBoxColumn.Name = "tbDataGridViewTextBoxColumn";
			this.tbDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// DataView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(637, 484);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DataView";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grAu)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grGr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.DataGridView grGr;
		private System.Windows.Forms.DataGridViewTextBoxColumn dtDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn indDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn drDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn valDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn rcodeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridView grAu;
		private System.Data.DataSet dataSet1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dtAuDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn drAuDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn zn1DataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn zn2DataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn zn3DataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn zn4DataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbDataGridViewTextBoxColumn;
	}
}
