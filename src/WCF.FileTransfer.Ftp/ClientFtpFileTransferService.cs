/*
 * Wraps the two progress forms so a caller can upload or download one collection with a single
 * call. Each method builds the form for this server and collection, then starts the transfer from
 * the Shown event so it begins only once the modal dialog is visible. Success is reported as the
 * dialog closing with DialogResult.OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Revit.Archive;

namespace WCF.FileTransfer.Ftp
{
    /// <summary>
    /// Runs one transfer collection against one FTP server through the modal progress dialogs.
    /// </summary>
    public class ClientFtpFileTransferService
    {
        private readonly FtpServerInfo _serverInfo;

        public ClientFtpFileTransferService(FtpServerInfo serverInfo)
        {
            _serverInfo = serverInfo;
        }

        /// <summary>
        /// 显示上传进度窗体并上传，全部成功时返回true
        /// </summary>
        public bool UploadFile(SameDestinationFtpTransferFileItemCollection collection)
        {
            // The using disposes the form after ShowDialog returns, because a modal form is only
            // hidden, not disposed, when it closes.
            using (UploadFileForm form = new UploadFileForm(_serverInfo, new List<SameDestinationFtpTransferFileItemCollection> { collection }))
            {
                form.Shown += (sender, e) => form.StartUploadFile();
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// 显示下载进度窗体并下载，全部成功时返回true
        /// </summary>
        public bool DownloadFile(SameDestinationFtpTransferFileItemCollection collection)
        {
            using (DownloadFileForm form = new DownloadFileForm(_serverInfo, new List<SameDestinationFtpTransferFileItemCollection> { collection }))
            {
                form.Shown += (sender, e) => form.StartDownloadFile();
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
