/*
 * Static helpers shared by the add-in: the logged-in user and current project, the archive output
 * folder beside the add-in's assembly, and message boxes with fixed captions. Commands call
 * CheckForLogin before using the service; it shows LoginForm only while CurrentUser is null.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WCF.CAD.Common;

namespace Revit.Archive
{
    /// <summary>
    /// Message boxes, the login check and the add-in's folders, shared by every command.
    /// </summary>
    public static class BaseHelper
    {
        /// <summary>
        /// 当前项目ID
        /// </summary>
        public static int CurrentProjectID { get; set; }

        /// <summary>
        /// 当前登录用户，登录前为null
        /// </summary>
        public static SimpleUserView CurrentUser { get; set; }

        /// <summary>
        /// 归档打印PDF的存放目录，以目录分隔符结尾，不存在时创建
        /// </summary>
        public static string RevitAchiveFileSavedPath
        {
            // The folder is checked and created on every read, so callers can write into it at
            // once; the trailing separator lets them append a file name directly, as in path +
            // "A-01.pdf".
            get
            {
                string path = Path.Combine(GetAssemblyPath(), "归档文件");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// RevitArchive.dll所在的目录
        /// </summary>
        public static string GetAssemblyPath()
        {
            // Assembly.Location gives the loaded file's full path, and GetDirectoryName strips the
            // file name from it.
            return Path.GetDirectoryName(typeof(BaseHelper).Assembly.Location);
        }

        /// <summary>
        /// 未登录时弹出登录窗体，登录成功返回true
        /// </summary>
        public static bool CheckForLogin()
        {
            if (CurrentUser != null)
            {
                return true;
            }
            using (LoginForm form = new LoginForm())
            {
                // Both conditions are needed: a dialog closed with OK while CurrentUser is still
                // null yields false.
                return form.ShowDialog() == DialogResult.OK && CurrentUser != null;
            }
        }

        /// <summary>
        /// 显示提示信息及异常详情
        /// </summary>
        public static void ShowMessage(string message, Exception ex)
        {
            // The modal form is disposed as soon as it closes.
            using (FormMessage form = new FormMessage(message, ex))
            {
                form.ShowDialog();
            }
        }

        public static void ShowInformation(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(string message)
        {
            MessageBox.Show(message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowError(string message)
        {
            MessageBox.Show(message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 询问是/否
        /// </summary>
        public static DialogResult ShowQuestion(string message)
        {
            // Returns DialogResult.Yes or DialogResult.No.
            return MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
