// Part of the MLS web service stand-in: its tables, kept as one DataContractSerializer XML file each.
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using WCF.CAD.Common;

namespace MLSService
{
    /// <summary>
    /// 服务的数据：每张表一个XML文件，启动时读入，每次修改后写回；表文件不存在时从种子文件填充
    /// </summary>
    public class Store
    {
        private readonly string _Folder;

        public List<TitleBlockCategory> Categories;
        public List<TitleBlockFile> Files;
        public List<SimpleUserView> Users;
        public List<UpgradeRecord> UpgradeRecords;
        public List<PlottingDraw> PlottingDraws;
        public List<ApplicationLog> Logs;

        /// <summary>
        /// 已发出的条码个数
        /// </summary>
        public long BarCodeCounter;

        public Store(string folder, string seedFolder)
        {
            _Folder = folder;
            Directory.CreateDirectory(folder);
            XElement seed = null;
            string seedFile = Path.Combine(seedFolder, "seed.xml");
            if (File.Exists(seedFile))
            {
                seed = XElement.Load(seedFile);
            }

            Categories = Load("TitleBlockCategory", () => SeedCategories(seed));
            Files = Load("TitleBlockFile", () => SeedFiles(seed, seedFolder));
            Users = Load("SimpleUserView", () => SeedUsers(seed));
            UpgradeRecords = Load("UpgradeRecord", () => SeedUpgradeRecords(seed));
            PlottingDraws = Load("PlottingDraw", () => new List<PlottingDraw>());
            Logs = Load("ApplicationLog", () => new List<ApplicationLog>());
            BarCodeCounter = Load("BarCodeCounter", () => 0L);
        }

        public string Folder
        {
            get { return _Folder; }
        }

        /// <summary>
        /// 写回一张表：先写临时文件再替换，写到一半被终止时旧文件仍完整
        /// </summary>
        public void Save<T>(string table, T value)
        {
            string path = Path.Combine(_Folder, table + ".xml");
            string temp = path + ".tmp";
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(temp, settings))
            {
                new DataContractSerializer(typeof(T)).WriteObject(writer, value);
            }
            if (File.Exists(path))
            {
                File.Replace(temp, path, null);
            }
            else
            {
                File.Move(temp, path);
            }
        }

        private T Load<T>(string table, Func<T> seed)
        {
            string path = Path.Combine(_Folder, table + ".xml");
            if (File.Exists(path))
            {
                using (XmlReader reader = XmlReader.Create(path))
                {
                    return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
                }
            }
            T value = seed();
            Save(table, value);
            return value;
        }

        private static IEnumerable<XElement> SeedElements(XElement seed, string name)
        {
            return seed == null ? new XElement[0] : seed.Elements(name);
        }

        private static List<TitleBlockCategory> SeedCategories(XElement seed)
        {
            List<TitleBlockCategory> list = new List<TitleBlockCategory>();
            foreach (XElement e in SeedElements(seed, "Category"))
            {
                list.Add(new TitleBlockCategory
                {
                    ID = (int)e.Attribute("ID"),
                    ParentID = (int)e.Attribute("ParentID"),
                    Name = (string)e.Attribute("Name"),
                    Number = (string)e.Attribute("Number")
                });
            }
            return list;
        }

        private List<TitleBlockFile> SeedFiles(XElement seed, string seedFolder)
        {
            List<TitleBlockFile> list = new List<TitleBlockFile>();
            foreach (XElement e in SeedElements(seed, "File"))
            {
                byte[] bytes = File.ReadAllBytes(Path.Combine(seedFolder, (string)e.Attribute("Path")));
                int parentID = (int)e.Attribute("ParentID");
                int userID = (int?)e.Attribute("CreateUserID") ?? 0;
                TitleBlockCategory parent = Categories.Find(c => c.ID == parentID);
                SimpleUserView user = SeedUsers(seed).Find(u => u.ID == userID);
                list.Add(new TitleBlockFile
                {
                    ID = (int)e.Attribute("ID"),
                    ParentID = parentID,
                    ParentName = parent == null ? null : parent.Name,
                    Name = (string)e.Attribute("Name"),
                    DBFile = new Binary(bytes),
                    Size = bytes.Length,
                    CreationDate = DateTime.Now,
                    LastModificationDate = DateTime.Now,
                    Desc = (string)e.Attribute("Desc"),
                    CreateUserID = userID,
                    CreateUserName = user == null ? null : user.Name
                });
            }
            return list;
        }

        private static List<SimpleUserView> SeedUsers(XElement seed)
        {
            List<SimpleUserView> list = new List<SimpleUserView>();
            foreach (XElement e in SeedElements(seed, "User"))
            {
                list.Add(new SimpleUserView
                {
                    ID = (int)e.Attribute("ID"),
                    LoginName = (string)e.Attribute("LoginName"),
                    Name = (string)e.Attribute("Name"),
                    Password = (string)e.Attribute("Password")
                });
            }
            return list;
        }

        private static List<UpgradeRecord> SeedUpgradeRecords(XElement seed)
        {
            List<UpgradeRecord> list = new List<UpgradeRecord>();
            foreach (XElement e in SeedElements(seed, "UpgradeRecord"))
            {
                list.Add(new UpgradeRecord
                {
                    Version = (string)e.Attribute("Version"),
                    UpgradeVersion = (string)e.Attribute("UpgradeVersion"),
                    IsMandatory = (bool)e.Attribute("IsMandatory"),
                    StorageName = (string)e.Attribute("StorageName"),
                    StorageNameUpgrade = (string)e.Attribute("StorageNameUpgrade")
                });
            }
            return list;
        }
    }
}
