using System.IO;

namespace WCF.FileTransfer.Ftp
{
    /// <summary>
    /// One file to send or fetch: the local path, the name on the server and the name shown
    /// while it moves.
    /// </summary>
    public class FtpTransferFileItem
    {
        /// <summary>
        /// 上传项，显示名取本地文件名
        /// </summary>
        public FtpTransferFileItem(string localFileName, string remoteFileName, long size)
            : this(localFileName, remoteFileName, GetName(localFileName), size, false)
        {
        }

        /// <summary>
        /// 下载项（isDownload为true）或指定显示名的上传项
        /// </summary>
        public FtpTransferFileItem(string localFileName, string remoteFileName, string displayFileName, long size, bool isDownload)
        {
            LocalFileName = localFileName;
            RemoteFileName = remoteFileName;
            DisplayFileName = displayFileName;
            Size = size;
            IsDownload = isDownload;
        }

        public string LocalFileName { get; private set; }

        public string RemoteFileName { get; private set; }

        public string DisplayFileName { get; private set; }

        /// <summary>
        /// 调用方给出的文件大小（字节）
        /// </summary>
        public long Size { get; private set; }

        internal bool IsDownload { get; private set; }

        /// <summary>
        /// The bytes this item moves: a local file that is sent counts with its length on disk,
        /// since callers may pass 0 for files made just before the upload.
        /// </summary>
        internal long TransferLength
        {
            get
            {
                if (!IsDownload && File.Exists(LocalFileName))
                {
                    return new FileInfo(LocalFileName).Length;
                }
                return Size;
            }
        }

        /// <summary>
        /// The part after the last '\' or '/', so Windows-style paths give the file name too.
        /// </summary>
        private static string GetName(string path)
        {
            if (path == null)
            {
                return null;
            }
            int index = path.LastIndexOfAny(new char[] { '\\', '/' });
            return index < 0 ? path : path.Substring(index + 1);
        }
    }
}
