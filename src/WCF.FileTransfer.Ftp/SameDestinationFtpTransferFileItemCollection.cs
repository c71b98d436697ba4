using System.Collections.Generic;

namespace WCF.FileTransfer.Ftp
{
    /// <summary>
    /// Files that go to (or come from) one server folder, reached by entering RemoteFolderNames
    /// one after another from the login folder.
    /// </summary>
    public class SameDestinationFtpTransferFileItemCollection
    {
        private readonly List<string> remoteFolderNames = new List<string>();
        private readonly List<FtpTransferFileItem> localFileItems = new List<FtpTransferFileItem>();

        public List<string> RemoteFolderNames
        {
            get { return remoteFolderNames; }
        }

        public List<FtpTransferFileItem> LocalFileItems
        {
            get { return localFileItems; }
        }

        /// <summary>
        /// 所有文件的总字节数
        /// </summary>
        public long LocalFileItemsLength
        {
            get
            {
                long total = 0;
                foreach (FtpTransferFileItem item in localFileItems)
                {
                    total += item.TransferLength;
                }
                return total;
            }
        }

        /// <summary>
        /// 追加一级远程文件夹
        /// </summary>
        public void AddFolderName(string folderName)
        {
            remoteFolderNames.Add(folderName);
        }

        public void AddFtpTransferFileItem(FtpTransferFileItem item)
        {
            localFileItems.Add(item);
        }
    }
}
