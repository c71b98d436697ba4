/*
 * Plain data records exchanged with the WCF services; they hold no logic. TitleBlockCategory rows
 * form a tree through ParentID, and each TitleBlockFile points into that tree by ParentID while
 * also carrying the category name in ParentName. The BaseFunction dialogs build and send these two
 * types. When a TitleBlockFile is updated, a null DBFile means the stored contents are kept, so
 * Size must then keep the stored value too. The other classes describe drawings, archive files,
 * users, logs, notices and upgrade packages.
 */
using System;
using System.Data.Linq;

namespace WCF.CAD.Common
{
    /// <summary>
    /// FTP服务器类型
    /// </summary>
    public enum FTPType
    {
        ProjectFTP,
        EDCPFTP,
        RevitArchiveSite
    }

    /// <summary>
    /// 归档图纸
    /// </summary>
    public class PlottingDraw
    {
        public int ID { get; set; }

        /// <summary>
        /// 条码，也是归档文件名
        /// </summary>
        public string BarCode { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Kept as text, unlike CreationDate, so no date parsing happens on this field.
        /// </summary>
        public string DesignDate { get; set; }

        public string DesignSpeciality { get; set; }

        public string DesignUser { get; set; }

        public decimal DrawHeight { get; set; }

        public string DrawName { get; set; }

        public string DrawNumber { get; set; }

        public decimal DrawWidth { get; set; }

        public string FileName { get; set; }

        public bool IsPrinted { get; set; }

        public string JiaoDui { get; set; }

        public string JSZFZR { get; set; }

        /// <summary>
        /// 图签类型名称
        /// </summary>
        public string PrintType { get; set; }

        public string ProjectName { get; set; }

        public string Proportion { get; set; }

        public string ShenDing { get; set; }

        public string ShenHe { get; set; }

        /// <summary>
        /// A long, so sizes above 2 GB fit; the same holds for the other Size properties below.
        /// </summary>
        public long Size { get; set; }

        public string Version { get; set; }

        public string XMFZR { get; set; }

        public string XMZFZR { get; set; }

        public string XMZG { get; set; }

        public string ZhiTu { get; set; }

        public string ZYFZR { get; set; }

        public int PageNum { get; set; }
    }

    /// <summary>
    /// 定版图纸
    /// </summary>
    public class PlottingDrawView
    {
        /// <summary>
        /// Keeps five of PlottingDraw's fields, with the same names and types.
        /// </summary>
        public string DrawNumber { get; set; }

        public string DrawName { get; set; }

        public int PageNum { get; set; }

        public string FileName { get; set; }

        public long Size { get; set; }
    }

    /// <summary>
    /// 图签分类
    /// </summary>
    public class TitleBlockCategory
    {
        /// <summary>
        /// Identifies the row; the dialogs copy it unchanged into every update.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 父分类ID，0为根分类
        /// </summary>
        public int ParentID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Form_AddCatagery gives new categories "01", and a rename carries the existing value
        /// over.
        /// </summary>
        public string Number { get; set; }
    }

    /// <summary>
    /// 图签文件
    /// </summary>
    public class TitleBlockFile
    {
        public int ID { get; set; }

        /// <summary>
        /// ID of the owning TitleBlockCategory.
        /// </summary>
        public int ParentID { get; set; }

        /// <summary>
        /// A copy of the category name, taken when the file is added; renaming the category in
        /// Form_AddCatagery does not change it.
        /// </summary>
        public string ParentName { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 文件内容
        /// </summary>
        public Binary DBFile { get; set; }

        /// <summary>
        /// 文件大小（字节）
        /// </summary>
        public long Size { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Set on both add and update, while CreationDate is set only on add.
        /// </summary>
        public DateTime LastModificationDate { get; set; }

        public string Desc { get; set; }

        /// <summary>
        /// Stays 0, with CreateUserName null, when a file is added while nobody is logged in.
        /// </summary>
        public int CreateUserID { get; set; }

        public string CreateUserName { get; set; }
    }

    /// <summary>
    /// 用户
    /// </summary>
    public class SimpleUserView
    {
        public int ID { get; set; }

        public string LoginName { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 密码的MD5
        /// </summary>
        public string Password { get; set; }
    }

    /// <summary>
    /// 日志
    /// </summary>
    public class ApplicationLog
    {
        public string ExTitle { get; set; }

        public string ExMessage { get; set; }

        public string MethodName { get; set; }

        public int OperateCategory { get; set; }

        public DateTime OperateDate { get; set; }

        public int UserID { get; set; }
    }

    /// <summary>
    /// 项目电子文件
    /// </summary>
    public class MLSFilse
    {
        public int ProjectID { get; set; }

        public string StorageName { get; set; }

        public long Size { get; set; }

        public string LocalPath { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 扩展名，含“.”
        /// </summary>
        public string ExtendName { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// 最新版本的电子文件
    /// </summary>
    public class MLSLastVFile
    {
    }

    /// <summary>
    /// 待归档文件
    /// </summary>
    public class WaitArchiveFile
    {
        /// <summary>
        /// The same fields as MLSFilse, without LocalPath and ExtendName.
        /// </summary>
        public int ProjectID { get; set; }

        public string StorageName { get; set; }

        public long Size { get; set; }

        public string Title { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// 系统通知
    /// </summary>
    public class SystemNotice
    {
        public string StorageName { get; set; }

        public long Size { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// 升级记录
    /// </summary>
    public class UpgradeRecord
    {
        /// <summary>
        /// 插件版本
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 升级程序版本
        /// </summary>
        public string UpgradeVersion { get; set; }

        /// <summary>
        /// 是否必须升级
        /// </summary>
        public bool IsMandatory { get; set; }

        /// <summary>
        /// 升级包（update.zip）在服务器上的文件名
        /// </summary>
        public string StorageName { get; set; }

        /// <summary>
        /// Size of the package named by StorageName.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// 升级程序在服务器上的文件名
        /// </summary>
        public string StorageNameUpgrade { get; set; }

        /// <summary>
        /// Nullable, unlike Size, so a record may carry no size for the upgrade program.
        /// </summary>
        public long? SizeUpgradeFile { get; set; }
    }

    /// <summary>
    /// 归档图纸
    /// </summary>
    public class ArchiveDrawView
    {
        public string Number { get; set; }

        public string Name { get; set; }

        public string BarCode { get; set; }

        public string StorageName { get; set; }

        public long Size { get; set; }
    }

    /// <summary>
    /// 归档文本文件
    /// </summary>
    public class ArchiveTextView
    {
        public string Number { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 扩展名，不含“.”
        /// </summary>
        public string ExtendName { get; set; }

        /// <summary>
        /// Because ExtendName has no dot here, a dot must be added between the name and the
        /// extension, unlike with MLSFilse.
        /// </summary>
        public string StorageName { get; set; }

        public long Size { get; set; }
    }
}
