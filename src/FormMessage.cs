/*
 * Shows a message above a collapsible box of exception details, and writes both to the application
 * log through the MLS service. The message-and-exception constructor saves the full form height,
 * collapses the form to the top panel, fills both text boxes and inserts a log record. The top
 * panel's context menu then switches between the two saved heights. InsertMessage writes the same
 * kind of record without a window, and errors in these steps go to BaseHelper.ShowError instead of
 * being thrown.
 */
namespace Revit.Archive
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WCF.CAD.Common;

    public class FormMessage : Form
    {
        private TextBox textBox_Message;
        private Panel panel_Bottom;
        private Panel panel_Top;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ToolStripMenuItem_ShowException;
        private TextBox textBox_top;
        /// <summary>
        /// True while the form is at _HeightExpend; the menu text's "+" or "-" prefix follows it.
        /// </summary>
        private bool _IsExpend = false;
        private int _Height = 0;
        /// <summary>
        /// Only the message-and-exception constructor sets both heights; after the parameterless
        /// constructor they stay 0.
        /// </summary>
        private int _HeightExpend = 0;
        private IContainer components = null;
        
        public FormMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The first click expands, because _IsExpend starts false.
        /// </summary>
        private void ToolStripMenuItem_ShowException_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_IsExpend)
                {
                    this.Height = _HeightExpend;
                    _IsExpend = true;
                    ToolStripMenuItem_ShowException.Text = "-显示异常信息";
                }
                else
                {
                    this.Height = _Height;
                    _IsExpend = false;
                    ToolStripMenuItem_ShowException.Text = "+显示异常信息";
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 插入提示、异常信息到数据库中
        /// </summary>
        /// <param name="message">需要显示的提示信息</param>
        /// <param name="ex">异常类，Ex.Message:异常消息 和 Ex.Source:异常对象的名称 ，Ex.StackTrace：盏信息</param>
        public static void InsertMessage(string message, Exception ex)
        {
            try
            {
                // Uses the same exception layout as the form's detail box. A null ex throws here
                // and is caught below, so no record is written.
                ApplicationLog applog = new ApplicationLog
                {
                    ExTitle = message,
                    ExMessage = string.Format("ex.Message:{0}{1}ex.Source:{2}{3}ex.StackTrace:{4}", ex.Message, Environment.NewLine, ex.Source, Environment.NewLine, ex.StackTrace),
                    MethodName = "FormMessage",
                    OperateCategory = 2,
                    OperateDate = DateTime.Now,
                    UserID = BaseHelper.CurrentUser.ID
                };

                ServiceHepler_CAD.MLSService.ApplicationLog_Insert(applog);
            }
            catch (Exception ex1)
            {
                BaseHelper.ShowError(ex1.Message);
            }
        }

        /// <summary>
        /// 构造函数，为弹出提示信息界面提供构造
        /// </summary>
        /// <param name="message">需要显示的提示信息</param>
        /// <param name="ex">异常类，Ex.Message:异常消息 和 Ex.Source:异常对象的名称 ，Ex.StackTrace：盏信息</param>
        public FormMessage(string message, Exception ex)
            : this()
        {
            try
            {
                _HeightExpend = this.Height;
                // The full height is saved first so expanding restores it exactly; subtracting the
                // bottom panel (119 high at designer size) leaves only the top panel visible.
                _Height = this.Height = this.Height - panel_Bottom.Height;

                textBox_top.Visible = true;
                textBox_top.Text = string.Format("{0}{1}", Environment.NewLine, message);
                // This is set before the log record, which reuses the text. If ex is null this
                // throws after the form has already collapsed, and no record is inserted.
                textBox_Message.Text = string.Format("ex.Message:{0}{1}ex.Source:{2}{3}ex.StackTrace:{4}", ex.Message, Environment.NewLine, ex.Source, Environment.NewLine, ex.StackTrace);

                ApplicationLog applog = new ApplicationLog
                {
                    ExTitle = message,
                    ExMessage = textBox_Message.Text,
                    MethodName = "FormMessage",
                    OperateCategory = 2,
                    OperateDate = DateTime.Now,
                    UserID = BaseHelper.CurrentUser.ID
                };

                ServiceHepler_CAD.MLSService.ApplicationLog_Insert(applog);
            }
            catch (Exception ex1)
            {
                BaseHelper.ShowError(ex1.Message);
            }
        }

        private void FormMessage_Load(object sender, EventArgs e)
        {
            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The context menu is attached to both the top panel and its text box, so right-clicking
        /// either one opens the toggle.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox_Message = new System.Windows.Forms.TextBox();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.panel_Top = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_ShowException = new System.Windows.Forms.ToolStripMenuItem();
            this.textBox_top = new System.Windows.Forms.TextBox();
            this.panel_Bottom.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox_Message
            // 
            this.textBox_Message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_Message.Location = new System.Drawing.Point(0, 0);
            this.textBox_Message.Multiline = true;
            this.textBox_Message.Name = "textBox_Message";
            this.textBox_Message.ReadOnly = true;
            this.textBox_Message.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBox_Message.Size = new System.Drawing.Size(195, 119);
            this.textBox_Message.TabIndex = 0;
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.textBox_Message);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 107);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(195, 119);
            this.panel_Bottom.TabIndex = 1;
            // 
            // panel_Top
            // 
            this.panel_Top.ContextMenuStrip = this.contextMenuStrip1;
            this.panel_Top.Controls.Add(this.textBox_top);
            this.panel_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new System.Drawing.Size(195, 107);
            this.panel_Top.TabIndex = 2;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_ShowException});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(149, 26);
            // 
            // ToolStripMenuItem_ShowException
            // 
            this.ToolStripMenuItem_ShowException.Name = "ToolStripMenuItem_ShowException";
            this.ToolStripMenuItem_ShowException.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItem_ShowException.Text = "+显示异常信息";
            this.ToolStripMenuItem_ShowException.Click += new System.EventHandler(this.ToolStripMenuItem_ShowException_Click);
            // 
            // textBox_top
            // 
            this.textBox_top.ContextMenuStrip = this.contextMenuStrip1;
            this.textBox_top.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_top.Location = new System.Drawing.Point(0, 0);
            this.textBox_top.Multiline = true;
            this.textBox_top.Name = "textBox_top";
            this.textBox_top.ReadOnly = true;
            this.textBox_top.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBox_top.Size = new System.Drawing.Size(195, 107);
            this.textBox_top.TabIndex = 1;
            this.textBox_top.Visible = false;
            // 
            // FormMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(195, 226);
            this.Controls.Add(this.panel_Bottom);
            this.Controls.Add(this.panel_Top);
            this.MinimizeBox = false;
            this.Name = "FormMessage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "异常信息";
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Bottom.PerformLayout();
            this.panel_Top.ResumeLayout(false);
            this.panel_Top.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
