/*
 * Runs a login dialog that checks for a newer client build before it checks credentials, and
 * remembers login choices in the updater's XML config file next to the assembly. On load, InitForm
 * fills the boxes from the four settings ReadLoginInfoXml reads. Login and SSOLogin first send the
 * local assembly versions from getDllVersion to the service's version comparison, and only when no
 * upgrade is reported do they check the name and password hash. A successful check sets
 * BaseHelper.CurrentUser and writes settings back. The fields UserName and Password hold the
 * stored name and MD5 hash, and the methods share them as state.
 */
#region Namespaces
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using WCF.CommonUtils;
using System.Xml;
using System.Collections.Generic;
using WCF.CAD.Common;
#endregion

namespace Revit.Archive
{
    public partial class LoginForm : Form
    {

        #region 自定义变量
        /// <summary>
        /// Holds the SaveUserInfo setting as read from or last written to the config file; only
        /// "yes" counts as set.
        /// </summary>
        private string SaveUserInfo = "";
        /// <summary>
        /// Same as SaveUserInfo, for the AutoLogin setting.
        /// </summary>
        private string AutoLogin = "";
        /// <summary>
        /// Read from the config file, or set by the caller before SSOLogin; Login compares it with
        /// the name box to see whether the user edited anything.
        /// </summary>
        public string UserName = "";
        /// <summary>
        /// Holds the stored MD5 hash, not the typed password, so a value reloaded into the password
        /// box can be sent without hashing it twice.
        /// </summary>
        public string Password = "";
        /// <summary>
        /// Keeps -1 until a version comparison stores its result; Login stores every result,
        /// SSOLogin only non-zero ones.
        /// </summary>
        public int upgradeFlag = -1;//是否需要升级
        #endregion

        #region 构造函数
        public LoginForm()
        {
            InitializeComponent();
        }
        #endregion

        #region 事件
        /// <summary>
        /// Fills the boxes and checkboxes from the saved config before the form is shown.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            InitForm();
        }
        private void MB_Login_Click(object sender, EventArgs e)
        {
            Login();
        }
        /// <summary>
        /// 登录
        /// </summary>
        private void Login()
        {
            #region 数据验证
            try
            {
                // Empty-field checks come before any service call, so nothing reaches the server
                // for blank input.
                if (StringUtil.IsStringNull(MTB_Name.Text))
                {
                    BaseHelper.ShowWarning("登录名称不能为空");
                    return;
                }
                if (StringUtil.IsStringNull(MTB_Password.Text))
                {
                    BaseHelper.ShowWarning("密码不能为空");
                    return;
                }
                string loginName = UserName, passWord = Password;
                // When the boxes still show the values loaded from config, the password box holds
                // the stored hash and is sent as is. Example: Password is the stored hash H and
                // the user edits nothing, so H is sent; if they type "abc", the hash of "abc" is
                // sent instead.
                if (UserName != MTB_Name.Text || Password != MTB_Password.Text)
                {
                    loginName = MTB_Name.Text;
                    passWord = StringUtil.EncryptByMD5(MTB_Password.Text);
                }
                #endregion
                try
                {
                    #region 升级判断
                    // Runs before the credential check, so an outdated client closes the dialog
                    // without authenticating and CurrentUser stays unset. The result 0 means no
                    // upgrade, 2 means the upgrade is mandatory, and any other non-zero value
                    // means an optional upgrade.
                    int ret = ServiceHepler_CAD.MLSService.UpgradeRecord_CompareVersion(getDllVersion(1), getDllVersion(2));
                    upgradeFlag = ret;
                    if (ret != 0)
                    {
                        // A mandatory upgrade (2) skips the question. Declining an optional one
                        // closes with Cancel, while accepting either closes with OK and
                        // upgradeFlag set.
                        if (ret != 2)//非必须升级时询问用户
                        {
                            if (BaseHelper.ShowQuestion("系统有新版本，请保存好图纸！是否需要升级？") == DialogResult.No)
                            {
                                DialogResult = DialogResult.Cancel;
                                return;
                            }
                        }
                        DialogResult = DialogResult.OK;//关闭窗口并运行更新程序；
                        return;
                    }
                    #endregion

                    #region 用户名和密码校验
                    List<SimpleUserView> list = ServiceHepler_CAD.MLSService.SimpleUserView_GetLoginNameAndPasswordList0(loginName, passWord, ServiceHepler_CAD.baseAddress);
                    if (list != null && list.Count > 0)//密码正确
                    {
                        BaseHelper.CurrentUser = list[0];
                        // Rewrites the config only when a checkbox differs from its stored setting
                        // or the name or password box was edited. Otherwise the file is left
                        // untouched on a routine login.
                        if ((CheckBox_IsSaveUserName.Checked && SaveUserInfo != "yes") || (!CheckBox_IsSaveUserName.Checked && SaveUserInfo == "yes") || (CheckBox_IsAutoLogin.Checked && AutoLogin != "yes") || (!CheckBox_IsAutoLogin.Checked && AutoLogin == "yes") || UserName != MTB_Name.Text || Password != MTB_Password.Text)
                        {
                            WriteLoginInfoXml();
                        }
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Shows which server rejected the login, so a wrong server address can be
                        // spotted from the dialog.
                        label_ServerAddress.Text = "当前服务器地址：" + ServiceHepler_CAD.baseAddress;
                        BaseHelper.ShowWarning("用户名或密码错误，登陆失败！");
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Service and upgrade errors show only their message. The outer catch reports
                    // any other failure with the full exception.
                    BaseHelper.ShowWarning(ex.Message);
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("登陆过程中出错", ex);
            }
        }

        /// <summary>
        /// 单点登录
        /// </summary>
        /// <returns></returns>
        public bool SSOLogin()
        {
            #region 数据验证
            try
            {
                // Checks the public fields the caller set, not the text boxes, so the form need
                // not be shown.
                if (StringUtil.IsStringNull(UserName))
                {
                    BaseHelper.ShowWarning("登录名称不能为空");
                    return false;
                }
                if (StringUtil.IsStringNull(Password))
                {
                    BaseHelper.ShowWarning("密码不能为空");
                    return false;
                }
                #endregion
                try
                {
                    #region 升级判断
                    // Follows the same upgrade rules as Login, but only informs the user, with no
                    // option to decline. It returns true with DialogResult OK so the caller can
                    // start the updater.
                    int ret = ServiceHepler_CAD.MLSService.UpgradeRecord_CompareVersion(getDllVersion(1), getDllVersion(2));
                    if (ret != 0)
                    {
                        //需要升级
                        if (ret != 2)
                        {
                            BaseHelper.ShowInformation("系统有新版本，需要升级！如果升级不成功，请直接下载系统升级包！");
                        }
                        upgradeFlag = ret;
                        DialogResult = DialogResult.OK;//关闭窗口并运行更新程序；
                        return true;
                    }
                    #endregion

                    #region 用户名和密码校验
                    // The stored Password is sent unchanged; the MD5 step applies only to typed
                    // text in Login.
                    List<SimpleUserView> list = ServiceHepler_CAD.MLSService.SimpleUserView_GetLoginNameAndPasswordList0(UserName, Password, ServiceHepler_CAD.baseAddress);
                    if (list != null && list.Count > 0)//密码正确
                    {
                        BaseHelper.CurrentUser = list[0];

                        // On success, DialogResult is left alone; the caller learns the outcome
                        // from the return value.
                        SSOWriteLoginInfoXml();
                        return true;
                    }
                    BaseHelper.ShowWarning("用户名或密码错误，登陆失败！");
                    return false;
                    #endregion
                }
                catch (Exception ex)
                {
                    BaseHelper.ShowWarning(ex.Message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("登陆过程中出错", ex);
                return false;
            }
        }
        private void CheckBox_IsAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            // Auto-login needs the credentials stored, so checking it also checks the save box.
            // Unchecking it leaves the save box as it is.
            if (CheckBox_IsAutoLogin.Checked)
            {
                CheckBox_IsSaveUserName.Checked = true;
            }
        }
        private void lL_DownAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("下载升级文件出错！", ex);
            }
        }
        #endregion
        #region 附加方法
        /// <summary>
        /// 初始化窗体，读取保存的登录信息
        /// </summary>
        private void InitForm()
        {
            #region 读取XML中登陆信息并赋值
            // Fills nothing unless all four settings were found. Either flag set to "yes" restores
            // the name and stored hash into the boxes.
            if (ReadLoginInfoXml())
            {
                if (SaveUserInfo == "yes" || AutoLogin == "yes")
                {
                    MTB_Name.Text = UserName;
                    MTB_Password.Text = Password;
                    CheckBox_IsSaveUserName.Checked = true;
                }
                if (AutoLogin == "yes")
                {
                    // Setting this raises CheckedChanged, which checks the save box again.
                    CheckBox_IsAutoLogin.Checked = true;
                }
            }
            #endregion
        }
        /// <summary>
        /// 读取XML中保存的登录信息
        /// </summary>
        /// <returns></returns>
        private bool ReadLoginInfoXml()
        {
            try
            {
                // Every config read and write uses this same file beside the assembly.
                string configPath = Path.Combine(BaseHelper.GetAssemblyPath(), "WCF.AutoUpdateApplication.exe.config");
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading the file never fetches external entities or DTDs named
                // in the XML.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configPath);
                ////-------是否保存用户登录信息
                string xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='SaveUserInfo']/value";
                XmlNode node = xmlDoc.SelectSingleNode(xpath);
                // Reads the settings in order and stops at the first missing node with false.
                // Values already read stay assigned, so a file lacking only UserName still updates
                // SaveUserInfo and AutoLogin.
                if (null == node)
                {
                    return false;
                }
                SaveUserInfo = node.InnerText;
                ////-------是否自动登录
                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='AutoLogin']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                AutoLogin = node.InnerText;
                ////-------用户名
                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='UserName']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                UserName = node.InnerText;
                ////-------密码
                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='Password']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                Password = node.InnerText;
                return true;
            }
            catch (Exception ex)
            {
                // Any load or parse error, including a missing file, is reported and treated as no
                // saved settings.
                BaseHelper.ShowMessage("读取配置信息过程中出错", ex);
                return false;
            }
        }
        /// <summary>
        /// 将登录信息写入XML配置文件
        /// </summary>
        /// <returns></returns>
        private bool WriteLoginInfoXml()
        {
            try
            {
                string configPath = Path.Combine(BaseHelper.GetAssemblyPath(), "WCF.AutoUpdateApplication.exe.config");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configPath);
                ////-------是否保存用户登录信息
                string xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='SaveUserInfo']/value";
                XmlNode node = xmlDoc.SelectSingleNode(xpath);
                // A missing node returns before Save, so the file is never partly written. The
                // fields already updated in memory keep their new values.
                if (null == node)
                {
                    return false;
                }
                if (CheckBox_IsSaveUserName.Checked)
                {
                    SaveUserInfo = "yes";
                }
                else
                {
                    SaveUserInfo = "no";
                }
                node.InnerText = SaveUserInfo;
                ////-------是否自动登录
                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='AutoLogin']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                if (CheckBox_IsAutoLogin.Checked)
                {
                    AutoLogin = "yes";
                }
                else
                {
                    AutoLogin = "no";
                }
                node.InnerText = AutoLogin;
                ////-------用户名
                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='UserName']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                // The field always takes the typed name, but the file gets an empty name when
                // saving is off.
                UserName = MTB_Name.Text;
                node.InnerText = CheckBox_IsSaveUserName.Checked ? UserName : "";
                ////-------密码
                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='Password']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                // Hashes only when the box differs from the stored hash. Example: the box still
                // shows stored hash H, so H is kept; typing "abc" stores the hash of "abc".
                if (Password != MTB_Password.Text) Password = StringUtil.EncryptByMD5(MTB_Password.Text);
                node.InnerText = CheckBox_IsSaveUserName.Checked ? Password : "";
                // One Save after all four nodes are set writes the changes together.
                xmlDoc.Save(configPath);
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("回写配置信息过程中出错", ex);
                return false;
            }
        }
        /// <summary>
        /// 将登录信息写入XML配置文件
        /// </summary>
        /// <returns></returns>
        private bool SSOWriteLoginInfoXml()
        {
            try
            {
                string configPath = Path.Combine(BaseHelper.GetAssemblyPath(), "WCF.AutoUpdateApplication.exe.config");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configPath);
                ////-------是否保存用户登录信息

                string xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='SaveUserInfo']/value";
                // The SaveUserInfo node is only required to exist. Its value and the AutoLogin
                // setting are left as they are.
                XmlNode node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                ////------用户名

                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='UserName']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                // Name and password are written unconditionally, whatever the save setting is.
                node.InnerText = UserName;
                ////-------密码

                xpath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='Password']/value";
                node = xmlDoc.SelectSingleNode(xpath);
                if (null == node)
                {
                    return false;
                }
                node.InnerText = Password;
                xmlDoc.Save(configPath);
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("回写配置信息过程中出错", ex);
                return false;
            }
        }

        #endregion 附加方法

        #region 拖动属性
        /// <summary>
        /// Screen position of the cursor when the button went down; the drag offset is measured
        /// from here.
        /// </summary>
        private Point mousePoint;//定义鼠标指针的当前坐标x,y的位置 
        private Point formPoint;//定义窗体坐标x,y的位置 
        /// <summary>
        /// The form has no border or title bar, so the panels use these handlers to let the user
        /// drag the window.
        /// </summary>
        private void LoginForm_MouseDown(object sender, MouseEventArgs e)
        {
            mousePoint = Control.MousePosition;//获取当前鼠标指针的位置
            formPoint = this.Location;//获取窗体当前坐标
        }
        private void LoginForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point d = Control.MousePosition;//获取当前鼠标指针的位置

                // Moves the form by the cursor's travel since MouseDown. Example: cursor down at
                // (500,300) with the form at (100,100), then the cursor at (520,310) puts the form
                // at (120,110).
                this.Location = new System.Drawing.Point(d.X - mousePoint.X + formPoint.X,
                    d.Y - mousePoint.Y + formPoint.Y);
            }
        }
        #endregion

        /// <summary>
        /// An argument of 1 selects the main DLL; any other value selects the updater executable.
        /// </summary>
        private string getDllVersion(int i)
        {
            try
            {
                string dllFile = "";
                if (i == 1)
                {
                    dllFile = Path.Combine(BaseHelper.GetAssemblyPath(), "RevitArchive.dll");
                }
                else
                {
                    dllFile = Path.Combine(BaseHelper.GetAssemblyPath(), "AutoUpdateApplication1.exe");
                }
                // Reads the version from the file's assembly metadata without loading it into the
                // process.
                AssemblyName assemblyName = AssemblyName.GetAssemblyName(dllFile);
                return assemblyName.Version.ToString();
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("获取本地文件版本信息出错", ex);
                // On failure an empty string is returned, and the caller passes it on to the
                // version comparison unchanged.
                return "";
            }
        }
    }
}
