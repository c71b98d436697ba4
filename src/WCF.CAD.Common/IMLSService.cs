/*
 * Declares the WCF contract that the add-in calls on the MLS server. It covers FTP server lookup,
 * barcode issue, storing archived drawings, logging, title block categories and files, upgrade
 * checks and user login. Every method is an OperationContract, so a client reaches it through a
 * ChannelFactory, as ServiceHepler_CAD does. Every argument and result must therefore be
 * serializable by WCF. Title block files can be listed with their contents or without them, which
 * keeps the list call light.
 */
using System.Collections.Generic;
using System.ServiceModel;
using WCF.FileTransfer.Ftp;

namespace WCF.CAD.Common
{
    /// <summary>
    /// MLS服务契约：图签、条码、归档图纸、日志、用户和升级记录
    /// </summary>
    [ServiceContract]
    public interface IMLSService
    {
        /// <summary>
        /// 取指定类型的FTP服务器信息
        /// </summary>
        [OperationContract]
        FtpServerInfo GetFtpServerInfo(FTPType ftpType);

        /// <summary>
        /// 为图纸生成一个新的13位条码
        /// </summary>
        [OperationContract]
        string BarCode_GetBarCode(PlottingDraw draw);

        /// <summary>
        /// 保存归档图纸
        /// </summary>
        [OperationContract]
        bool PlottingDraw_Insert1(List<PlottingDraw> list);

        /// <summary>
        /// 保存一条日志
        /// </summary>
        [OperationContract]
        bool ApplicationLog_Insert(ApplicationLog log);

        /// <summary>
        /// 所有图签分类，父分类在子分类之前
        /// </summary>
        [OperationContract]
        List<TitleBlockCategory> TitleBlockCategory_GetListAll();

        /// <summary>
        /// 新增分类，返回带新ID的分类
        /// </summary>
        [OperationContract]
        TitleBlockCategory TitleBlockCategory_Insert(TitleBlockCategory category);

        /// <summary>
        /// No separate ID is passed, so the category to change is identified only by what the
        /// argument itself carries. The bool is the server's answer to whether the change took
        /// effect.
        /// </summary>
        [OperationContract]
        bool TitleBlockCategory_Update(TitleBlockCategory category);

        [OperationContract]
        bool TitleBlockCategory_Delete(int id);

        /// <summary>
        /// 分类下的图签文件，含文件内容
        /// </summary>
        [OperationContract]
        List<TitleBlockFile> TitleBlockFile_GetListByParentID(int parentID);

        /// <summary>
        /// 分类下的图签文件，不含文件内容（DBFile为null）
        /// </summary>
        [OperationContract]
        List<TitleBlockFile> TitleBlockFile_GetLessListByParentID(int parentID);

        /// <summary>
        /// Returns a single file looked up by its ID. A caller can list files cheaply with
        /// TitleBlockFile_GetLessListByParentID and then fetch one of them here.
        /// </summary>
        [OperationContract]
        TitleBlockFile TitleBlockFile_GetByID(int id);

        /// <summary>
        /// 新增图签文件，返回带新ID的文件
        /// </summary>
        [OperationContract]
        TitleBlockFile TitleBlockFile_Insert(TitleBlockFile file);

        /// <summary>
        /// 修改图签文件，DBFile为null时保留原文件内容
        /// </summary>
        [OperationContract]
        bool TitleBlockFile_Update(TitleBlockFile file);

        /// <summary>
        /// Like the other update and delete operations, failure comes back as false rather than as
        /// a fault. Communication errors still surface as WCF exceptions on the client side.
        /// </summary>
        [OperationContract]
        bool TitleBlockFile_Delete(int id);

        /// <summary>
        /// 0：无需升级；1：可升级；2：必须升级
        /// </summary>
        [OperationContract]
        int UpgradeRecord_CompareVersion(string addinVersion, string updaterVersion);

        /// <summary>
        /// 登录名和密码（MD5）都匹配的用户
        /// </summary>
        [OperationContract]
        List<SimpleUserView> SimpleUserView_GetLoginNameAndPasswordList0(string loginName, string password, string address);
    }
}
