using System;

namespace WCF.FileTransfer.Ftp
{
    public delegate void FileTransferStatusEventHandler(object sender, FileTransferStatusEventArgs e);

    /// <summary>
    /// Progress of the file being moved.
    /// </summary>
    public class FileTransferStatusEventArgs : EventArgs
    {
        public FileTransferStatusEventArgs(long bytesTransferred)
        {
            BytesTransferred = bytesTransferred;
        }

        /// <summary>
        /// 当前文件已传输的字节数（每个文件从0开始）
        /// </summary>
        public long BytesTransferred { get; private set; }
    }
}
