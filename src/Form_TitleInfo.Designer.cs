using System;
using System.Windows.Forms;

namespace Revit.Archive
{
    public class Form_TitleInfo : Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public PlottingDrawInfoView returnView = null;

        public bool isUpdateProjectPar = false;

        public Form_TitleInfo()
        {
            InitializeComponent();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            PlottingDrawInfoView pdiv = new PlottingDrawInfoView();
            pdiv.ProjectName = txtXMMC.Text.Trim();
            pdiv.DrawNumber = txtTH.Text.Trim();
            pdiv.DrawName = txtTM.Text.Trim();
            pdiv.ContractNumber = txtHTH.Text.Trim();
            pdiv.Phase = txtJD.Text.Trim();
            pdiv.DesignSpeciality = txtZY.Text.Trim();
            pdiv.Proportion = txtBL.Text.Trim();
            pdiv.DesignUser = txtSJ_SM.Text.Trim();
            pdiv.DesignDate = dtpSJRQ.Value.ToString("yyyy年MM月");
            pdiv.SignDate = dtpQDRQ.Value.ToString("yyyy年MM月");
            pdiv.ZhiTu = txtZT_SM.Text.Trim();
            pdiv.ZYFZR = txtZYFZR_SM.Text.Trim();
            pdiv.JiaoDui = txtJD_SM.Text.Trim();
            pdiv.ShenHe = txtSH_SM.Text.Trim();
            pdiv.ShenDing = txtSD_SM.Text.Trim();
            pdiv.XMZFZR = txtXMZFZR.Text.Trim();
            pdiv.XMZG = txtXMZG_SM.Text.Trim();
            pdiv.XMFZR = txtXMFZR_SM.Text.Trim();
            pdiv.JSZFZR = txtJSZFZR_SM.Text.Trim();
            pdiv.SumPageNum = txtZC_ZG.Text.Trim();
            pdiv.IndexPageNum = txtZC_SX.Text.Trim();
            pdiv.ConstructionName = txtJSDW.Text.Trim();
            pdiv.HQR1 = txtHQR1.Text.Trim();
            pdiv.ZY1 = txtZY1.Text.Trim();
            pdiv.HQR2 = txtHQR2.Text.Trim();
            pdiv.ZY2 = txtZY2.Text.Trim();
            pdiv.HQR3 = txtHQR3.Text.Trim();
            pdiv.ZY3 = txtZY3.Text.Trim();
            pdiv.HQR4 = txtHQR4.Text.Trim();
            pdiv.ZY4 = txtZY4.Text.Trim();
            pdiv.HQR5 = txtHQR5.Text.Trim();
            pdiv.ZY5 = txtZY5.Text.Trim();
            pdiv.HQR6 = txtHQR6.Text.Trim();
            pdiv.ZY6 = txtZY6.Text.Trim();
            pdiv.HQR7 = txtHQR7.Text.Trim();
            pdiv.ZY7 = txtZY7.Text.Trim();
            pdiv.CreationDate = DateTime.Now;
            pdiv.Version = "V3.0";
            returnView = pdiv;
            this.DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtXMMC_TextChanged(object sender, EventArgs e)
        {
            isUpdateProjectPar = true;
        }

        private void txtXMZG_SM_TextChanged(object sender, EventArgs e)
        {
            isUpdateProjectPar = true;
        }

        private void txtXMZFZR_TextChanged(object sender, EventArgs e)
        {
            isUpdateProjectPar = true;
        }

        private void txtJSDW_TextChanged(object sender, EventArgs e)
        {
            isUpdateProjectPar = true;
        }

        public void initView(PlottingDrawInfoView pdiv)
        {
            try
            {
                if (pdiv==null)
                    return;
                txtXMMC.Text = pdiv.ProjectName;
                txtTM.Text = pdiv.DrawName;
                txtTH.Text = pdiv.DrawNumber;
                txtSD_SM.Text = pdiv.ShenDing;
                txtSH_SM.Text = pdiv.ShenHe;
                txtJD_SM.Text = pdiv.JiaoDui;
                txtSJ_SM.Text = pdiv.DesignUser;
                dtpSJRQ.Text = pdiv.DesignDate;
                txtZY.Text = pdiv.DesignSpeciality;
                txtZYFZR_SM.Text = pdiv.ZYFZR;
                txtXMZG_SM.Text = pdiv.XMZG;
                txtXMFZR_SM.Text = pdiv.XMFZR;
                txtXMZFZR.Text = pdiv.XMZFZR;
                txtJSZFZR_SM.Text = pdiv.JSZFZR;
                txtZC_ZG.Text = pdiv.SumPageNum;
                txtZC_SX.Text = pdiv.IndexPageNum;
                txtHTH.Text = pdiv.ContractNumber;
                txtJD.Text = pdiv.Phase;
                dtpQDRQ.Text = pdiv.SignDate;
                txtJSDW.Text = pdiv.ConstructionName;
                txtZT_SM.Text = pdiv.ZhiTu;
                txtBL.Text = pdiv.Proportion;
                // Filling the boxes raised their TextChanged; only the user's edits count.
                isUpdateProjectPar = false;
            }
            catch (Exception ee)
            {
                BaseHelper.ShowMessage("初始化图签信息出错",ee);
            }    
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.dtpSJRQ = new System.Windows.Forms.DateTimePicker();
            this.dtpQDRQ = new System.Windows.Forms.DateTimePicker();
            this.txtJSDW = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtHQR7 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtZY7 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtJSZFZR_SM = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtHQR6 = new System.Windows.Forms.TextBox();
            this.label136 = new System.Windows.Forms.Label();
            this.txtHQR5 = new System.Windows.Forms.TextBox();
            this.label133 = new System.Windows.Forms.Label();
            this.txtHQR4 = new System.Windows.Forms.TextBox();
            this.label130 = new System.Windows.Forms.Label();
            this.txtHQR3 = new System.Windows.Forms.TextBox();
            this.label127 = new System.Windows.Forms.Label();
            this.txtHQR2 = new System.Windows.Forms.TextBox();
            this.label124 = new System.Windows.Forms.Label();
            this.txtHQR1 = new System.Windows.Forms.TextBox();
            this.label121 = new System.Windows.Forms.Label();
            this.txtZC_SX = new System.Windows.Forms.TextBox();
            this.label118 = new System.Windows.Forms.Label();
            this.txtZYFZR_SM = new System.Windows.Forms.TextBox();
            this.label115 = new System.Windows.Forms.Label();
            this.txtBL = new System.Windows.Forms.TextBox();
            this.label112 = new System.Windows.Forms.Label();
            this.txtJD = new System.Windows.Forms.TextBox();
            this.label109 = new System.Windows.Forms.Label();
            this.txtZY6 = new System.Windows.Forms.TextBox();
            this.label135 = new System.Windows.Forms.Label();
            this.txtZY5 = new System.Windows.Forms.TextBox();
            this.label132 = new System.Windows.Forms.Label();
            this.txtZY4 = new System.Windows.Forms.TextBox();
            this.label129 = new System.Windows.Forms.Label();
            this.txtZY3 = new System.Windows.Forms.TextBox();
            this.label126 = new System.Windows.Forms.Label();
            this.txtZY2 = new System.Windows.Forms.TextBox();
            this.label123 = new System.Windows.Forms.Label();
            this.txtZY1 = new System.Windows.Forms.TextBox();
            this.label120 = new System.Windows.Forms.Label();
            this.txtZC_ZG = new System.Windows.Forms.TextBox();
            this.label117 = new System.Windows.Forms.Label();
            this.txtZY = new System.Windows.Forms.TextBox();
            this.label114 = new System.Windows.Forms.Label();
            this.txtZT_SM = new System.Windows.Forms.TextBox();
            this.label111 = new System.Windows.Forms.Label();
            this.txtHTH = new System.Windows.Forms.TextBox();
            this.label108 = new System.Windows.Forms.Label();
            this.txtXMZFZR = new System.Windows.Forms.TextBox();
            this.label134 = new System.Windows.Forms.Label();
            this.txtXMFZR_SM = new System.Windows.Forms.TextBox();
            this.label131 = new System.Windows.Forms.Label();
            this.txtXMZG_SM = new System.Windows.Forms.TextBox();
            this.label128 = new System.Windows.Forms.Label();
            this.txtSD_SM = new System.Windows.Forms.TextBox();
            this.label125 = new System.Windows.Forms.Label();
            this.txtSH_SM = new System.Windows.Forms.TextBox();
            this.label122 = new System.Windows.Forms.Label();
            this.txtJD_SM = new System.Windows.Forms.TextBox();
            this.label119 = new System.Windows.Forms.Label();
            this.label116 = new System.Windows.Forms.Label();
            this.label113 = new System.Windows.Forms.Label();
            this.txtSJ_SM = new System.Windows.Forms.TextBox();
            this.label110 = new System.Windows.Forms.Label();
            this.txtTH = new System.Windows.Forms.TextBox();
            this.label107 = new System.Windows.Forms.Label();
            this.txtTM = new System.Windows.Forms.TextBox();
            this.label104 = new System.Windows.Forms.Label();
            this.txtXMMC = new System.Windows.Forms.TextBox();
            this.label101 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(576, 429);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.Location = new System.Drawing.Point(684, 429);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // dtpSJRQ
            // 
            this.dtpSJRQ.CustomFormat = "yyyy年MM月";
            this.dtpSJRQ.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpSJRQ.Location = new System.Drawing.Point(91, 130);
            this.dtpSJRQ.Name = "dtpSJRQ";
            this.dtpSJRQ.Size = new System.Drawing.Size(166, 21);
            this.dtpSJRQ.TabIndex = 182;
            // 
            // dtpQDRQ
            // 
            this.dtpQDRQ.CustomFormat = "yyyy年MM月";
            this.dtpQDRQ.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpQDRQ.Location = new System.Drawing.Point(91, 160);
            this.dtpQDRQ.Name = "dtpQDRQ";
            this.dtpQDRQ.Size = new System.Drawing.Size(166, 21);
            this.dtpQDRQ.TabIndex = 181;
            // 
            // txtJSDW
            // 
            this.txtJSDW.Location = new System.Drawing.Point(91, 400);
            this.txtJSDW.Name = "txtJSDW";
            this.txtJSDW.Size = new System.Drawing.Size(671, 21);
            this.txtJSDW.TabIndex = 180;
            this.txtJSDW.TextChanged += new System.EventHandler(this.txtJSDW_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(520, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 179;
            this.label4.Text = "专业负责人";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(269, 130);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 178;
            this.label5.Text = "专业";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHQR7
            // 
            this.txtHQR7.Location = new System.Drawing.Point(596, 370);
            this.txtHQR7.Name = "txtHQR7";
            this.txtHQR7.Size = new System.Drawing.Size(166, 21);
            this.txtHQR7.TabIndex = 177;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(520, 370);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 176;
            this.label2.Text = "会签人";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY7
            // 
            this.txtZY7.Location = new System.Drawing.Point(345, 370);
            this.txtZY7.Name = "txtZY7";
            this.txtZY7.Size = new System.Drawing.Size(166, 21);
            this.txtZY7.TabIndex = 175;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(269, 370);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 174;
            this.label3.Text = "会签专业";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtJSZFZR_SM
            // 
            this.txtJSZFZR_SM.Location = new System.Drawing.Point(91, 370);
            this.txtJSZFZR_SM.Name = "txtJSZFZR_SM";
            this.txtJSZFZR_SM.Size = new System.Drawing.Size(166, 21);
            this.txtJSZFZR_SM.TabIndex = 173;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 130);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 172;
            this.label1.Text = "设计日期";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHQR6
            // 
            this.txtHQR6.Location = new System.Drawing.Point(596, 340);
            this.txtHQR6.Name = "txtHQR6";
            this.txtHQR6.Size = new System.Drawing.Size(166, 21);
            this.txtHQR6.TabIndex = 171;
            // 
            // label136
            // 
            this.label136.AutoSize = true;
            this.label136.Location = new System.Drawing.Point(520, 340);
            this.label136.Name = "label136";
            this.label136.Size = new System.Drawing.Size(41, 12);
            this.label136.TabIndex = 170;
            this.label136.Text = "会签人";
            this.label136.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHQR5
            // 
            this.txtHQR5.Location = new System.Drawing.Point(596, 310);
            this.txtHQR5.Name = "txtHQR5";
            this.txtHQR5.Size = new System.Drawing.Size(166, 21);
            this.txtHQR5.TabIndex = 169;
            // 
            // label133
            // 
            this.label133.AutoSize = true;
            this.label133.Location = new System.Drawing.Point(520, 310);
            this.label133.Name = "label133";
            this.label133.Size = new System.Drawing.Size(41, 12);
            this.label133.TabIndex = 168;
            this.label133.Text = "会签人";
            this.label133.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHQR4
            // 
            this.txtHQR4.Location = new System.Drawing.Point(596, 280);
            this.txtHQR4.Name = "txtHQR4";
            this.txtHQR4.Size = new System.Drawing.Size(166, 21);
            this.txtHQR4.TabIndex = 167;
            // 
            // label130
            // 
            this.label130.AutoSize = true;
            this.label130.Location = new System.Drawing.Point(520, 280);
            this.label130.Name = "label130";
            this.label130.Size = new System.Drawing.Size(41, 12);
            this.label130.TabIndex = 166;
            this.label130.Text = "会签人";
            this.label130.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHQR3
            // 
            this.txtHQR3.Location = new System.Drawing.Point(596, 250);
            this.txtHQR3.Name = "txtHQR3";
            this.txtHQR3.Size = new System.Drawing.Size(166, 21);
            this.txtHQR3.TabIndex = 165;
            // 
            // label127
            // 
            this.label127.AutoSize = true;
            this.label127.Location = new System.Drawing.Point(520, 250);
            this.label127.Name = "label127";
            this.label127.Size = new System.Drawing.Size(41, 12);
            this.label127.TabIndex = 164;
            this.label127.Text = "会签人";
            this.label127.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHQR2
            // 
            this.txtHQR2.Location = new System.Drawing.Point(596, 220);
            this.txtHQR2.Name = "txtHQR2";
            this.txtHQR2.Size = new System.Drawing.Size(166, 21);
            this.txtHQR2.TabIndex = 163;
            // 
            // label124
            // 
            this.label124.AutoSize = true;
            this.label124.Location = new System.Drawing.Point(520, 220);
            this.label124.Name = "label124";
            this.label124.Size = new System.Drawing.Size(41, 12);
            this.label124.TabIndex = 162;
            this.label124.Text = "会签人";
            this.label124.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHQR1
            // 
            this.txtHQR1.Location = new System.Drawing.Point(596, 190);
            this.txtHQR1.Name = "txtHQR1";
            this.txtHQR1.Size = new System.Drawing.Size(166, 21);
            this.txtHQR1.TabIndex = 161;
            // 
            // label121
            // 
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(520, 190);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(41, 12);
            this.label121.TabIndex = 160;
            this.label121.Text = "会签人";
            this.label121.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZC_SX
            // 
            this.txtZC_SX.Location = new System.Drawing.Point(596, 160);
            this.txtZC_SX.Name = "txtZC_SX";
            this.txtZC_SX.Size = new System.Drawing.Size(166, 21);
            this.txtZC_SX.TabIndex = 159;
            // 
            // label118
            // 
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(520, 160);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(53, 12);
            this.label118.TabIndex = 158;
            this.label118.Text = "顺序张次";
            this.label118.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZYFZR_SM
            // 
            this.txtZYFZR_SM.Location = new System.Drawing.Point(596, 130);
            this.txtZYFZR_SM.Name = "txtZYFZR_SM";
            this.txtZYFZR_SM.Size = new System.Drawing.Size(166, 21);
            this.txtZYFZR_SM.TabIndex = 157;
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Location = new System.Drawing.Point(15, 250);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(29, 12);
            this.label115.TabIndex = 156;
            this.label115.Text = "审定";
            this.label115.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtBL
            // 
            this.txtBL.Location = new System.Drawing.Point(596, 100);
            this.txtBL.Name = "txtBL";
            this.txtBL.Size = new System.Drawing.Size(166, 21);
            this.txtBL.TabIndex = 155;
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(520, 100);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(29, 12);
            this.label112.TabIndex = 154;
            this.label112.Text = "比例";
            this.label112.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtJD
            // 
            this.txtJD.Location = new System.Drawing.Point(596, 70);
            this.txtJD.Name = "txtJD";
            this.txtJD.Size = new System.Drawing.Size(166, 21);
            this.txtJD.TabIndex = 153;
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Location = new System.Drawing.Point(520, 70);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(29, 12);
            this.label109.TabIndex = 152;
            this.label109.Text = "阶段";
            this.label109.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY6
            // 
            this.txtZY6.Location = new System.Drawing.Point(345, 340);
            this.txtZY6.Name = "txtZY6";
            this.txtZY6.Size = new System.Drawing.Size(166, 21);
            this.txtZY6.TabIndex = 151;
            // 
            // label135
            // 
            this.label135.AutoSize = true;
            this.label135.Location = new System.Drawing.Point(269, 340);
            this.label135.Name = "label135";
            this.label135.Size = new System.Drawing.Size(53, 12);
            this.label135.TabIndex = 150;
            this.label135.Text = "会签专业";
            this.label135.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY5
            // 
            this.txtZY5.Location = new System.Drawing.Point(345, 310);
            this.txtZY5.Name = "txtZY5";
            this.txtZY5.Size = new System.Drawing.Size(166, 21);
            this.txtZY5.TabIndex = 149;
            // 
            // label132
            // 
            this.label132.AutoSize = true;
            this.label132.Location = new System.Drawing.Point(269, 310);
            this.label132.Name = "label132";
            this.label132.Size = new System.Drawing.Size(53, 12);
            this.label132.TabIndex = 148;
            this.label132.Text = "会签专业";
            this.label132.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY4
            // 
            this.txtZY4.Location = new System.Drawing.Point(345, 280);
            this.txtZY4.Name = "txtZY4";
            this.txtZY4.Size = new System.Drawing.Size(166, 21);
            this.txtZY4.TabIndex = 147;
            // 
            // label129
            // 
            this.label129.AutoSize = true;
            this.label129.Location = new System.Drawing.Point(269, 280);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(53, 12);
            this.label129.TabIndex = 146;
            this.label129.Text = "会签专业";
            this.label129.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY3
            // 
            this.txtZY3.Location = new System.Drawing.Point(345, 250);
            this.txtZY3.Name = "txtZY3";
            this.txtZY3.Size = new System.Drawing.Size(166, 21);
            this.txtZY3.TabIndex = 145;
            // 
            // label126
            // 
            this.label126.AutoSize = true;
            this.label126.Location = new System.Drawing.Point(269, 250);
            this.label126.Name = "label126";
            this.label126.Size = new System.Drawing.Size(53, 12);
            this.label126.TabIndex = 144;
            this.label126.Text = "会签专业";
            this.label126.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY2
            // 
            this.txtZY2.Location = new System.Drawing.Point(345, 220);
            this.txtZY2.Name = "txtZY2";
            this.txtZY2.Size = new System.Drawing.Size(166, 21);
            this.txtZY2.TabIndex = 143;
            // 
            // label123
            // 
            this.label123.AutoSize = true;
            this.label123.Location = new System.Drawing.Point(269, 220);
            this.label123.Name = "label123";
            this.label123.Size = new System.Drawing.Size(53, 12);
            this.label123.TabIndex = 142;
            this.label123.Text = "会签专业";
            this.label123.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY1
            // 
            this.txtZY1.Location = new System.Drawing.Point(345, 190);
            this.txtZY1.Name = "txtZY1";
            this.txtZY1.Size = new System.Drawing.Size(166, 21);
            this.txtZY1.TabIndex = 141;
            // 
            // label120
            // 
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(269, 190);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(53, 12);
            this.label120.TabIndex = 140;
            this.label120.Text = "会签专业";
            this.label120.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZC_ZG
            // 
            this.txtZC_ZG.Location = new System.Drawing.Point(345, 160);
            this.txtZC_ZG.Name = "txtZC_ZG";
            this.txtZC_ZG.Size = new System.Drawing.Size(166, 21);
            this.txtZC_ZG.TabIndex = 139;
            // 
            // label117
            // 
            this.label117.AutoSize = true;
            this.label117.Location = new System.Drawing.Point(269, 160);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(53, 12);
            this.label117.TabIndex = 138;
            this.label117.Text = "总共张次";
            this.label117.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZY
            // 
            this.txtZY.Location = new System.Drawing.Point(345, 130);
            this.txtZY.Name = "txtZY";
            this.txtZY.Size = new System.Drawing.Size(166, 21);
            this.txtZY.TabIndex = 137;
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Location = new System.Drawing.Point(15, 220);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(29, 12);
            this.label114.TabIndex = 136;
            this.label114.Text = "审核";
            this.label114.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtZT_SM
            // 
            this.txtZT_SM.Location = new System.Drawing.Point(345, 100);
            this.txtZT_SM.Name = "txtZT_SM";
            this.txtZT_SM.Size = new System.Drawing.Size(166, 21);
            this.txtZT_SM.TabIndex = 135;
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Location = new System.Drawing.Point(269, 100);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(29, 12);
            this.label111.TabIndex = 134;
            this.label111.Text = "制图";
            this.label111.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtHTH
            // 
            this.txtHTH.Location = new System.Drawing.Point(345, 70);
            this.txtHTH.Name = "txtHTH";
            this.txtHTH.Size = new System.Drawing.Size(166, 21);
            this.txtHTH.TabIndex = 133;
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Location = new System.Drawing.Point(269, 70);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(41, 12);
            this.label108.TabIndex = 132;
            this.label108.Text = "合同号";
            this.label108.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtXMZFZR
            // 
            this.txtXMZFZR.Location = new System.Drawing.Point(91, 340);
            this.txtXMZFZR.Name = "txtXMZFZR";
            this.txtXMZFZR.Size = new System.Drawing.Size(166, 21);
            this.txtXMZFZR.TabIndex = 131;
            this.txtXMZFZR.TextChanged += new System.EventHandler(this.txtXMZFZR_TextChanged);
            // 
            // label134
            // 
            this.label134.AutoSize = true;
            this.label134.Location = new System.Drawing.Point(15, 400);
            this.label134.Name = "label134";
            this.label134.Size = new System.Drawing.Size(53, 12);
            this.label134.TabIndex = 130;
            this.label134.Text = "建设单位";
            this.label134.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtXMFZR_SM
            // 
            this.txtXMFZR_SM.Location = new System.Drawing.Point(91, 310);
            this.txtXMFZR_SM.Name = "txtXMFZR_SM";
            this.txtXMFZR_SM.Size = new System.Drawing.Size(166, 21);
            this.txtXMFZR_SM.TabIndex = 129;
            // 
            // label131
            // 
            this.label131.AutoSize = true;
            this.label131.Location = new System.Drawing.Point(15, 370);
            this.label131.Name = "label131";
            this.label131.Size = new System.Drawing.Size(77, 12);
            this.label131.TabIndex = 128;
            this.label131.Text = "技术总负责人";
            this.label131.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtXMZG_SM
            // 
            this.txtXMZG_SM.Location = new System.Drawing.Point(91, 280);
            this.txtXMZG_SM.Name = "txtXMZG_SM";
            this.txtXMZG_SM.Size = new System.Drawing.Size(166, 21);
            this.txtXMZG_SM.TabIndex = 127;
            this.txtXMZG_SM.TextChanged += new System.EventHandler(this.txtXMZG_SM_TextChanged);
            // 
            // label128
            // 
            this.label128.AutoSize = true;
            this.label128.Location = new System.Drawing.Point(15, 340);
            this.label128.Name = "label128";
            this.label128.Size = new System.Drawing.Size(77, 12);
            this.label128.TabIndex = 126;
            this.label128.Text = "项目总负责人";
            this.label128.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtSD_SM
            // 
            this.txtSD_SM.Location = new System.Drawing.Point(91, 250);
            this.txtSD_SM.Name = "txtSD_SM";
            this.txtSD_SM.Size = new System.Drawing.Size(166, 21);
            this.txtSD_SM.TabIndex = 125;
            // 
            // label125
            // 
            this.label125.AutoSize = true;
            this.label125.Location = new System.Drawing.Point(15, 310);
            this.label125.Name = "label125";
            this.label125.Size = new System.Drawing.Size(65, 12);
            this.label125.TabIndex = 124;
            this.label125.Text = "项目负责人";
            this.label125.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtSH_SM
            // 
            this.txtSH_SM.Location = new System.Drawing.Point(91, 220);
            this.txtSH_SM.Name = "txtSH_SM";
            this.txtSH_SM.Size = new System.Drawing.Size(166, 21);
            this.txtSH_SM.TabIndex = 123;
            // 
            // label122
            // 
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(15, 280);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(53, 12);
            this.label122.TabIndex = 122;
            this.label122.Text = "项目主管";
            this.label122.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtJD_SM
            // 
            this.txtJD_SM.Location = new System.Drawing.Point(91, 190);
            this.txtJD_SM.Name = "txtJD_SM";
            this.txtJD_SM.Size = new System.Drawing.Size(166, 21);
            this.txtJD_SM.TabIndex = 121;
            // 
            // label119
            // 
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(15, 190);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(29, 12);
            this.label119.TabIndex = 120;
            this.label119.Text = "校对";
            this.label119.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label116
            // 
            this.label116.AutoSize = true;
            this.label116.Location = new System.Drawing.Point(15, 160);
            this.label116.Name = "label116";
            this.label116.Size = new System.Drawing.Size(53, 12);
            this.label116.TabIndex = 119;
            this.label116.Text = "签订日期";
            this.label116.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(15, 130);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(0, 12);
            this.label113.TabIndex = 118;
            this.label113.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtSJ_SM
            // 
            this.txtSJ_SM.Location = new System.Drawing.Point(91, 100);
            this.txtSJ_SM.Name = "txtSJ_SM";
            this.txtSJ_SM.Size = new System.Drawing.Size(166, 21);
            this.txtSJ_SM.TabIndex = 117;
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Location = new System.Drawing.Point(15, 100);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(29, 12);
            this.label110.TabIndex = 116;
            this.label110.Text = "设计";
            this.label110.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtTH
            // 
            this.txtTH.Location = new System.Drawing.Point(91, 70);
            this.txtTH.Name = "txtTH";
            this.txtTH.Size = new System.Drawing.Size(166, 21);
            this.txtTH.TabIndex = 115;
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(15, 70);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(29, 12);
            this.label107.TabIndex = 114;
            this.label107.Text = "图号";
            this.label107.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtTM
            // 
            this.txtTM.Location = new System.Drawing.Point(91, 40);
            this.txtTM.Name = "txtTM";
            this.txtTM.Size = new System.Drawing.Size(671, 21);
            this.txtTM.TabIndex = 113;
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(15, 40);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(29, 12);
            this.label104.TabIndex = 112;
            this.label104.Text = "图名";
            this.label104.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtXMMC
            // 
            this.txtXMMC.Location = new System.Drawing.Point(91, 10);
            this.txtXMMC.Name = "txtXMMC";
            this.txtXMMC.Size = new System.Drawing.Size(671, 21);
            this.txtXMMC.TabIndex = 111;
            this.txtXMMC.TextChanged += new System.EventHandler(this.txtXMMC_TextChanged);
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(15, 10);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(53, 12);
            this.label101.TabIndex = 110;
            this.label101.Text = "项目名称";
            this.label101.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Form_TitleInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(777, 462);
            this.Controls.Add(this.dtpSJRQ);
            this.Controls.Add(this.dtpQDRQ);
            this.Controls.Add(this.txtJSDW);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtHQR7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtZY7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtJSZFZR_SM);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtHQR6);
            this.Controls.Add(this.label136);
            this.Controls.Add(this.txtHQR5);
            this.Controls.Add(this.label133);
            this.Controls.Add(this.txtHQR4);
            this.Controls.Add(this.label130);
            this.Controls.Add(this.txtHQR3);
            this.Controls.Add(this.label127);
            this.Controls.Add(this.txtHQR2);
            this.Controls.Add(this.label124);
            this.Controls.Add(this.txtHQR1);
            this.Controls.Add(this.label121);
            this.Controls.Add(this.txtZC_SX);
            this.Controls.Add(this.label118);
            this.Controls.Add(this.txtZYFZR_SM);
            this.Controls.Add(this.label115);
            this.Controls.Add(this.txtBL);
            this.Controls.Add(this.label112);
            this.Controls.Add(this.txtJD);
            this.Controls.Add(this.label109);
            this.Controls.Add(this.txtZY6);
            this.Controls.Add(this.label135);
            this.Controls.Add(this.txtZY5);
            this.Controls.Add(this.label132);
            this.Controls.Add(this.txtZY4);
            this.Controls.Add(this.label129);
            this.Controls.Add(this.txtZY3);
            this.Controls.Add(this.label126);
            this.Controls.Add(this.txtZY2);
            this.Controls.Add(this.label123);
            this.Controls.Add(this.txtZY1);
            this.Controls.Add(this.label120);
            this.Controls.Add(this.txtZC_ZG);
            this.Controls.Add(this.label117);
            this.Controls.Add(this.txtZY);
            this.Controls.Add(this.label114);
            this.Controls.Add(this.txtZT_SM);
            this.Controls.Add(this.label111);
            this.Controls.Add(this.txtHTH);
            this.Controls.Add(this.label108);
            this.Controls.Add(this.txtXMZFZR);
            this.Controls.Add(this.label134);
            this.Controls.Add(this.txtXMFZR_SM);
            this.Controls.Add(this.label131);
            this.Controls.Add(this.txtXMZG_SM);
            this.Controls.Add(this.label128);
            this.Controls.Add(this.txtSD_SM);
            this.Controls.Add(this.label125);
            this.Controls.Add(this.txtSH_SM);
            this.Controls.Add(this.label122);
            this.Controls.Add(this.txtJD_SM);
            this.Controls.Add(this.label119);
            this.Controls.Add(this.label116);
            this.Controls.Add(this.label113);
            this.Controls.Add(this.txtSJ_SM);
            this.Controls.Add(this.label110);
            this.Controls.Add(this.txtTH);
            this.Controls.Add(this.label107);
            this.Controls.Add(this.txtTM);
            this.Controls.Add(this.label104);
            this.Controls.Add(this.txtXMMC);
            this.Controls.Add(this.label101);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_TitleInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "修改图签信息";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.DateTimePicker dtpSJRQ;
        private System.Windows.Forms.DateTimePicker dtpQDRQ;
        private System.Windows.Forms.TextBox txtJSDW;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtHQR7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtZY7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtJSZFZR_SM;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtHQR6;
        private System.Windows.Forms.Label label136;
        private System.Windows.Forms.TextBox txtHQR5;
        private System.Windows.Forms.Label label133;
        private System.Windows.Forms.TextBox txtHQR4;
        private System.Windows.Forms.Label label130;
        private System.Windows.Forms.TextBox txtHQR3;
        private System.Windows.Forms.Label label127;
        private System.Windows.Forms.TextBox txtHQR2;
        private System.Windows.Forms.Label label124;
        private System.Windows.Forms.TextBox txtHQR1;
        private System.Windows.Forms.Label label121;
        private System.Windows.Forms.TextBox txtZC_SX;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.TextBox txtZYFZR_SM;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.TextBox txtBL;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.TextBox txtJD;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.TextBox txtZY6;
        private System.Windows.Forms.Label label135;
        private System.Windows.Forms.TextBox txtZY5;
        private System.Windows.Forms.Label label132;
        private System.Windows.Forms.TextBox txtZY4;
        private System.Windows.Forms.Label label129;
        private System.Windows.Forms.TextBox txtZY3;
        private System.Windows.Forms.Label label126;
        private System.Windows.Forms.TextBox txtZY2;
        private System.Windows.Forms.Label label123;
        private System.Windows.Forms.TextBox txtZY1;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.TextBox txtZC_ZG;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.TextBox txtZY;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.TextBox txtZT_SM;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.TextBox txtHTH;
        private System.Windows.Forms.Label label108;
        private System.Windows.Forms.TextBox txtXMZFZR;
        private System.Windows.Forms.Label label134;
        private System.Windows.Forms.TextBox txtXMFZR_SM;
        private System.Windows.Forms.Label label131;
        private System.Windows.Forms.TextBox txtXMZG_SM;
        private System.Windows.Forms.Label label128;
        private System.Windows.Forms.TextBox txtSD_SM;
        private System.Windows.Forms.Label label125;
        private System.Windows.Forms.TextBox txtSH_SM;
        private System.Windows.Forms.Label label122;
        private System.Windows.Forms.TextBox txtJD_SM;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.Label label116;
        private System.Windows.Forms.Label label113;
        private System.Windows.Forms.TextBox txtSJ_SM;
        private System.Windows.Forms.Label label110;
        private System.Windows.Forms.TextBox txtTH;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.TextBox txtTM;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.TextBox txtXMMC;
        private System.Windows.Forms.Label label101;
    }
}
