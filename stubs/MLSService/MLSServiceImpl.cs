// Part of the MLS web service stand-in: the operations of IMLSService, done on the Store.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using WCF.CAD.Common;
using WCF.FileTransfer.Ftp;

namespace MLSService
{
    /// <summary>
    /// IMLSService的实现；调用逐个执行，每次修改后写回对应的表
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class MLSServiceImpl : IMLSService
    {
        /// <summary>
        /// 条码前缀；条码只用RevitHelper.ConvertCode39能画出的数字、大写字母和“-”
        /// </summary>
        private const string BarCodePrefix = "RA-";

        private readonly Store _Store;

        public MLSServiceImpl(Store store)
        {
            _Store = store;
        }

        public FtpServerInfo GetFtpServerInfo(FTPType ftpType)
        {
            Log("GetFtpServerInfo " + ftpType);
            // 设置格式：地址;端口;是否匿名;用户名;密码
            string value = ConfigurationManager.AppSettings["Ftp." + ftpType];
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            string[] parts = value.Split(';');
            return new FtpServerInfo
            {
                ServerAddress = parts[0],
                Port = int.Parse(parts[1]),
                IsAnonymous = bool.Parse(parts[2]),
                UserName = parts[3],
                Password = parts[4]
            };
        }

        public string BarCode_GetBarCode(PlottingDraw draw)
        {
            // 计数先写回再发出，重启后也不会重复；13位：RA-加10位数字
            _Store.BarCodeCounter++;
            _Store.Save("BarCodeCounter", _Store.BarCodeCounter);
            string code = BarCodePrefix + _Store.BarCodeCounter.ToString("D10");
            Log("BarCode_GetBarCode " + code);
            return code;
        }

        public bool PlottingDraw_Insert1(List<PlottingDraw> list)
        {
            Log("PlottingDraw_Insert1 " + (list == null ? 0 : list.Count));
            if (list == null)
            {
                return false;
            }
            foreach (PlottingDraw draw in list)
            {
                draw.ID = NextID(_Store.PlottingDraws.Select(d => d.ID));
                _Store.PlottingDraws.Add(draw);
            }
            _Store.Save("PlottingDraw", _Store.PlottingDraws);
            return true;
        }

        public bool ApplicationLog_Insert(ApplicationLog log)
        {
            Log("ApplicationLog_Insert " + (log == null ? "" : log.ExTitle));
            if (log == null)
            {
                return false;
            }
            _Store.Logs.Add(log);
            _Store.Save("ApplicationLog", _Store.Logs);
            return true;
        }

        public List<TitleBlockCategory> TitleBlockCategory_GetListAll()
        {
            Log("TitleBlockCategory_GetListAll");
            // 从根分类开始逐层取子分类，父分类总在子分类之前
            List<TitleBlockCategory> result = new List<TitleBlockCategory>();
            List<int> parents = new List<int> { 0 };
            while (parents.Count > 0)
            {
                List<TitleBlockCategory> level = _Store.Categories
                    .Where(c => parents.Contains(c.ParentID) && !result.Contains(c))
                    .OrderBy(c => c.ID)
                    .ToList();
                result.AddRange(level);
                parents = level.Select(c => c.ID).ToList();
            }
            return result;
        }

        public TitleBlockCategory TitleBlockCategory_Insert(TitleBlockCategory category)
        {
            Log("TitleBlockCategory_Insert " + (category == null ? "" : category.Name));
            if (category == null)
            {
                return null;
            }
            category.ID = NextID(_Store.Categories.Select(c => c.ID));
            _Store.Categories.Add(category);
            _Store.Save("TitleBlockCategory", _Store.Categories);
            return category;
        }

        public bool TitleBlockCategory_Update(TitleBlockCategory category)
        {
            Log("TitleBlockCategory_Update " + (category == null ? "" : category.ID.ToString()));
            int index = category == null ? -1 : _Store.Categories.FindIndex(c => c.ID == category.ID);
            if (index < 0)
            {
                return false;
            }
            _Store.Categories[index] = category;
            _Store.Save("TitleBlockCategory", _Store.Categories);
            return true;
        }

        public bool TitleBlockCategory_Delete(int id)
        {
            Log("TitleBlockCategory_Delete " + id);
            if (_Store.Categories.RemoveAll(c => c.ID == id) == 0)
            {
                return false;
            }
            _Store.Save("TitleBlockCategory", _Store.Categories);
            return true;
        }

        public List<TitleBlockFile> TitleBlockFile_GetListByParentID(int parentID)
        {
            Log("TitleBlockFile_GetListByParentID " + parentID);
            return _Store.Files.Where(f => f.ParentID == parentID).OrderBy(f => f.ID).ToList();
        }

        public List<TitleBlockFile> TitleBlockFile_GetLessListByParentID(int parentID)
        {
            Log("TitleBlockFile_GetLessListByParentID " + parentID);
            return _Store.Files.Where(f => f.ParentID == parentID).OrderBy(f => f.ID).Select(WithoutContents).ToList();
        }

        public TitleBlockFile TitleBlockFile_GetByID(int id)
        {
            Log("TitleBlockFile_GetByID " + id);
            return _Store.Files.Find(f => f.ID == id);
        }

        public TitleBlockFile TitleBlockFile_Insert(TitleBlockFile file)
        {
            Log("TitleBlockFile_Insert " + (file == null ? "" : file.Name));
            if (file == null)
            {
                return null;
            }
            file.ID = NextID(_Store.Files.Select(f => f.ID));
            _Store.Files.Add(file);
            _Store.Save("TitleBlockFile", _Store.Files);
            return file;
        }

        public bool TitleBlockFile_Update(TitleBlockFile file)
        {
            Log("TitleBlockFile_Update " + (file == null ? "" : file.ID.ToString()));
            int index = file == null ? -1 : _Store.Files.FindIndex(f => f.ID == file.ID);
            if (index < 0)
            {
                return false;
            }
            if (file.DBFile == null)
            {
                file.DBFile = _Store.Files[index].DBFile;
            }
            _Store.Files[index] = file;
            _Store.Save("TitleBlockFile", _Store.Files);
            return true;
        }

        public bool TitleBlockFile_Delete(int id)
        {
            Log("TitleBlockFile_Delete " + id);
            if (_Store.Files.RemoveAll(f => f.ID == id) == 0)
            {
                return false;
            }
            _Store.Save("TitleBlockFile", _Store.Files);
            return true;
        }

        public int UpgradeRecord_CompareVersion(string addinVersion, string updaterVersion)
        {
            UpgradeRecord record = _Store.UpgradeRecords.LastOrDefault();
            int result = 0;
            if (record != null && (!IsAtLeast(addinVersion, record.Version) || !IsAtLeast(updaterVersion, record.UpgradeVersion)))
            {
                result = record.IsMandatory ? 2 : 1;
            }
            Log("UpgradeRecord_CompareVersion " + addinVersion + " " + updaterVersion + " -> " + result);
            return result;
        }

        public List<SimpleUserView> SimpleUserView_GetLoginNameAndPasswordList0(string loginName, string password, string address)
        {
            List<SimpleUserView> users = _Store.Users
                .Where(u => u.LoginName == loginName && string.Equals(u.Password, password, StringComparison.OrdinalIgnoreCase))
                .ToList();
            Log("SimpleUserView_GetLoginNameAndPasswordList0 " + loginName + " -> " + users.Count);
            return users;
        }

        /// <summary>
        /// 给出的版本不低于记录的版本；记录没有版本时总是满足，给出的版本无法解析时不满足
        /// </summary>
        private static bool IsAtLeast(string given, string required)
        {
            Version requiredVersion;
            if (!Version.TryParse(required, out requiredVersion))
            {
                return true;
            }
            Version givenVersion;
            return Version.TryParse(given, out givenVersion) && givenVersion >= requiredVersion;
        }

        private static int NextID(IEnumerable<int> ids)
        {
            return ids.DefaultIfEmpty(0).Max() + 1;
        }

        private static TitleBlockFile WithoutContents(TitleBlockFile f)
        {
            return new TitleBlockFile
            {
                ID = f.ID,
                ParentID = f.ParentID,
                ParentName = f.ParentName,
                Name = f.Name,
                Size = f.Size,
                CreationDate = f.CreationDate,
                LastModificationDate = f.LastModificationDate,
                Desc = f.Desc,
                CreateUserID = f.CreateUserID,
                CreateUserName = f.CreateUserName
            };
        }

        private static void Log(string text)
        {
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text);
        }
    }
}
