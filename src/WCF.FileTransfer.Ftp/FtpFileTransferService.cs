using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace WCF.FileTransfer.Ftp
{
    /// <summary>
    /// A stateful FTP session driven step by step (connect, log in, change folders, move files),
    /// handing the work on to the framework's FtpWebRequest (synchronous, passive): the session
    /// keeps the server, the login and the current folder, and each step is one request. An error
    /// reply of the server surfaces as FtpReplyException with its reply code.
    /// </summary>
    public class FtpFileTransferService
    {
        private IPEndPoint _endPoint;
        private NetworkCredential _credentials;
        private readonly List<string> _folders = new List<string>();
        private volatile bool _connected;
        private volatile bool _aborted;

        /// <summary>
        /// 传输进度，BytesTransferred为当前文件已传输的字节数
        /// </summary>
        public event FileTransferStatusEventHandler FileTransferStatus;

        public bool Connected
        {
            get { return _connected; }
        }

        /// <summary>
        /// Remembers the server; the server is first asked in Login.
        /// </summary>
        public void Connect(IPEndPoint endPoint)
        {
            _aborted = false;
            _endPoint = endPoint;
            _folders.Clear();
        }

        /// <summary>
        /// 匿名登录
        /// </summary>
        public void Login()
        {
            Login("anonymous", "anonymous@");
        }

        /// <summary>
        /// Signs in by asking the server for its login folder, so a refused login fails here.
        /// </summary>
        public void Login(string userName, string password)
        {
            _credentials = new NetworkCredential(userName, password);
            Run(Request(WebRequestMethods.Ftp.PrintWorkingDirectory, "").GetResponse).Close();
            _connected = true;
        }

        /// <summary>
        /// 进入当前文件夹下的子文件夹，文件夹不存在时服务器返回错误
        /// </summary>
        public void ChangeCurrentFolder(string folderName)
        {
            _folders.Add(folderName);
            // Listing the folder enters it first (CWD), so a folder that cannot be reached fails here.
            try
            {
                Run(Request(WebRequestMethods.Ftp.ListDirectory, "").GetResponse).Close();
            }
            catch
            {
                _folders.RemoveAt(_folders.Count - 1);
                throw;
            }
        }

        /// <summary>
        /// 在当前文件夹下新建文件夹，已存在时服务器返回错误
        /// </summary>
        public void CreateFolder(string folderName)
        {
            Run(Request(WebRequestMethods.Ftp.MakeDirectory, folderName).GetResponse).Close();
        }

        /// <summary>
        /// 返回上一级文件夹
        /// </summary>
        public void ChangeToParentFolder()
        {
            if (_folders.Count > 0)
            {
                _folders.RemoveAt(_folders.Count - 1);
            }
        }

        /// <summary>
        /// 把本地文件上传到当前文件夹，已有同名文件时覆盖
        /// </summary>
        public void SendFile(string localFileName, string remoteFileName)
        {
            if (!File.Exists(localFileName))
            {
                throw new FileNotFoundException("本地文件不存在：" + localFileName, localFileName);
            }
            FtpWebRequest request = Request(WebRequestMethods.Ftp.UploadFile, remoteFileName);
            using (FileStream local = File.OpenRead(localFileName))
            {
                request.ContentLength = local.Length;
                OnFileTransferStatus(0);
                using (Stream remote = Run(request.GetRequestStream))
                {
                    Copy(local, remote);
                }
            }
            Run(request.GetResponse).Close();
        }

        /// <summary>
        /// 把当前文件夹下的文件下载到本地，已有同名文件时覆盖
        /// </summary>
        public void ReceiveFile(string remoteFileName, string localFileName)
        {
            FtpWebRequest request = Request(WebRequestMethods.Ftp.DownloadFile, remoteFileName);
            OnFileTransferStatus(0);
            using (WebResponse response = Run(request.GetResponse))
            using (Stream remote = response.GetResponseStream())
            using (FileStream local = File.Create(localFileName))
            {
                Copy(remote, local);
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
        /// Ends the session; each request has already closed its connection.
        /// </summary>
        public void Disconnect()
        {
            _connected = false;
        }

        /// <summary>
        /// A request for a name in the current folder ("": the current folder itself).
        /// </summary>
        private FtpWebRequest Request(string method, string name)
        {
            if (_endPoint == null || _credentials == null)
            {
                throw new InvalidOperationException("FTP连接尚未建立");
            }
            string path = "";
            foreach (string folder in _folders)
            {
                path += Uri.EscapeDataString(folder) + "/";
            }
            path += Uri.EscapeDataString(name);
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + _endPoint + "/" + path);
            request.Method = method;
            request.Credentials = _credentials;
            request.UsePassive = true;
            request.UseBinary = true;
            request.KeepAlive = false;
            return request;
        }

        private void Copy(Stream from, Stream to)
        {
            byte[] buffer = new byte[8192];
            long bytes = 0;
            int count;
            while ((count = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (_aborted)
                {
                    throw new OperationCanceledException("文件传输已取消");
                }
                to.Write(buffer, 0, count);
                bytes += count;
                OnFileTransferStatus(bytes);
            }
        }

        private void OnFileTransferStatus(long bytesTransferred)
        {
            FileTransferStatusEventHandler handler = FileTransferStatus;
            if (handler != null)
            {
                handler(this, new FileTransferStatusEventArgs(bytesTransferred));
            }
        }

        /// <summary>
        /// Runs a step of the request; the server's error reply throws FtpReplyException, any
        /// other failure (no answer) its own exception.
        /// </summary>
        private static T Run<T>(Func<T> step)
        {
            try
            {
                return step();
            }
            catch (WebException ex)
            {
                FtpWebResponse response = ex.Response as FtpWebResponse;
                if (ex.Status != WebExceptionStatus.ProtocolError || response == null)
                {
                    throw;
                }
                throw new FtpReplyException(new FtpReply((int)response.StatusCode, response.StatusDescription.Trim()), ex);
            }
        }
    }
}
