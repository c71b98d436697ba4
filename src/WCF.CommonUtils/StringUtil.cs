using System.Security.Cryptography;
using System.Text;

namespace WCF.CommonUtils
{
    /// <summary>
    /// String checks and the password hash shared with the MLS service.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// null、空串或只有空白字符时为true
        /// </summary>
        public static bool IsStringNull(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// UTF-8字节的MD5，大写十六进制
        /// </summary>
        public static string EncryptByMD5(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
