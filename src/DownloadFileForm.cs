/*
 * Modal Windows Forms dialog that downloads batches of files over FTP on a worker thread while
 * showing the current file name and an overall progress bar. The constructor sizes the bar from
 * the collections' total length, and StartDownloadFile then runs DownloadMultiFile. That method
 * connects, logs in, and for each collection walks down its remote folders, receives every file
 * and walks back up. Results from the worker reach the UI through Invoke-based setters; setting
 * DialogResult closes the dialog when it is shown modally. The Cancel button and the window's
 * close button both go through AbortDownload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Net;

using log4net;

using WCF.CommonUtils;
using WCF.FileTransfer.Ftp;



namespace Revit.Archive
{
	public class DownloadFileForm : System.Windows.Forms.Form
	{
        private static readonly ILog log = LogManager.GetLogger(typeof(DownloadFileForm));

		private System.Windows.Forms.PictureBox PictureBox_DownloadFile;
		private System.Windows.Forms.Label Label_FileName;
		private System.Windows.Forms.Button Button_Cancel;
		private System.Windows.Forms.ProgressBar ProgressBar_Download;

		/// <summary>
		/// Created on the worker thread inside DownloadMultiFile but read by AbortDownload on the
		/// UI thread, so it can still be null when Cancel is pressed.
		/// </summary>
		private FtpFileTransferService _ftpService = null;
		/// <summary>
		/// Set only by StartDownloadFile. AbortDownload and FormClosing treat null as no download
		/// started.
		/// </summary>
		private Thread _newThread = null;

		private FtpServerInfo _serverInfo;

		private List<SameDestinationFtpTransferFileItemCollection> _fileItemCollection;

        #region FTPTransferHandler

		/// <summary>
		/// Last cumulative byte count reported for the current file; each new status report is
		/// measured against it.
		/// </summary>
		private long _totalTransferredBytes = 0;

		/// <summary>
		/// Bytes per step of the progress bar, so that a total over Int32.MaxValue still fits.
		/// </summary>
		private long _bytesPerStep = 1;
        #endregion

		public DownloadFileForm(FtpServerInfo serverInfo, List<SameDestinationFtpTransferFileItemCollection> fileItemCollection)
		{
			InitializeComponent();

			this._serverInfo = serverInfo;
			this._fileItemCollection = fileItemCollection;

			// Runs in the constructor so the bar's Maximum and _bytesPerStep are fixed before any
			// progress can be reported.
			this.SetProgressBar(this._fileItemCollection);
		}

		/// <summary>
		/// Returns as soon as the thread starts. The outcome is signalled only through
		/// DialogResult, set by the worker or by AbortDownload.
		/// </summary>
		public void StartDownloadFile()
		{
			this._newThread = new Thread(new ThreadStart(this.DownloadMultiFile));
			this._newThread.Start();
		}

		private void DownloadMultiFile()
		{
			try
			{
				this._ftpService = new FtpFileTransferService();
				// The handler is attached before any transfer, so every ReceiveFile call reports
				// into the bar.
				this._ftpService.FileTransferStatus += new FileTransferStatusEventHandler(Summary_FileTransferStatus);
				
				// Connect
				IPEndPoint point = new IPEndPoint(IPAddress.Parse(this._serverInfo.ServerAddress), this._serverInfo.Port);
				// IPAddress.Parse accepts only a literal IP address. A host name throws
				// FormatException, which the general catch shows in a message box.
				this._ftpService.Connect(point);

				// Login
				if (this._serverInfo.IsAnonymous)
				{
					this._ftpService.Login();
				}
				else
				{
					this._ftpService.Login(this._serverInfo.UserName, this._serverInfo.Password);
				}

				// Do Transfer
				foreach (SameDestinationFtpTransferFileItemCollection item in this._fileItemCollection)
				{
					// The names are entered one after another, so RemoteFolderNames is a path
					// downward with one level per entry.
					foreach (string folderName in item.RemoteFolderNames)
					{
						_ftpService.ChangeCurrentFolder(folderName);
					}

					foreach (FtpTransferFileItem fileItem in item.LocalFileItems)
					{
						this.SetLabelText(""); 
						this.SetLabelText("正在下载文件: " + fileItem.DisplayFileName);
						// The service counts each file's bytes from zero.
						this._totalTransferredBytes = 0;
						_ftpService.ReceiveFile(fileItem.RemoteFileName, fileItem.LocalFileName);
					}

					// Climbs back the same number of levels, so the next collection starts from
					// the folder this one started in.
					for (int i = 0; i < item.RemoteFolderNames.Count; i++)
					{
						_ftpService.ChangeToParentFolder();
					}
				}

                // Reached only when every collection finished without an exception. Set on the UI
                // thread, this closes the modal dialog with OK.
                this.SetDialogResult(DialogResult.OK);
			}
			catch (FtpReplyException err)
			{
				// The FTP reply code selects the message shown, and Cancel then closes the dialog.
				ConvertException(err.Reply.ReplyCode);
				this.SetDialogResult(DialogResult.Cancel);
			}
			catch (ThreadAbortException)
			{
				// 取消 or the window's close button aborted the thread; AbortDownload set the result.
			}
			catch (Exception err)
			{
                if (log.IsErrorEnabled)
                {
                    log.Error(err);
                }

                MessageBox.Show(err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.SetDialogResult(DialogResult.Cancel);
			}
			finally
			{
				try
				{
					// Runs after success, failure and abort alike. An error here is only logged,
					// so it cannot change the result already set.
					if (this._ftpService.Connected)
					{
						this._ftpService.Disconnect();
					}
				}
				catch (Exception err)
				{
                    if (log.IsErrorEnabled)
                    {
                        log.Error(err);
                    }
				}
			}
		}

		/// <summary>
		/// Raised on the worker thread, so the bar is updated through Invoke. The baseline is reset
		/// to zero before each file, whose count starts again.
		/// </summary>
		private void Summary_FileTransferStatus(object sender, FileTransferStatusEventArgs e)
		{
			// Summary
			long increment = e.BytesTransferred / this._bytesPerStep - this._totalTransferredBytes / this._bytesPerStep;
			// Example: with _bytesPerStep 1 and reports of 4096 then 10240 bytes, the bar advances
			// 4096 then 6144 steps. A negative difference is dropped.
			if (increment >= 0)
			{
				// Invoke blocks the worker until the UI thread has advanced the bar.
				this.ProgressBar_Download.Invoke(new IncrementProgress(this.ProgressBar_Download.Increment), Convert.ToInt32(increment));
			}
			// The baseline moves even when the increment was dropped, so the next report is
			// measured from this one.
			_totalTransferredBytes = e.BytesTransferred;

		}

		/// <summary>
		/// Maximum is the sum of LocalFileItemsLength over all collections, in steps of
		/// _bytesPerStep bytes: one byte while the total fits in an Int32.
		/// </summary>
		private void SetProgressBar(List<SameDestinationFtpTransferFileItemCollection> fileItemCollection)
		{
			long totalLength = 0;

			foreach (SameDestinationFtpTransferFileItemCollection item in fileItemCollection)
			{
				totalLength = totalLength + item.LocalFileItemsLength;
			}

			this.ProgressBar_Download.Minimum = 0;
			// Integer division gives 1 byte per step for any total below Int32.MaxValue. For
			// 5,000,000,000 bytes it gives 5,000,000,000 / 2,147,483,647 + 1 = 3, and a Maximum of
			// 1,666,666,666. An empty list gives a Maximum of 0.
			this._bytesPerStep = totalLength / Int32.MaxValue + 1;
			this.ProgressBar_Download.Maximum = Convert.ToInt32(totalLength / this._bytesPerStep);
		}

		/// <summary>
		/// Called on the UI thread, from the Cancel button or from FormClosing.
		/// </summary>
		private void AbortDownload()
		{
			if (this._newThread != null)
			{
				try
				{
					// The FTP service is stopped first and any error from it is only logged. The
					// finally block then aborts the worker whether or not that step succeeded.
					if (this._ftpService != null)
					{
						this._ftpService.Abort();
						this._ftpService.Disconnect();
					}
				}
				catch (Exception err)
				{
                    if (log.IsErrorEnabled)
                    {
                        log.Error(err);
                    }
                }
				finally
				{
					// Thread.Abort raises ThreadAbortException in the worker, whose catch leaves
					// DialogResult alone, so the Cancel set below stands.
					this._newThread.Abort();
				}
			}

			// Set even when no thread was ever started, so this path always ends the dialog with
			// Cancel.
			this.DialogResult = DialogResult.Cancel;
		}

		private void Button_Cancel_Click(object sender, System.EventArgs e)
		{
			this.AbortDownload();
		}

		/// <summary>
		/// The window's close button stops a download still running, as 取消 does.
		/// </summary>
		private void DownloadFileForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// An OK result means the worker finished and is closing the form, so nothing is
			// aborted. A finished or never-started thread is also left alone.
			if (this.DialogResult != DialogResult.OK && this._newThread != null && this._newThread.IsAlive)
			{
				this.AbortDownload();
			}
		}

		private void SetDialogResult(DialogResult result)
		{
			// The worker calls this. Invoke re-enters the method on the UI thread and blocks the
			// worker until the result is set.
			if (this.InvokeRequired)
			{
				this.Invoke(new SafeCallBackSetDialogResult(SetDialogResult), new object[] { result });
			}
			else
			{
				this.DialogResult = result;
			}
		}

		private void SetLabelText(string text)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new SafeCallBackSetLabelText(SetLabelText), new object[] { text });
			}
			else
			{
				Label_FileName.Text = text;
			}
		}

		private delegate void SafeCallBackConvertException(int replyCode);
		/// <summary>
		/// Marshalled through Invoke like the other setters, so each message box is owned by the
		/// form and shown on the UI thread.
		/// </summary>
		public void ConvertException(int replyCode)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new SafeCallBackConvertException(ConvertException), new object[] { replyCode });
			}
			else
			{
				// 421, 425, 426 and 450 share the server-unavailable message, 452 means the server
				// is out of space, 530 means login failed, and 550 and 553 both report a missing
				// file. Any other code gets the generic message.
				switch (replyCode)
				{
					case 421:
					case 425:
					case 426:
					case 450:
						MessageBox.Show(this, "数据存储服务器不能使用，请检查网络或者联系系统管理员", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					case 452:
						MessageBox.Show(this, "数据存储服务器磁盘空间不足，请联系系统管理员", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					case 530:
						MessageBox.Show(this, "无法登录数据存储服务器，请检查网络或者联系系统管理员", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
                    case 550:
                        MessageBox.Show(this, "请求的文件不存在", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
					case 553:
						MessageBox.Show(this, "请求的文件不存在", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					default:
						MessageBox.Show(this, "数据存储服务器发生未知的错误，请联系系统管理员", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
				}
			}
		}



		#region "designer"

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Label_FileName = new System.Windows.Forms.Label();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.PictureBox_DownloadFile = new System.Windows.Forms.PictureBox();
            this.ProgressBar_Download = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_DownloadFile)).BeginInit();
            this.SuspendLayout();
            // 
            // Label_FileName
            // 
            this.Label_FileName.AutoEllipsis = true;
            this.Label_FileName.Location = new System.Drawing.Point(12, 102);
            this.Label_FileName.Name = "Label_FileName";
            this.Label_FileName.Size = new System.Drawing.Size(283, 21);
            this.Label_FileName.TabIndex = 12;
            this.Label_FileName.Text = "正在下载:";
            this.Label_FileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.Location = new System.Drawing.Point(307, 130);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.Button_Cancel.TabIndex = 14;
            this.Button_Cancel.Text = "取消";
            this.Button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // PictureBox_DownloadFile
            // 
            this.PictureBox_DownloadFile.BackgroundImage = global::Revit.Archive.Properties.Resource.FTPDownload;
            this.PictureBox_DownloadFile.Location = new System.Drawing.Point(12, 12);
            this.PictureBox_DownloadFile.Name = "PictureBox_DownloadFile";
            this.PictureBox_DownloadFile.Size = new System.Drawing.Size(281, 74);
            this.PictureBox_DownloadFile.TabIndex = 10;
            this.PictureBox_DownloadFile.TabStop = false;
            // 
            // ProgressBar_Download
            // 
            this.ProgressBar_Download.Location = new System.Drawing.Point(12, 130);
            this.ProgressBar_Download.Name = "ProgressBar_Download";
            this.ProgressBar_Download.Size = new System.Drawing.Size(283, 23);
            this.ProgressBar_Download.TabIndex = 15;
            // 
            // DownloadFileForm
            // 
            this.ClientSize = new System.Drawing.Size(394, 178);
            this.Controls.Add(this.ProgressBar_Download);
            this.Controls.Add(this.Button_Cancel);
            this.Controls.Add(this.Label_FileName);
            this.Controls.Add(this.PictureBox_DownloadFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "XtraDownloadFileForm";
            this.Text = "正在下载文件. . . . .";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadFileForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_DownloadFile)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
    }
}
