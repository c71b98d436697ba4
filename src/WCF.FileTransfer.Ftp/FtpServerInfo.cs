/*
 * Plain data holding an FTP server's numeric address, port and login choice, with settable
 * properties and no checks on any value.
 */
namespace WCF.FileTransfer.Ftp
{
    /// <summary>
    /// FTP服务器的地址和账号，由MLS服务提供
    /// </summary>
    public class FtpServerInfo
    {
        /// <summary>
        /// 服务器IP地址（数字形式）
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Any int is stored as given; no range is enforced here.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 是否匿名登录
        /// </summary>
        public bool IsAnonymous { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
