namespace Revit.Archive
{
    partial class Form_AddTQ
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_Insert = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbL = new System.Windows.Forms.RadioButton();
            this.rbH = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbA4 = new System.Windows.Forms.RadioButton();
            this.rbA3 = new System.Windows.Forms.RadioButton();
            this.rbA0 = new System.Windows.Forms.RadioButton();
            this.rbA1 = new System.Windows.Forms.RadioButton();
            this.rbA2 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.comboMultiple2 = new System.Windows.Forms.ComboBox();
            this.comboMultiple1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView_Block = new System.Windows.Forms.TreeView();
            this.dataGridView_Block = new System.Windows.Forms.DataGridView();
            this.Column_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageList_Block = new System.Windows.Forms.ImageList(this.components);
            this.checkBoxDownLoad = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Block)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Insert
            // 
            this.button_Insert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Insert.Location = new System.Drawing.Point(418, 441);
            this.button_Insert.Name = "button_Insert";
            this.button_Insert.Size = new System.Drawing.Size(75, 23);
            this.button_Insert.TabIndex = 0;
            this.button_Insert.Text = "插入";
            this.button_Insert.UseVisualStyleBackColor = true;
            this.button_Insert.Click += new System.EventHandler(this.button_Insert_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.Location = new System.Drawing.Point(512, 441);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.comboMultiple2);
            this.groupBox2.Controls.Add(this.comboMultiple1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(9, 300);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(578, 125);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "图框信息";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rbL);
            this.groupBox4.Controls.Add(this.rbH);
            this.groupBox4.Location = new System.Drawing.Point(404, 29);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(145, 34);
            this.groupBox4.TabIndex = 26;
            this.groupBox4.TabStop = false;
            // 
            // rbL
            // 
            this.rbL.AutoSize = true;
            this.rbL.Location = new System.Drawing.Point(88, 12);
            this.rbL.Name = "rbL";
            this.rbL.Size = new System.Drawing.Size(47, 16);
            this.rbL.TabIndex = 19;
            this.rbL.Text = "立式";
            this.rbL.UseVisualStyleBackColor = true;
            // 
            // rbH
            // 
            this.rbH.AutoSize = true;
            this.rbH.Checked = true;
            this.rbH.Location = new System.Drawing.Point(17, 12);
            this.rbH.Name = "rbH";
            this.rbH.Size = new System.Drawing.Size(47, 16);
            this.rbH.TabIndex = 18;
            this.rbH.TabStop = true;
            this.rbH.Text = "横式";
            this.rbH.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbA4);
            this.groupBox3.Controls.Add(this.rbA3);
            this.groupBox3.Controls.Add(this.rbA0);
            this.groupBox3.Controls.Add(this.rbA1);
            this.groupBox3.Controls.Add(this.rbA2);
            this.groupBox3.Location = new System.Drawing.Point(98, 30);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(202, 34);
            this.groupBox3.TabIndex = 25;
            this.groupBox3.TabStop = false;
            // 
            // rbA4
            // 
            this.rbA4.AutoSize = true;
            this.rbA4.Location = new System.Drawing.Point(165, 12);
            this.rbA4.Name = "rbA4";
            this.rbA4.Size = new System.Drawing.Size(35, 16);
            this.rbA4.TabIndex = 15;
            this.rbA4.Text = "A4";
            this.rbA4.UseVisualStyleBackColor = true;
            // 
            // rbA3
            // 
            this.rbA3.AutoSize = true;
            this.rbA3.Location = new System.Drawing.Point(126, 12);
            this.rbA3.Name = "rbA3";
            this.rbA3.Size = new System.Drawing.Size(35, 16);
            this.rbA3.TabIndex = 15;
            this.rbA3.Text = "A3";
            this.rbA3.UseVisualStyleBackColor = true;
            // 
            // rbA0
            // 
            this.rbA0.AutoSize = true;
            this.rbA0.Checked = true;
            this.rbA0.Location = new System.Drawing.Point(9, 12);
            this.rbA0.Name = "rbA0";
            this.rbA0.Size = new System.Drawing.Size(35, 16);
            this.rbA0.TabIndex = 12;
            this.rbA0.TabStop = true;
            this.rbA0.Text = "A0";
            this.rbA0.UseVisualStyleBackColor = true;
            // 
            // rbA1
            // 
            this.rbA1.AutoSize = true;
            this.rbA1.Location = new System.Drawing.Point(48, 12);
            this.rbA1.Name = "rbA1";
            this.rbA1.Size = new System.Drawing.Size(35, 16);
            this.rbA1.TabIndex = 13;
            this.rbA1.Text = "A1";
            this.rbA1.UseVisualStyleBackColor = true;
            // 
            // rbA2
            // 
            this.rbA2.AutoSize = true;
            this.rbA2.Location = new System.Drawing.Point(89, 12);
            this.rbA2.Name = "rbA2";
            this.rbA2.Size = new System.Drawing.Size(35, 16);
            this.rbA2.TabIndex = 14;
            this.rbA2.Text = "A2";
            this.rbA2.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(188, 77);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(22, 24);
            this.label6.TabIndex = 21;
            this.label6.Text = "+";
            // 
            // comboMultiple2
            // 
            this.comboMultiple2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMultiple2.FormattingEnabled = true;
            this.comboMultiple2.Items.AddRange(new object[] {
            "0",
            "1/8",
            "2/8",
            "3/8",
            "4/8",
            "5/8",
            "6/8",
            "7/8"});
            this.comboMultiple2.Location = new System.Drawing.Point(210, 80);
            this.comboMultiple2.Name = "comboMultiple2";
            this.comboMultiple2.Size = new System.Drawing.Size(90, 20);
            this.comboMultiple2.TabIndex = 19;
            // 
            // comboMultiple1
            // 
            this.comboMultiple1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMultiple1.FormattingEnabled = true;
            this.comboMultiple1.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.comboMultiple1.Location = new System.Drawing.Point(98, 80);
            this.comboMultiple1.Name = "comboMultiple1";
            this.comboMultiple1.Size = new System.Drawing.Size(90, 20);
            this.comboMultiple1.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(334, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "图框样式";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "图纸加长";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "图幅类型";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.splitContainer1);
            this.groupBox1.Location = new System.Drawing.Point(9, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(578, 279);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "图签信息";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 17);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView_Block);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView_Block);
            this.splitContainer1.Size = new System.Drawing.Size(572, 259);
            this.splitContainer1.SplitterDistance = 238;
            this.splitContainer1.TabIndex = 4;
            // 
            // treeView_Block
            // 
            this.treeView_Block.AllowDrop = true;
            this.treeView_Block.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Block.Location = new System.Drawing.Point(0, 0);
            this.treeView_Block.Name = "treeView_Block";
            this.treeView_Block.Size = new System.Drawing.Size(238, 259);
            this.treeView_Block.TabIndex = 3;
            this.treeView_Block.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_Block_NodeMouseClick);
            this.treeView_Block.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_Block_MouseDown);
            // 
            // dataGridView_Block
            // 
            this.dataGridView_Block.AllowDrop = true;
            this.dataGridView_Block.AllowUserToAddRows = false;
            this.dataGridView_Block.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Block.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Name});
            this.dataGridView_Block.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Block.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Block.MultiSelect = false;
            this.dataGridView_Block.Name = "dataGridView_Block";
            this.dataGridView_Block.RowHeadersVisible = false;
            this.dataGridView_Block.RowTemplate.Height = 23;
            this.dataGridView_Block.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Block.Size = new System.Drawing.Size(330, 259);
            this.dataGridView_Block.TabIndex = 4;
            this.dataGridView_Block.SelectionChanged += new System.EventHandler(this.dataGridView_Block_SelectionChanged);
            // 
            // Column_Name
            // 
            this.Column_Name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Name.DataPropertyName = "Name";
            this.Column_Name.HeaderText = "名称";
            this.Column_Name.Name = "Column_Name";
            this.Column_Name.ReadOnly = true;
            // 
            // imageList_Block
            // 
            this.imageList_Block.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList_Block.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_Block.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // checkBoxDownLoad
            // 
            this.checkBoxDownLoad.AutoSize = true;
            this.checkBoxDownLoad.Checked = true;
            this.checkBoxDownLoad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDownLoad.Location = new System.Drawing.Point(12, 445);
            this.checkBoxDownLoad.Name = "checkBoxDownLoad";
            this.checkBoxDownLoad.Size = new System.Drawing.Size(216, 16);
            this.checkBoxDownLoad.TabIndex = 6;
            this.checkBoxDownLoad.Text = "是否从服务器下载该图签的最新版本";
            this.checkBoxDownLoad.UseVisualStyleBackColor = true;
            // 
            // Form_AddTQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 476);
            this.Controls.Add(this.checkBoxDownLoad);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Insert);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddTQ";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "创建图签";
            this.Load += new System.EventHandler(this.Form_AddTQ_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Block)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button button_Insert;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton rbL;
        private System.Windows.Forms.RadioButton rbH;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbA4;
        private System.Windows.Forms.RadioButton rbA3;
        private System.Windows.Forms.RadioButton rbA0;
        private System.Windows.Forms.RadioButton rbA1;
        private System.Windows.Forms.RadioButton rbA2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboMultiple2;
        private System.Windows.Forms.ComboBox comboMultiple1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView_Block;
        private System.Windows.Forms.DataGridView dataGridView_Block;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Name;
        private System.Windows.Forms.ImageList imageList_Block;
        private System.Windows.Forms.CheckBox checkBoxDownLoad;
    }
}
