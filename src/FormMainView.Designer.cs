namespace BackupBiosConfigurationTool
{
    partial class FormMainView
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageE = new System.Windows.Forms.TabPage();
            this.buttonConvertE = new System.Windows.Forms.Button();
            this.comboBoxPartitionSelect = new System.Windows.Forms.ComboBox();
            this.labelPartitionSelect = new System.Windows.Forms.Label();
            this.buttonSelSelectE = new System.Windows.Forms.Button();
            this.textBoxSelFilePathE = new System.Windows.Forms.TextBox();
            this.labelSelSelectE = new System.Windows.Forms.Label();
            this.tabPageB = new System.Windows.Forms.TabPage();
            this.buttonConvertB = new System.Windows.Forms.Button();
            this.buttonSelSelectB = new System.Windows.Forms.Button();
            this.textBoxSelFilePathB = new System.Windows.Forms.TextBox();
            this.labelSelSelectB = new System.Windows.Forms.Label();
            this.labelLog = new System.Windows.Forms.Label();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.tabControlMain.SuspendLayout();
            this.tabPageE.SuspendLayout();
            this.tabPageB.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageE);
            this.tabControlMain.Controls.Add(this.tabPageB);
            this.tabControlMain.Location = new System.Drawing.Point(12, 12);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(497, 194);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabPageE
            // 
            this.tabPageE.Controls.Add(this.buttonConvertE);
            this.tabPageE.Controls.Add(this.comboBoxPartitionSelect);
            this.tabPageE.Controls.Add(this.labelPartitionSelect);
            this.tabPageE.Controls.Add(this.buttonSelSelectE);
            this.tabPageE.Controls.Add(this.textBoxSelFilePathE);
            this.tabPageE.Controls.Add(this.labelSelSelectE);
            this.tabPageE.Location = new System.Drawing.Point(4, 22);
            this.tabPageE.Name = "tabPageE";
            this.tabPageE.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageE.Size = new System.Drawing.Size(489, 168);
            this.tabPageE.TabIndex = 0;
            this.tabPageE.Text = "E-model";
            this.tabPageE.UseVisualStyleBackColor = true;
            // 
            // buttonConvertE
            // 
            this.buttonConvertE.Location = new System.Drawing.Point(399, 121);
            this.buttonConvertE.Name = "buttonConvertE";
            this.buttonConvertE.Size = new System.Drawing.Size(84, 41);
            this.buttonConvertE.TabIndex = 5;
            this.buttonConvertE.Text = "Backup";
            this.buttonConvertE.UseVisualStyleBackColor = true;
            this.buttonConvertE.Click += new System.EventHandler(this.buttonConvertE_Click);
            // 
            // comboBoxPartitionSelect
            // 
            this.comboBoxPartitionSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPartitionSelect.FormattingEnabled = true;
            this.comboBoxPartitionSelect.Items.AddRange(new object[] {
            "Partition#0",
            "Partition#1",
            "Partition#2",
            "Partition#3",
            "Partition#4",
            "Partition#5",
            "Partition#6",
            "Partition#7",
            "Partition#8",
            "Partition#9",
            "Partition#10",
            "Partition#11"});
            this.comboBoxPartitionSelect.Location = new System.Drawing.Point(8, 81);
            this.comboBoxPartitionSelect.Name = "comboBoxPartitionSelect";
            this.comboBoxPartitionSelect.Size = new System.Drawing.Size(385, 20);
            this.comboBoxPartitionSelect.TabIndex = 4;
            this.comboBoxPartitionSelect.SelectedIndexChanged += new System.EventHandler(this.comboBoxPartitionSelect_SelectedIndexChanged);
            // 
            // labelPartitionSelect
            // 
            this.labelPartitionSelect.AutoSize = true;
            this.labelPartitionSelect.Location = new System.Drawing.Point(6, 66);
            this.labelPartitionSelect.Name = "labelPartitionSelect";
            this.labelPartitionSelect.Size = new System.Drawing.Size(48, 12);
            this.labelPartitionSelect.TabIndex = 3;
            this.labelPartitionSelect.Text = "Partition";
            // 
            // buttonSelSelectE
            // 
            this.buttonSelSelectE.Location = new System.Drawing.Point(399, 21);
            this.buttonSelSelectE.Name = "buttonSelSelectE";
            this.buttonSelSelectE.Size = new System.Drawing.Size(84, 19);
            this.buttonSelSelectE.TabIndex = 2;
            this.buttonSelSelectE.Text = "Select";
            this.buttonSelSelectE.UseVisualStyleBackColor = true;
            this.buttonSelSelectE.Click += new System.EventHandler(this.buttonSelSelectE_Click);
            // 
            // textBoxSelFilePathE
            // 
            this.textBoxSelFilePathE.AllowDrop = true;
            this.textBoxSelFilePathE.Location = new System.Drawing.Point(8, 21);
            this.textBoxSelFilePathE.Name = "textBoxSelFilePathE";
            this.textBoxSelFilePathE.Size = new System.Drawing.Size(385, 19);
            this.textBoxSelFilePathE.TabIndex = 1;
            this.textBoxSelFilePathE.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxSelFilePathE_DragDrop);
            this.textBoxSelFilePathE.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxSelFilePathE_DragEnter);
            // 
            // labelSelSelectE
            // 
            this.labelSelSelectE.AutoSize = true;
            this.labelSelSelectE.Location = new System.Drawing.Point(6, 6);
            this.labelSelSelectE.Name = "labelSelSelectE";
            this.labelSelSelectE.Size = new System.Drawing.Size(25, 12);
            this.labelSelSelectE.TabIndex = 0;
            this.labelSelSelectE.Text = "SEL";
            // 
            // tabPageB
            // 
            this.tabPageB.Controls.Add(this.buttonConvertB);
            this.tabPageB.Controls.Add(this.buttonSelSelectB);
            this.tabPageB.Controls.Add(this.textBoxSelFilePathB);
            this.tabPageB.Controls.Add(this.labelSelSelectB);
            this.tabPageB.Location = new System.Drawing.Point(4, 22);
            this.tabPageB.Name = "tabPageB";
            this.tabPageB.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageB.Size = new System.Drawing.Size(489, 168);
            this.tabPageB.TabIndex = 1;
            this.tabPageB.Text = "B-model";
            this.tabPageB.UseVisualStyleBackColor = true;
            // 
            // buttonConvertB
            // 
            this.buttonConvertB.Location = new System.Drawing.Point(399, 121);
            this.buttonConvertB.Name = "buttonConvertB";
            this.buttonConvertB.Size = new System.Drawing.Size(84, 41);
            this.buttonConvertB.TabIndex = 6;
            this.buttonConvertB.Text = "Backup";
            this.buttonConvertB.UseVisualStyleBackColor = true;
            this.buttonConvertB.Click += new System.EventHandler(this.buttonConvertB_Click);
            // 
            // buttonSelSelectB
            // 
            this.buttonSelSelectB.Location = new System.Drawing.Point(399, 21);
            this.buttonSelSelectB.Name = "buttonSelSelectB";
            this.buttonSelSelectB.Size = new System.Drawing.Size(84, 19);
            this.buttonSelSelectB.TabIndex = 3;
            this.buttonSelSelectB.Text = "Select";
            this.buttonSelSelectB.UseVisualStyleBackColor = true;
            this.buttonSelSelectB.Click += new System.EventHandler(this.buttonSelSelectB_Click);
            // 
            // textBoxSelFilePathB
            // 
            this.textBoxSelFilePathB.AllowDrop = true;
            this.textBoxSelFilePathB.Location = new System.Drawing.Point(8, 21);
            this.textBoxSelFilePathB.Name = "textBoxSelFilePathB";
            this.textBoxSelFilePathB.Size = new System.Drawing.Size(385, 19);
            this.textBoxSelFilePathB.TabIndex = 2;
            this.textBoxSelFilePathB.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxSelFilePathB_DragDrop);
            this.textBoxSelFilePathB.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxSelFilePathB_DragEnter);
            // 
            // labelSelSelectB
            // 
            this.labelSelSelectB.AutoSize = true;
            this.labelSelSelectB.Location = new System.Drawing.Point(6, 6);
            this.labelSelSelectB.Name = "labelSelSelectB";
            this.labelSelSelectB.Size = new System.Drawing.Size(25, 12);
            this.labelSelSelectB.TabIndex = 1;
            this.labelSelSelectB.Text = "SEL";
            // 
            // labelLog
            // 
            this.labelLog.AutoSize = true;
            this.labelLog.Location = new System.Drawing.Point(10, 212);
            this.labelLog.Name = "labelLog";
            this.labelLog.Size = new System.Drawing.Size(76, 12);
            this.labelLog.TabIndex = 1;
            this.labelLog.Text = "Operation Log";
            // 
            // textBoxLog
            // 
            this.textBoxLog.Location = new System.Drawing.Point(12, 227);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLog.Size = new System.Drawing.Size(497, 124);
            this.textBoxLog.TabIndex = 2;
            // 
            // FormMainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 363);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.labelLog);
            this.Controls.Add(this.tabControlMain);
            this.Name = "FormMainView";
            this.Load += new System.EventHandler(this.FormMainView_Load);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageE.ResumeLayout(false);
            this.tabPageE.PerformLayout();
            this.tabPageB.ResumeLayout(false);
            this.tabPageB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageE;
        private System.Windows.Forms.Button buttonConvertE;
        private System.Windows.Forms.ComboBox comboBoxPartitionSelect;
        private System.Windows.Forms.Label labelPartitionSelect;
        private System.Windows.Forms.Button buttonSelSelectE;
        private System.Windows.Forms.TextBox textBoxSelFilePathE;
        private System.Windows.Forms.Label labelSelSelectE;
        private System.Windows.Forms.TabPage tabPageB;
        private System.Windows.Forms.Button buttonConvertB;
        private System.Windows.Forms.Button buttonSelSelectB;
        private System.Windows.Forms.TextBox textBoxSelFilePathB;
        private System.Windows.Forms.Label labelSelSelectB;
        private System.Windows.Forms.Label labelLog;
        private System.Windows.Forms.TextBox textBoxLog;
    }
}
