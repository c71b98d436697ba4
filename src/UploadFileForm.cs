/*
 * Shows a small window that uploads groups of local files to an FTP server on a worker thread,
 * with a progress bar, a file-name label and a 取消 button to follow and stop the run. The
 * constructor sizes the bar from the total byte count. StartUploadFile then runs UploadMultiFile
 * on a new thread, which connects, logs in, enters each group's remote folders, sends that group's
 * files and climbs back out. The service's status events move the bar forward, and each change to
 * the label, bar or DialogResult is passed to the UI thread with Invoke. Cancelling or closing the
 * window aborts the service and the thread and sets Cancel; a finished run sets OK.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Threading;
using System.Net;

using WCF.FileTransfer.Ftp;
using WCF.CommonUtils;

namespace Revit.Archive
{
    public class UploadFileForm : Form
    {
        /// <summary>
        /// 静态日志
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UploadFileForm));

        /// <summary>
        /// Ftp传输服务
        /// </summary>
        private FtpFileTransferService _ftpService;
        /// <summary>
        /// 进度条
        /// </summary>
        private ProgressBar ProgressBar_Upload;
        /// <summary>
        /// 新线程
        /// </summary>
        private Thread _newThread;
        /// <summary>
        /// 服务器信息
        /// </summary>
        private FtpServerInfo _serverInfo;
        /// <summary>
        /// 传输文件列表
        /// </summary>
        private List<SameDestinationFtpTransferFileItemCollection> _fileItemCollection;
        /// <summary>
        /// 总共传输的字节数
        /// </summary>
        private Int64 _totalTransferredBytes = 0;
        /// <summary>
        /// 进度条每格的字节数
        /// </summary>
        private Int64 _bytesPerStep = 1;

        /// <summary>
        /// Lets ConvertException call itself again on the UI thread when a reply error is caught on
        /// the worker thread.
        /// </summary>
        private delegate void SafeCallBackConvertException(int replyCode);

        private Label Label_FileName;
        private PictureBox PictureBox_UploadFile;

        private Button Button_Cancel;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because SetProgressBar writes to the bar it creates,
        /// so the bar's range is fixed before StartUploadFile can begin.
        /// </summary>
        public UploadFileForm(FtpServerInfo serverInfo, List<SameDestinationFtpTransferFileItemCollection> fileItemCollection)
        {
            InitializeComponent();

            _serverInfo = serverInfo;
            _fileItemCollection = fileItemCollection;
            SetProgressBar(_fileItemCollection);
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
        /// Builds the four controls and wires the 取消 click and FormClosing handlers, the two ways
        /// the user can stop a running upload.
        /// </summary>
        private void InitializeComponent()
        {
            this.PictureBox_UploadFile = new System.Windows.Forms.PictureBox();
            this.Label_FileName = new System.Windows.Forms.Label();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.ProgressBar_Upload = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_UploadFile)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBox_UploadFile
            // 
            this.PictureBox_UploadFile.BackgroundImage = Revit.Archive.Properties.Resource.FTPUpload;
            this.PictureBox_UploadFile.Location = new System.Drawing.Point(12, 12);
            this.PictureBox_UploadFile.Name = "PictureBox_UploadFile";
            this.PictureBox_UploadFile.Size = new System.Drawing.Size(281, 74);
            this.PictureBox_UploadFile.TabIndex = 6;
            this.PictureBox_UploadFile.TabStop = false;
            // 
            // Label_FileName
            // 
            this.Label_FileName.AutoEllipsis = true;
            this.Label_FileName.Location = new System.Drawing.Point(12, 104);
            this.Label_FileName.Name = "Label_FileName";
            this.Label_FileName.Size = new System.Drawing.Size(283, 21);
            this.Label_FileName.TabIndex = 8;
            this.Label_FileName.Text = "正在上传:";
            this.Label_FileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.Location = new System.Drawing.Point(304, 132);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.Button_Cancel.TabIndex = 16;
            this.Button_Cancel.Text = "取消";
            this.Button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // ProgressBar_Upload
            // 
            this.ProgressBar_Upload.Location = new System.Drawing.Point(14, 132);
            this.ProgressBar_Upload.Name = "ProgressBar_Upload";
            this.ProgressBar_Upload.Size = new System.Drawing.Size(279, 23);
            this.ProgressBar_Upload.TabIndex = 17;
            // 
            // UploadFileForm
            // 
            this.ClientSize = new System.Drawing.Size(394, 178);
            this.Controls.Add(this.ProgressBar_Upload);
            this.Controls.Add(this.Button_Cancel);
            this.Controls.Add(this.Label_FileName);
            this.Controls.Add(this.PictureBox_UploadFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "XtraUploadFileForm";
            this.Text = "正在上传文件. . . . .";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UploadFileForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_UploadFile)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 启动上传文件
        /// </summary>
        public void StartUploadFile()
        {
            // The thread is kept in _newThread so AbortUpload and the FormClosing handler can test
            // IsAlive and abort it.
            _newThread = new Thread(UploadMultiFile);
            _newThread.Start();
        }
        /// <summary>
        /// 上传多个文件
        /// </summary>
        private void UploadMultiFile()
        {
            try
            {
                // The service is created on the worker thread but stored in a field so AbortUpload
                // on the UI thread can reach it; until this line runs the field is null, and
                // AbortUpload checks for that.
                _ftpService = new FtpFileTransferService();
                _ftpService.FileTransferStatus += new FileTransferStatusEventHandler(Summary_FileTransferStatus);

                // IPAddress.Parse accepts only a literal IP address, so a host name in
                // ServerAddress throws and ends up in the general catch below.
                IPEndPoint ep = new IPEndPoint(IPAddress.Parse(_serverInfo.ServerAddress), _serverInfo.Port);
                _ftpService.Connect(ep);

                //匿名登录
                if (_serverInfo.IsAnonymous)
                {
                    _ftpService.Login();
                }
                else
                {
                    _ftpService.Login(_serverInfo.UserName, _serverInfo.Password);
                }

                // The folder names in a group form one nested path. They are entered in order, the
                // files are sent, then the same number of parent steps returns to the starting
                // folder, so every group starts from the same place.
                foreach (SameDestinationFtpTransferFileItemCollection item in _fileItemCollection)
                {
                    foreach (string folderName in item.RemoteFolderNames)
                    {
                        try
                        {
                            // A failure to create the folder is swallowed. ChangeCurrentFolder
                            // below still runs, and if it throws, the whole upload ends.
                            _ftpService.CreateFolder(folderName);
                        }
                        catch { }
                        //进入新文件夹
                        _ftpService.ChangeCurrentFolder(folderName);
                    }

                    foreach (FtpTransferFileItem fileItem in item.LocalFileItems)
                    {
                        //清空文件名
                        SetLabelText("");
                        SetLabelText("正在上传文件: " + fileItem.DisplayFileName);
                        // The service counts each file's bytes from zero.
                        _totalTransferredBytes = 0;
                        // Any FileTransferStatus events raised here go to
                        // Summary_FileTransferStatus, which compares their BytesTransferred with
                        // the counter reset just above.
                        _ftpService.SendFile(fileItem.LocalFileName, fileItem.RemoteFileName);
                    }

                    //返回父文件夹
                    for (int i = 0; i < item.RemoteFolderNames.Count; i++)
                    {
                        // If a send throws, this climb back is skipped and the outer handlers end
                        // the run.
                        _ftpService.ChangeToParentFolder();
                    }
                }

                // Set through Invoke like the label and progress updates, so the modal loop sees it.
                SetDialogResult(DialogResult.OK);
            }
            catch (FtpReplyException ex)
            {
                // ConvertException picks a message by reply code. Setting Cancel afterwards closes
                // the modal window once the user has read it.
                ConvertException(ex.Reply.ReplyCode);
                SetDialogResult(DialogResult.Cancel);
            }
            catch (ThreadAbortException)
            {
                // 取消 or the window's close button aborted the thread; AbortUpload set the result.
            }
            catch (Exception ex)
            {
                // Any other failure, such as a bad address or a failed folder change, is logged
                // when error logging is on and shown with its raw message directly from the worker
                // thread, without an owner window.
                if (log.IsErrorEnabled)
                {
                    log.Error(ex);
                }
                System.Windows.Forms.MessageBox.Show(ex.Message, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                SetDialogResult(DialogResult.Cancel);
            }
            finally
            {
                // Disconnect is tried on every exit path, including an abort. Its own errors are
                // only logged, so they never replace the result already set.
                try
                {
                    if (_ftpService.Connected)
                        _ftpService.Disconnect();
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                    {
                        log.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 文件传输状态事件
        /// </summary>
        /// <param name="sender">The <see cref="T:System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="WCF.FileTransfer.Ftp.FileTransferStatusEventArgs"/> instance containing the event data.</param>
        private void Summary_FileTransferStatus(Object sender, FileTransferStatusEventArgs e)
        {
            // Example: successive events of 1000 and 4000 bytes add 1000, then 3000 (in steps of
            // _bytesPerStep bytes).
            Int64 diffBytes = e.BytesTransferred / _bytesPerStep - _totalTransferredBytes / _bytesPerStep;
            // With 3 bytes per step, a previous count of 4 and an event reporting 10 give 10/3 −
            // 4/3 = 3 − 1 = 2 steps, so bytes cut off by integer division are counted once enough
            // arrive. A negative difference adds nothing. Invoke makes the worker wait until the
            // bar has moved.
            if (diffBytes >= 0)
            {
                // Increment runs on the UI thread via Invoke. The counter is set back to zero
                // before each file, so a new file's first bytes are counted too.
                this.ProgressBar_Upload.Invoke(new IncrementProgress(this.ProgressBar_Upload.Increment), Convert.ToInt32(diffBytes));
            }
            // The raw byte count is stored, not the step count, so the remainder of the division
            // carries over to the next event.
            _totalTransferredBytes = e.BytesTransferred;
        }

        private void SetProgressBar(List<SameDestinationFtpTransferFileItemCollection> fileItemCollection)
        {
            // Sums LocalFileItemsLength over all groups. An empty list gives a total of 0, so
            // _bytesPerStep is 1 and Maximum is 0.
            Int64 totalBytes = 0;
            foreach (SameDestinationFtpTransferFileItemCollection item in fileItemCollection)
            {
                totalBytes += item.LocalFileItemsLength;
            }
            this.ProgressBar_Upload.Minimum = 0;
            // The bar counts steps of _bytesPerStep bytes: one byte while the total fits in an
            // Int32 (about 2 GB), more for larger totals, so Maximum always fits.
            _bytesPerStep = totalBytes / Int32.MaxValue + 1;
            // A total of 5,000,000,000 bytes gives 5,000,000,000 / 2,147,483,647 + 1 = 3 bytes per
            // step and a Maximum of 1,666,666,666.
            this.ProgressBar_Upload.Maximum = Convert.ToInt32(totalBytes / _bytesPerStep);
        }

        private void Button_Cancel_Click(object sender, EventArgs e)
        {
            //放弃
            AbortUpload();
        }

        /// <summary>
        /// The window's close button stops an upload still running, as 取消 does.
        /// </summary>
        private void UploadFileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Nothing is aborted after a finished run (OK), when no thread was started, or when
            // the thread has already ended.
            if (this.DialogResult != DialogResult.OK && _newThread != null && _newThread.IsAlive)
            {
                AbortUpload();
            }
        }

        /// <summary>
        /// 放弃文件上传
        /// </summary>
        private void AbortUpload()
        {
            // With no thread started, only the result is set. Otherwise the service is aborted and
            // disconnected first; _ftpService is still null if the worker has not yet created it.
            if (_newThread != null)
            {
                try
                {
                    if (_ftpService != null)
                    {
                        _ftpService.Abort();
                        _ftpService.Disconnect();
                    }
                }
                catch (Exception ex)
                {
                    if (log.IsErrorEnabled)
                    {
                        log.Error(ex);
                    }
                }
                finally
                {
                    // Runs in finally, so the thread is aborted even if Abort or Disconnect threw.
                    // The worker's ThreadAbortException handler leaves the result to this method,
                    // and its finally still tries to disconnect.
                    _newThread.Abort();
                }
            }

            // Set on the UI thread, this closes the modal window. It is set even when no upload
            // was started.
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// 设置标签文字，此处要写成设置委托的形式，然后添加到控件标签
        /// </summary>
        /// <param name="text">要显示的文本</param>
        private void SetLabelText(String text)
        {
            // When called from the worker thread, the method calls itself again through Invoke, so
            // the label is only touched on the UI thread; the worker waits until the text is set.
            if (this.InvokeRequired)
            {
                this.Invoke(new SafeCallBackSetLabelText(SetLabelText), new object[] { text });
            }
            else
            {
                this.Label_FileName.Text = text;
            }
        }

        private void SetDialogResult(DialogResult result)
        {
            if (this.InvokeRequired)
            {
                // Works like SetLabelText. The worker waits until the UI thread has set the
                // result, which closes the modal window.
                this.Invoke(new SafeCallBackSetDialogResult(SetDialogResult), new object[] { result });
            }
            else
            {
                this.DialogResult = result;
            }
        }

        /// <summary>
        /// 将连接异常转换为用户提示信息
        /// </summary>
        /// <param name="replyCode">响应代码</param>
        public void ConvertException(int replyCode)
        {
            //控制UI 跨线程访问的代码
            if (this.InvokeRequired)
            {
                // Called on the worker from the FtpReplyException handler, so the message box is
                // shown on the UI thread, owned by this form.
                this.Invoke(new SafeCallBackConvertException(ConvertException), new object[] { replyCode });
            }
            else
            {
                // Several codes share one message. A 426 reply falls through to the
                // server-unavailable text, 553 to the missing-file text, and any code not listed,
                // for example 500, to the unknown-error text.
                switch (replyCode)
                {
                    case 421:
                    case 425:
                    case 426:
                    case 450:
                        System.Windows.Forms.MessageBox.Show(this, "数据存储服务器不能使用，请检查网络或者联系系统管理员", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                    case 530:
                        System.Windows.Forms.MessageBox.Show(this, "无法登录数据存储服务器，请检查网络或者联系系统管理员", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                    // Insufficient storage space.
                    case 452:
                        System.Windows.Forms.MessageBox.Show(this, "数据存储服务器磁盘空间不足，请联系系统管理员", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                    case 550:
                    case 553:
                        System.Windows.Forms.MessageBox.Show(this, "请求的文件不存在", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show(this, "数据存储服务器发生未知的错误，请联系系统管理员", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        break;
                }
            }
        }
    }
}
