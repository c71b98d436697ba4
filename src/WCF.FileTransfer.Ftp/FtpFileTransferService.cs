using System;
using System.IO;
using System.Net;
using System.Threading;
using FluentFTP;

namespace WCF.FileTransfer.Ftp
{
    /// <summary>
    /// A stateful FTP session driven step by step (connect, log in, change folders, move files),
    /// handing the work on to FluentFTP's FtpClient. An error reply of the server surfaces as
    /// FtpReplyException with its reply code.
    /// </summary>
    public class FtpFileTransferService
    {
        private FtpClient _client;
        private volatile bool _aborted;

        /// <summary>
        /// Bytes of the current file reported so far.
        /// </summary>
        private long _fileBytes;

        /// <summary>
        /// 传输进度，BytesTransferred为当前文件已传输的字节数
        /// </summary>
        public event FileTransferStatusEventHandler FileTransferStatus;

        public bool Connected
        {
            get
            {
                FtpClient client = _client;
                return client != null && client.IsConnected;
            }
        }

        /// <summary>
        /// Remembers the server. FluentFTP signs in as it connects, so the control connection
        /// opens in Login.
        /// </summary>
        public void Connect(IPEndPoint endPoint)
        {
            _aborted = false;
            _client = new FtpClient(endPoint.Address.ToString(), endPoint.Port, new NetworkCredential("anonymous", "anonymous@"));
        }

        /// <summary>
        /// 匿名登录
        /// </summary>
        public void Login()
        {
            Login("anonymous", "anonymous@");
        }

        public void Login(string userName, string password)
        {
            FtpClient client = GetClient();
            client.Credentials = new NetworkCredential(userName, password);
            Run(() => { client.Connect(); return true; });
        }

        /// <summary>
        /// 进入当前文件夹下的子文件夹
        /// </summary>
        public void ChangeCurrentFolder(string folderName)
        {
            FtpClient client = GetClient();
            Run(() => { client.SetWorkingDirectory(folderName); return true; });
        }

        /// <summary>
        /// 在当前文件夹下新建文件夹，已存在时服务器返回错误
        /// </summary>
        public void CreateFolder(string folderName)
        {
            Command("MKD " + folderName);
        }

        /// <summary>
        /// 返回上一级文件夹（CDUP）
        /// </summary>
        public void ChangeToParentFolder()
        {
            Command("CDUP");
        }

        /// <summary>
        /// 把本地文件上传到当前文件夹，已有同名文件时覆盖
        /// </summary>
        public void SendFile(string localFileName, string remoteFileName)
        {
            FtpClient client = GetClient();
            if (!File.Exists(localFileName))
            {
                throw new FileNotFoundException("本地文件不存在：" + localFileName, localFileName);
            }
            OnFileTransferStatus(0);
            FtpStatus status = Run(() => client.UploadFile(localFileName, remoteFileName, FtpRemoteExists.Overwrite, false, FtpVerify.None, OnProgress));
            if (status != FtpStatus.Success)
            {
                throw new IOException("上传文件失败：" + localFileName);
            }
        }

        /// <summary>
        /// 把当前文件夹下的文件下载到本地，已有同名文件时覆盖
        /// </summary>
        public void ReceiveFile(string remoteFileName, string localFileName)
        {
            FtpClient client = GetClient();
            OnFileTransferStatus(0);
            FtpStatus status = Run(() => client.DownloadFile(localFileName, remoteFileName, FtpLocalExists.Overwrite, FtpVerify.None, OnProgress));
            if (status != FtpStatus.Success)
            {
                // FluentFTP reports a missing remote file as a failed status, not as the server's
                // 550 reply to RETR, so that reply is rebuilt here.
                if (!Run(() => client.FileExists(remoteFileName)))
                {
                    throw new FtpReplyException(new FtpReply(550, "文件不存在：" + remoteFileName), null);
                }
                throw new IOException("下载文件失败：" + remoteFileName);
            }
        }

        /// <summary>
        /// Stops the running transfer at its next block; called from another thread than the
        /// one transferring.
        /// </summary>
        public void Abort()
        {
            _aborted = true;
        }

        /// <summary>
        /// Closes the session. After Abort the client is closed in the background, so a caller
        /// on the UI thread never waits for the transfer thread to let go of it.
        /// </summary>
        public void Disconnect()
        {
            FtpClient client = _client;
            if (client == null)
            {
                return;
            }
            _client = null;
            if (_aborted)
            {
                ThreadPool.QueueUserWorkItem(state => CloseClient(client));
            }
            else
            {
                CloseClient(client);
            }
        }

        private static void CloseClient(FtpClient client)
        {
            try
            {
                if (client.IsConnected)
                {
                    client.Disconnect();
                }
            }
            catch (Exception)
            {
                // The connection may already be gone; disposing below is all that is left.
            }
            finally
            {
                client.Dispose();
            }
        }

        private FtpClient GetClient()
        {
            FtpClient client = _client;
            if (client == null)
            {
                throw new InvalidOperationException("FTP连接尚未建立");
            }
            return client;
        }

        /// <summary>
        /// Sends a raw command; an error reply throws FtpReplyException.
        /// </summary>
        private void Command(string command)
        {
            FtpClient client = GetClient();
            FluentFTP.FtpReply reply = Run(() => client.Execute(command));
            if (!reply.Success)
            {
                throw new FtpReplyException(new FtpReply(ParseCode(reply.Code), reply.Message), null);
            }
        }

        private void OnProgress(FtpProgress progress)
        {
            if (_aborted)
            {
                throw new OperationCanceledException("文件传输已取消");
            }
            // FluentFTP ends an upload with a report of 0 bytes; the count only goes up within
            // one file.
            if (progress.TransferredBytes >= _fileBytes)
            {
                OnFileTransferStatus(progress.TransferredBytes);
            }
        }

        private void OnFileTransferStatus(long bytesTransferred)
        {
            _fileBytes = bytesTransferred;
            FileTransferStatusEventHandler handler = FileTransferStatus;
            if (handler != null)
            {
                handler(this, new FileTransferStatusEventArgs(bytesTransferred));
            }
        }

        /// <summary>
        /// Runs a FluentFTP call and turns the server's error reply found anywhere in the
        /// exception chain (FtpCommandException, FtpAuthenticationException) into FtpReplyException.
        /// </summary>
        private static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                for (Exception inner = ex; inner != null; inner = inner.InnerException)
                {
                    FtpCommandException commandException = inner as FtpCommandException;
                    if (commandException != null)
                    {
                        FtpReply reply = new FtpReply(ParseCode(commandException.CompletionCode), commandException.Message);
                        throw new FtpReplyException(reply, ex);
                    }
                }
                throw;
            }
        }

        private static int ParseCode(string code)
        {
            int value;
            return int.TryParse(code, out value) ? value : 0;
        }
    }
}
