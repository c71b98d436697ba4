namespace Revit.Archive
{
    partial class LoginForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.MB_Login = new System.Windows.Forms.Button();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.lL_DownAddress = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlLogin = new System.Windows.Forms.Panel();
            this.pnlLoginBox = new System.Windows.Forms.Panel();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.CheckBox_IsSaveUserName = new System.Windows.Forms.CheckBox();
            this.CheckBox_IsAutoLogin = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.MTB_Password = new System.Windows.Forms.TextBox();
            this.MTB_Name = new System.Windows.Forms.TextBox();
            this.label_ServerAddress = new System.Windows.Forms.Label();
            this.pnlCenter.SuspendLayout();
            this.pnlLogin.SuspendLayout();
            this.pnlLoginBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MB_Login
            // 
            this.MB_Login.Location = new System.Drawing.Point(100, 121);
            this.MB_Login.Name = "MB_Login";
            this.MB_Login.Size = new System.Drawing.Size(75, 23);
            this.MB_Login.TabIndex = 2;
            this.MB_Login.Text = "登 录";
            this.MB_Login.Click += new System.EventHandler(this.MB_Login_Click);
            // 
            // pnlCenter
            // 
            this.pnlCenter.BackgroundImage = Revit.Archive.Properties.Resource.cad_login;
            this.pnlCenter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlCenter.Controls.Add(this.label_ServerAddress);
            this.pnlCenter.Controls.Add(this.lL_DownAddress);
            this.pnlCenter.Controls.Add(this.label5);
            this.pnlCenter.Controls.Add(this.pnlLogin);
            this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenter.Location = new System.Drawing.Point(0, 0);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(519, 321);
            this.pnlCenter.TabIndex = 6;
            this.pnlCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseDown);
            this.pnlCenter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseMove);
            // 
            // lL_DownAddress
            // 
            this.lL_DownAddress.AutoSize = true;
            this.lL_DownAddress.BackColor = System.Drawing.Color.Transparent;
            this.lL_DownAddress.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lL_DownAddress.LinkColor = System.Drawing.Color.Red;
            this.lL_DownAddress.Location = new System.Drawing.Point(18, 290);
            this.lL_DownAddress.Name = "lL_DownAddress";
            this.lL_DownAddress.Size = new System.Drawing.Size(89, 12);
            this.lL_DownAddress.TabIndex = 18;
            this.lL_DownAddress.TabStop = true;
            this.lL_DownAddress.Text = "下载系统升级包";
            this.lL_DownAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lL_DownAddress_LinkClicked);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(247, 261);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 12);
            this.label5.TabIndex = 17;
            // 
            // pnlLogin
            // 
            this.pnlLogin.BackColor = System.Drawing.Color.Transparent;
            this.pnlLogin.Controls.Add(this.pnlLoginBox);
            this.pnlLogin.Location = new System.Drawing.Point(231, 64);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new System.Drawing.Size(276, 194);
            this.pnlLogin.TabIndex = 9;
            this.pnlLogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseDown);
            this.pnlLogin.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseMove);
            // 
            // pnlLoginBox
            // 
            this.pnlLoginBox.Controls.Add(this.button_Cancel);
            this.pnlLoginBox.Controls.Add(this.CheckBox_IsSaveUserName);
            this.pnlLoginBox.Controls.Add(this.CheckBox_IsAutoLogin);
            this.pnlLoginBox.Controls.Add(this.label4);
            this.pnlLoginBox.Controls.Add(this.label3);
            this.pnlLoginBox.Controls.Add(this.MTB_Password);
            this.pnlLoginBox.Controls.Add(this.MB_Login);
            this.pnlLoginBox.Controls.Add(this.MTB_Name);
            this.pnlLoginBox.Location = new System.Drawing.Point(3, 23);
            this.pnlLoginBox.Name = "pnlLoginBox";
            this.pnlLoginBox.Size = new System.Drawing.Size(270, 147);
            this.pnlLoginBox.TabIndex = 1;
            this.pnlLoginBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseDown);
            this.pnlLoginBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseMove);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(189, 121);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 17;
            this.button_Cancel.Text = "退 出";
            // 
            // CheckBox_IsSaveUserName
            // 
            this.CheckBox_IsSaveUserName.AutoSize = true;
            this.CheckBox_IsSaveUserName.Location = new System.Drawing.Point(100, 68);
            this.CheckBox_IsSaveUserName.Name = "CheckBox_IsSaveUserName";
            this.CheckBox_IsSaveUserName.Size = new System.Drawing.Size(96, 16);
            this.CheckBox_IsSaveUserName.TabIndex = 16;
            this.CheckBox_IsSaveUserName.Text = "保存用户信息";
            this.CheckBox_IsSaveUserName.UseVisualStyleBackColor = true;
            // 
            // CheckBox_IsAutoLogin
            // 
            this.CheckBox_IsAutoLogin.AutoSize = true;
            this.CheckBox_IsAutoLogin.Location = new System.Drawing.Point(100, 90);
            this.CheckBox_IsAutoLogin.Name = "CheckBox_IsAutoLogin";
            this.CheckBox_IsAutoLogin.Size = new System.Drawing.Size(72, 16);
            this.CheckBox_IsAutoLogin.TabIndex = 7;
            this.CheckBox_IsAutoLogin.Text = "自动登录";
            this.CheckBox_IsAutoLogin.UseVisualStyleBackColor = true;
            this.CheckBox_IsAutoLogin.CheckedChanged += new System.EventHandler(this.CheckBox_IsAutoLogin_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label4.Location = new System.Drawing.Point(65, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "密码";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label3.Location = new System.Drawing.Point(53, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "用户名";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // MTB_Password
            // 
            this.MTB_Password.Location = new System.Drawing.Point(100, 33);
            this.MTB_Password.Name = "MTB_Password";
            this.MTB_Password.PasswordChar = '*';
            this.MTB_Password.Size = new System.Drawing.Size(164, 21);
            this.MTB_Password.TabIndex = 1;
            // 
            // MTB_Name
            // 
            this.MTB_Name.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.MTB_Name.Location = new System.Drawing.Point(100, 6);
            this.MTB_Name.Name = "MTB_Name";
            this.MTB_Name.Size = new System.Drawing.Size(164, 21);
            this.MTB_Name.TabIndex = 0;
            // 
            // label_ServerAddress
            // 
            this.label_ServerAddress.AutoSize = true;
            this.label_ServerAddress.BackColor = System.Drawing.Color.Transparent;
            this.label_ServerAddress.Location = new System.Drawing.Point(3, 259);
            this.label_ServerAddress.Name = "label_ServerAddress";
            this.label_ServerAddress.Size = new System.Drawing.Size(0, 12);
            this.label_ServerAddress.TabIndex = 19;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.MB_Login;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 321);
            this.ControlBox = false;
            this.Controls.Add(this.pnlCenter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录窗口";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.pnlCenter.ResumeLayout(false);
            this.pnlCenter.PerformLayout();
            this.pnlLogin.ResumeLayout(false);
            this.pnlLoginBox.ResumeLayout(false);
            this.pnlLoginBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlLoginBox;
        private System.Windows.Forms.Button MB_Login;
        private System.Windows.Forms.TextBox MTB_Name;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlCenter;
        private System.Windows.Forms.Panel pnlLogin;
        private System.Windows.Forms.TextBox MTB_Password;
        private System.Windows.Forms.CheckBox CheckBox_IsAutoLogin;
        private System.Windows.Forms.CheckBox CheckBox_IsSaveUserName;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.LinkLabel lL_DownAddress;
        private System.Windows.Forms.Label label_ServerAddress;
    }
}
