using WCF.CAD.Common;

namespace Revit.Archive
{
    /// <summary>
    /// A title-block file as the grids show it: the same record plus its size in KB.
    /// </summary>
    public class TitleBlockFile_UserView : TitleBlockFile
    {
        public TitleBlockFile_UserView(TitleBlockFile file)
        {
            this.ID = file.ID;
            this.ParentID = file.ParentID;
            this.ParentName = file.ParentName;
            this.Name = file.Name;
            this.DBFile = file.DBFile;
            this.Size = file.Size;
            this.CreationDate = file.CreationDate;
            this.LastModificationDate = file.LastModificationDate;
            this.Desc = file.Desc;
            this.CreateUserID = file.CreateUserID;
            this.CreateUserName = file.CreateUserName;
        }

        /// <summary>
        /// 文件大小(KB)，保留两位小数
        /// </summary>
        public string SizeView
        {
            get { return (this.Size / 1024.0).ToString("0.00"); }
        }
    }
}
