/*
 * Wraps one client FTP transfer service to upload and download project files, notice files,
 * upgrade packages and plotted drawing outputs. The constructor looks up server information for
 * the requested FTP type and builds a single transfer service that every method reuses. Each
 * method fills a SameDestinationFtpTransferFileItemCollection with folder names and then one item
 * per file, and hands it to a single UploadFile or DownloadFile call whose bool becomes the
 * result. Most methods first compare the FTP type fixed at construction and show an error and
 * return false on a mismatch. All downloads except the upgrade download check each local path with
 * IsInFolder before queuing it. Socket exceptions are logged and turned into false, while any
 * other exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using WCF.CommonUtils;
using WCF.CAD.Common;
using WCF.FileTransfer.Ftp;

using log4net;

namespace Revit.Archive
{
    /// <summary>
    /// One instance is bound to one FTP type for its whole life. Calling a method meant for another
    /// type shows a message box and returns false rather than throwing.
    /// </summary>
    public class FTPHepler
    {
        /// <summary>
        /// Shared by every instance and used only to record socket failures. Each write is guarded
        /// by IsErrorEnabled.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(FTPHepler));

        // FTP服务
        private ClientFtpFileTransferService DefaultFtpFileTransferService = null;

        /// <summary>
        /// Set once in the constructor and never changed. The upload methods and the list-based
        /// download methods test it to choose their remote folder, or to refuse with an error.
        /// </summary>
        private FTPType fType;

        /// <summary>
        /// FTP服务构造
        /// </summary>
        /// <param name="ftpType"></param>
        public FTPHepler(FTPType ftpType)
        {
            // Stored before the server lookup. If that lookup fails the constructor throws, so no
            // half-built instance escapes.
            fType = ftpType;

            // When the service returns null, the exception below stops construction. A constructed
            // helper therefore always has a non-null transfer service.
            FtpServerInfo ftpServerInfo = ServiceHepler_CAD.MLSService.GetFtpServerInfo(ftpType);
            if (ftpServerInfo == null)
            {
                throw new Exception("获取文件服务器信息失败！");
            }
            DefaultFtpFileTransferService = new ClientFtpFileTransferService(ftpServerInfo);
        }

        /// <summary>
        /// 上传电子文件
        /// </summary>
        /// <param name="eFile"></param>
        /// <returns></returns>
        public bool UpLoadEFile(String fileName, MLSFilse eFile)
        {
            // Single-file upload: the caller's local fileName is stored remotely under
            // eFile.StorageName.
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();

            // Only a ProjectFTP helper may upload here. The remote folders are "ProjectFile" and
            // then the project ID, so ProjectID 42 gives ProjectFile then 42.
            if (fType == FTPType.ProjectFTP)
            {
                Coll.AddFolderName("ProjectFile");
                Coll.AddFolderName(eFile.ProjectID.ToString());
            }
            else
            {
                BaseHelper.ShowError("请先创建FTP服务，再上传文件。");
                return false;
            }
            // The size is taken from the record, not read from the local file.
            Coll.AddFtpTransferFileItem(new FtpTransferFileItem(fileName, eFile.StorageName, eFile.Size));

            try
            {
                // The service's own bool is passed straight back. Only SocketException is caught
                // here, so other transfer errors propagate.
                return DefaultFtpFileTransferService.UploadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }


        /// <summary>
        /// Batch upload in one transfer call. Each file's LocalPath is the source, so no separate
        /// file name is taken.
        /// </summary>
        public bool UpLoadEFile(List<MLSFilse> eFileList)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();

            if (fType == FTPType.ProjectFTP)
            {
                Coll.AddFolderName("ProjectFile");
                // The project folder comes from the first element alone. Every file in the list is
                // placed under that project's folder, whatever its own ProjectID, and the list
                // must hold at least one entry.
                Coll.AddFolderName(eFileList[0].ProjectID.ToString());
            }
            else
            {
                BaseHelper.ShowWarning("请先创建FTP服务，再上传文件。");
                return false;
            }
            // Items are queued in list order, one per file, each keeping its own StorageName and
            // Size.
            for (int i = 0; i < eFileList.Count; i++)
            {
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(eFileList[i].LocalPath, eFileList[i].StorageName, eFileList[i].Size));
            }
            try
            {
                return DefaultFtpFileTransferService.UploadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Same flow as the MLSFilse overload, applied to a pending-archive record.
        /// </summary>
        public bool UpLoadEFile(String fileName, WaitArchiveFile eFile)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();
            if (fType == FTPType.ProjectFTP)
            {
                Coll.AddFolderName("ProjectFile");
                Coll.AddFolderName(eFile.ProjectID.ToString());
            }
            else
            {
                BaseHelper.ShowError("请先创建FTP服务，再上传文件。");
                return false;
            }
            Coll.AddFtpTransferFileItem(new FtpTransferFileItem(fileName, eFile.StorageName, eFile.Size));

            try
            {
                return DefaultFtpFileTransferService.UploadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Notice files go to one fixed folder with no project ID level, so every notice shares the
        /// same remote directory.
        /// </summary>
        public bool UpLoadEFile(String fileName, SystemNotice eFile)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();
            if (fType == FTPType.ProjectFTP)
            {
                Coll.AddFolderName("系统通知");
            }
            else
            {
                BaseHelper.ShowError("请先创建FTP服务，再上传文件。");
                return false;
            }
            Coll.AddFtpTransferFileItem(new FtpTransferFileItem(fileName, eFile.StorageName, eFile.Size));

            try
            {
                return DefaultFtpFileTransferService.UploadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// 上传升级文件
        /// </summary>
        /// <param name="ZipFileName"></param>
        /// <param name="ExeFileName"></param>
        /// <param name="eFile"></param>
        /// <param name="flag">1:只上传update.zip；2：只上传AutoUpdateApplication.exe；3：都传</param>
        /// <returns></returns>
        public bool UpLoadUpdateEFile(String ZipFileName, String ExeFileName, UpgradeRecord eFile, int flag)
        {
            // Uploads upgrade artifacts into the fixed "UpdateFile" folder, and only on a
            // ProjectFTP helper.
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();

            if (fType == FTPType.ProjectFTP)
            {
                Coll.AddFolderName("UpdateFile");
            }
            else
            {
                BaseHelper.ShowError("请先创建FTP服务，再上传文件。");
                return false;
            }

            // flag 1 queues only the zip under StorageName. flag 2 queues only the exe under
            // StorageNameUpgrade. flag 3 queues both, zip first. Any other value queues no file,
            // but the collection is still passed to UploadFile. Whenever the exe is included,
            // SizeUpgradeFile must hold a value, because .Value throws on an empty nullable.
            if (flag == 1)
            {
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(ZipFileName, eFile.StorageName, eFile.Size));
            }
            else if (flag == 2)
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(ExeFileName, eFile.StorageNameUpgrade, eFile.SizeUpgradeFile.Value));
            else if (flag == 3)
            {
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(ZipFileName, eFile.StorageName, eFile.Size));
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(ExeFileName, eFile.StorageNameUpgrade, eFile.SizeUpgradeFile.Value));

            }
            try
            {
                return DefaultFtpFileTransferService.UploadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Downloads from the same "UpdateFile" folder that UpLoadUpdateEFile writes to. There is
        /// no FTP type check and no IsInFolder check, because the local names are fixed literals
        /// joined to selectedPath.
        /// </summary>
        public bool DownLoadUpdateEFile(String selectedPath, UpgradeRecord eFile, int flag)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();

            Coll.AddFolderName("UpdateFile");
            // flag 1 saves update.zip, and flag 2 saves the exe as AutoUpdateApplication1.exe. The
            // values 0, 3 and -1 fetch both files, exe first. Any other flag queues nothing.
            if (flag == 1)
            {
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(System.IO.Path.Combine(selectedPath, "update.zip"), eFile.StorageName, "update.zip", eFile.Size, true));
            }
            else if (flag == 2)
            {
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(System.IO.Path.Combine(selectedPath, "AutoUpdateApplication1.exe"), eFile.StorageNameUpgrade, "AutoUpdateApplication1.exe", eFile.SizeUpgradeFile.Value, true));
            }
            else if (flag == 0 || flag == 3 || flag == -1)
            {
                // The exe is stored locally under a name ending in "1", which differs from the
                // ExeFileName used on upload.
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(System.IO.Path.Combine(selectedPath, "AutoUpdateApplication1.exe"), eFile.StorageNameUpgrade, "AutoUpdateApplication1.exe", eFile.SizeUpgradeFile.Value, true));
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(System.IO.Path.Combine(selectedPath, "update.zip"), eFile.StorageName, "update.zip", eFile.Size, true));
            }
            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Downloads one project file under a local name built from Title plus ExtendName.
        /// </summary>
        public bool DownLoadEFileNotVersion(string selectedPath, MLSFilse eFile)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();
            Coll.AddFolderName("ProjectFile");
            Coll.AddFolderName(eFile.ProjectID.ToString());
            // The two parts are joined with nothing between them, so any dot must already be in
            // ExtendName. For example, "plan" plus ".rvt" gives "plan.rvt".
            string path = System.IO.Path.Combine(selectedPath, eFile.Title + eFile.ExtendName);
            // A name that resolves outside selectedPath is refused before anything is queued, for
            // example one containing "..\\" segments. The rejected path is shown to the user.
            if (!IsInFolder(selectedPath, path))
            {
                BaseHelper.ShowError("文件名无效：" + path);
                return false;
            }
            Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, eFile.StorageName, eFile.Title + eFile.ExtendName, eFile.Size, true));
            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Same project-folder download as DownLoadEFileNotVersion, but the local name is
        /// DisplayName as stored on the record.
        /// </summary>
        public bool DownLoadEFile(string selectedPath, MLSFilse eFile)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            Coll.AddFolderName("ProjectFile");
            Coll.AddFolderName(eFile.ProjectID.ToString());


            // Path.Combine returns DisplayName alone when it is rooted. IsInFolder then rejects it
            // unless it happens to lie inside selectedPath.
            string path = System.IO.Path.Combine(selectedPath, eFile.DisplayName);
            if (!IsInFolder(selectedPath, path))
            {
                BaseHelper.ShowError("文件名无效：" + path);
                return false;
            }

            Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, eFile.StorageName, eFile.DisplayName, eFile.Size, true));
            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }


        }

        /// <summary>
        /// Reads from the same fixed notice folder that the SystemNotice upload writes to. No
        /// project ID level is added.
        /// </summary>
        public bool DownLoadEFile(string selectedPath, SystemNotice eFile)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();

            Coll.AddFolderName("系统通知");


            string path = System.IO.Path.Combine(selectedPath, eFile.DisplayName);
            if (!IsInFolder(selectedPath, path))
            {
                BaseHelper.ShowError("文件名无效：" + path);
                return false;
            }

            Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, eFile.StorageName, eFile.DisplayName, eFile.Size, true));
            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Pending-archive download into the project folder of eFile.ProjectID.
        /// </summary>
        public bool DownLoadEFile(string selectedPath, WaitArchiveFile eFile)
        {
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            Coll.AddFolderName("ProjectFile");
            Coll.AddFolderName(eFile.ProjectID.ToString());

            // Joined with a literal backslash instead of Path.Combine, so a rooted DisplayName is
            // appended after selectedPath rather than replacing it. IsInFolder still resolves the
            // result before accepting it.
            string path = selectedPath + "\\" + eFile.DisplayName;
            if (!IsInFolder(selectedPath, path))
            {
                BaseHelper.ShowError("文件名无效：" + path);
                return false;
            }

            // The local file is named after DisplayName, but the third item argument is Title.
            Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, eFile.StorageName, eFile.Title, eFile.Size, true));
            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }


        /// <summary>
        /// 上传图纸文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileList"></param>
        /// <returns></returns>
        public bool UpLoadPlotFile(string filePath, List<PlottingDraw> fileList)
        {
            // Plot outputs go to the "Plot" folder and are accepted only on an EDCPFTP helper.
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();

            if (fType == FTPType.EDCPFTP)
            {
                Coll.AddFolderName("Plot");
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            // Three items per drawing, in the order plt, dwg, dwf. Each is read from a subfolder
            // named after the barcode and stored remotely as barcode plus extension. With filePath
            // "C:\\out\\" and BarCode "B01", the plt comes from "C:\\out\\B01\\B01.plt". filePath
            // is concatenated directly, so it needs a trailing separator.
            foreach (PlottingDraw f in fileList)
            {
                // plt文件、dwg文件：
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(string.Format("{0}{1}.plt", filePath + f.BarCode + "\\", f.BarCode), f.BarCode + ".plt", f.Size));
                // All three formats report the same f.Size, taken from the drawing record rather
                // than from each file.
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(string.Format("{0}{1}.dwg", filePath + f.BarCode + "\\", f.BarCode), f.BarCode + ".dwg", f.Size));

                //新修改的dwf文件格式：
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(string.Format("{0}{1}.dwf", filePath + f.BarCode + "\\", f.BarCode), f.BarCode + ".dwf", f.Size));
            }

            try
            {
                return DefaultFtpFileTransferService.UploadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }


        /// <summary>
        /// 上传生成的PDF
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileList"></param>
        /// <returns></returns>
        public bool UpLoadPdfFile(string filePath, List<PlottingDraw> fileList)
        {
            // PDF upload is allowed only for a RevitArchiveSite helper, and files land in the
            // "Pdf" folder.
            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();

            if (fType == FTPType.RevitArchiveSite)
            {
                Coll.AddFolderName("Pdf");
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            // Unlike UpLoadPlotFile, there is no barcode subfolder: "C:\\out\\" and "B01" give
            // "C:\\out\\B01.pdf", uploaded as "B01.pdf".
            foreach (PlottingDraw f in fileList)
            {
                // pdf文件：
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(string.Format("{0}{1}.pdf", filePath, f.BarCode), f.BarCode + ".pdf", f.Size));
            }

            try
            {
                return DefaultFtpFileTransferService.UploadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }


        /// <summary>
        /// Downloads the plt output for each archived drawing. A null or empty list returns false
        /// without any message.
        /// </summary>
        public bool DownLoadPltEFile(string selectedPath, List<ArchiveDrawView> dFileList)
        {
            if (dFileList == null || dFileList.Count == 0)
                return false;

            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            // The remote folder uses the globally current project ID, not a value from each
            // drawing.
            if (fType == FTPType.EDCPFTP)
            {
                Coll.AddFolderName("Project");
                Coll.AddFolderName(BaseHelper.CurrentProjectID.ToString());
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            String newName = "";
            foreach (ArchiveDrawView f in dFileList)
            {
                // Local names are number-name-barcode.plt, with slashes in the number turned into
                // dashes. Number "A/12", Name "Plan" and BarCode "B01" give "A-12-Plan-B01.plt".
                newName = ChangeDrawNum(f.Number);
                string path = System.IO.Path.Combine(selectedPath, newName + "-" + f.Name + "-" + f.BarCode + ".plt");
                // A single invalid name aborts the whole batch before the transfer starts, so none
                // of the files are downloaded.
                if (!IsInFolder(selectedPath, path))
                {
                    BaseHelper.ShowError("文件名无效：" + path);
                    return false;
                }

                // The remote name keeps StorageName up to its first dot and appends ".plt", so
                // "abc.dwg" becomes "abc.plt". StorageName must contain a dot, because IndexOf
                // returns -1 otherwise and Substring then throws.
                string pltLocalName = f.StorageName.Substring(0, f.StorageName.IndexOf('.')) + ".plt";

                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, pltLocalName, f.Name, f.Size, true));
            }

            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }


        /// <summary>
        /// 替换存储路径中的“/”为“-”
        /// </summary>
        /// <param name="drawNum"></param>
        /// <returns></returns>
        public string ChangeDrawNum(string drawNum)
        {
            String temp = "";

            // Numbers without "/" come back unchanged. With a slash every piece gets a trailing
            // "-" and the last one is dropped, so "A/12" becomes "A-12".
            if (drawNum.Contains('/'))
            {
                // Each piece is followed by "-", and the final dash is cut off afterwards. Empty
                // pieces survive, so "A//B" gives "A--B" and "/A" gives "-A". A null number throws
                // at Contains before reaching this point.
                foreach (string s in drawNum.Split('/'))
                {
                    temp += s + "-";
                }

                return temp.Substring(0, temp.Length - 1);
            }
            else return drawNum;
        }

        /// <summary>
        /// 判断文件路径是否位于下载目录之内
        /// </summary>
        /// <param name="folder">下载目录</param>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        private static bool IsInFolder(string folder, string path)
        {
            // An empty or null folder means the current working directory. GetFullPath resolves
            // relative parts against it.
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator keeps a sibling directory from matching by prefix. Base
            // "C:\\Out\\" does not match "C:\\Output\\x.plt", which a bare "C:\\Out" would.
            if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                baseFull += System.IO.Path.DirectorySeparatorChar;
            // The candidate is fully resolved first, so ".." segments are collapsed before the
            // comparison. The comparison ignores case, which matches how Windows paths behave.
            return System.IO.Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 下载dwf文件
        /// </summary>
        /// <param name="selectedPath">下载路径</param>
        /// <param name="dFileList">dwf列表：通过 图纸关联视图获取</param>
        /// <returns></returns>
        public bool DownLoadDwfEFile(string selectedPath, List<ArchiveDrawView> dFileList)
        {
            // Same flow as the ArchiveDrawView plt download, but both the local and the remote
            // names end in ".dwf".
            if (dFileList == null || dFileList.Count == 0)
                return false;

            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            if (fType == FTPType.EDCPFTP)
            {
                Coll.AddFolderName("Project");
                Coll.AddFolderName(BaseHelper.CurrentProjectID.ToString());
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            String newName = "";
            foreach (ArchiveDrawView f in dFileList)
            {
                newName = ChangeDrawNum(f.Number);
                string path = System.IO.Path.Combine(selectedPath, newName + "-" + f.Name + "-" + f.BarCode + ".dwf");
                if (!IsInFolder(selectedPath, path))
                {
                    BaseHelper.ShowError("文件名无效：" + path);
                    return false;
                }

                // Takes StorageName up to its first dot, so "abc.dwg" is fetched as "abc.dwf". A
                // StorageName without a dot throws here.
                string local = f.StorageName.Substring(0, f.StorageName.IndexOf('.')) + ".dwf";

                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, local, f.Name, f.Size, true));
            }

            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Downloads archived text documents from the current project's folder. A null or empty
        /// list returns false without any message.
        /// </summary>
        public bool DownLoadEFile(string selectedPath, List<ArchiveTextView> dFileList)
        {
            if (dFileList == null || dFileList.Count == 0)
                return false;

            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            if (fType == FTPType.EDCPFTP)
            {
                Coll.AddFolderName("Project");
                Coll.AddFolderName(BaseHelper.CurrentProjectID.ToString());
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            foreach (ArchiveTextView f in dFileList)
            {
                // Unlike the drawing downloads, Number is used as is without ChangeDrawNum, and a
                // dot is inserted before ExtendName. Number "T3", Name "Spec" and ExtendName
                // "docx" give "T3-Spec.docx".
                string path = System.IO.Path.Combine(selectedPath, f.Number + "-" + f.Name + "." + f.ExtendName);
                if (!IsInFolder(selectedPath, path))
                {
                    BaseHelper.ShowError("文件名无效：" + path);
                    return false;
                }

                // The remote name is StorageName unchanged, with no extension swap.
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, f.StorageName, f.Name, f.Size, true));
            }

            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// 添加图纸定版dwg文件下载
        /// </summary>
        /// <param name="selectedPath">下载目录</param>
        /// <param name="dFileList">要下载的文件列表</param>
        /// <returns></returns>
        public bool DownLoadDwgEFile(string selectedPath, List<PlottingDrawView> dFileList)
        {
            // Finalised drawing dwg download from the "Plot" folder, which UpLoadPlotFile writes
            // to. It is available only on an EDCPFTP helper.
            if (dFileList == null || dFileList.Count == 0)
                return false;

            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            if (fType == FTPType.EDCPFTP)
            {
                Coll.AddFolderName("Plot");
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            String newName = "";
            foreach (PlottingDrawView f in dFileList)
            {
                newName = ChangeDrawNum(f.DrawNumber);
                // DrawNumber "A/12", DrawName "Plan" and PageNum 2 give "A-12-Plan(第2页).dwg"
                // inside selectedPath.
                string path = System.IO.Path.Combine(selectedPath, newName + "-" + f.DrawName + "(第" + f.PageNum + "页).dwg");
                if (!IsInFolder(selectedPath, path))
                {
                    BaseHelper.ShowError("文件名无效：" + path);
                    return false;
                }

                // The remote name is FileName plus ".dwg", so FileName must be stored without an
                // extension.
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, f.FileName + ".dwg", f.DrawName, f.Size, true));
            }

            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        /// 添加图纸定版plt文件下载
        /// </summary>
        /// <param name="selectedPath">下载目录</param>
        /// <param name="dFileList">要下载的文件列表</param>
        /// <returns></returns>
        public bool DownLoadPltEFile(string selectedPath, List<PlottingDrawView> dFileList)
        {
            // Same as the dwg variant, with ".plt" on both the local name and the remote FileName.
            if (dFileList == null || dFileList.Count == 0)
                return false;

            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            if (fType == FTPType.EDCPFTP)
            {
                Coll.AddFolderName("Plot");
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            String newName = "";
            foreach (PlottingDrawView f in dFileList)
            {
                newName = ChangeDrawNum(f.DrawNumber);
                string path = System.IO.Path.Combine(selectedPath, newName + "-" + f.DrawName + "(第" + f.PageNum + "页).plt");
                if (!IsInFolder(selectedPath, path))
                {
                    BaseHelper.ShowError("文件名无效：" + path);
                    return false;
                }

                // One invalid local name stops the method before any plt is fetched.
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, f.FileName + ".plt", f.DrawName, f.Size, true));
            }

            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }

        /// <summary>
        ///  添加图纸定版dwf文件下载
        /// </summary>
        /// <param name="selectedPath">下载目录</param>
        /// <param name="dFileList">要下载的文件列表</param>
        /// <returns></returns>
        public bool DownLoadDwfEFile(string selectedPath, List<PlottingDrawView> dFileList)
        {
            // Same as the dwg variant, with ".dwf" on both the local name and the remote FileName.
            if (dFileList == null || dFileList.Count == 0)
                return false;

            SameDestinationFtpTransferFileItemCollection Coll = new SameDestinationFtpTransferFileItemCollection();


            if (fType == FTPType.EDCPFTP)
            {
                Coll.AddFolderName("Plot");
            }
            else
            {
                BaseHelper.ShowError("请先创建EDCP FTP服务，再上传文件。");
                return false;
            }

            String newName = "";
            foreach (PlottingDrawView f in dFileList)
            {
                newName = ChangeDrawNum(f.DrawNumber);
                string path = System.IO.Path.Combine(selectedPath, newName + "-" + f.DrawName + "(第" + f.PageNum + "页).dwf");
                if (!IsInFolder(selectedPath, path))
                {
                    BaseHelper.ShowError("文件名无效：" + path);
                    return false;
                }

                // Items keep list order, and the single DownloadFile call reports success or
                // failure for the whole batch.
                Coll.AddFtpTransferFileItem(new FtpTransferFileItem(path, f.FileName + ".dwf", f.DrawName, f.Size, true));
            }

            try
            {
                return DefaultFtpFileTransferService.DownloadFile(Coll);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Describes one download request: whether it targets the user's workspace, the local target
    /// folder, and the file records to fetch.
    /// </summary>
    public class DownLoadFile
    {
        /// <summary>
        /// 是否为我的工作区文件
        /// </summary>
        bool isMyWorkSpace;
        public bool IsMyWorkSpace
        {
            get { return isMyWorkSpace; }
            set { isMyWorkSpace = value; }
        }
        /// <summary>
        /// 文件下载路径
        /// </summary>
        String localPath;
        public String LocalPath
        {
            get { return localPath; }
            set { localPath = value; }
        }
        /// <summary>
        /// 实体集合
        /// </summary>
        List<MLSLastVFile> filseList;

        public List<MLSLastVFile> FilseList
        {
            get { return filseList; }
            set { filseList = value; }
        }

        /// <summary>
        /// The list is created empty here, so callers can add records straight away without a null
        /// check.
        /// </summary>
        public DownLoadFile(bool isMyWorkSpace, string localPath)
        {
            this.IsMyWorkSpace = isMyWorkSpace;
            this.LocalPath = localPath;
            this.FilseList = new List<MLSLastVFile>();
        }
    }
}
