using System;

namespace WCF.FileTransfer.Ftp
{
    /// <summary>
    /// An FTP server's reply.
    /// </summary>
    public class FtpReply
    {
        public FtpReply(int replyCode, string message)
        {
            ReplyCode = replyCode;
            Message = message;
        }

        /// <summary>
        /// 三位数字响应码，如530、550
        /// </summary>
        public int ReplyCode { get; private set; }

        public string Message { get; private set; }
    }

    /// <summary>
    /// Thrown when the server answers a command with an error reply.
    /// </summary>
    public class FtpReplyException : Exception
    {
        public FtpReplyException(FtpReply reply, Exception innerException)
            : base(string.Format("{0} {1}", reply.ReplyCode, reply.Message), innerException)
        {
            Reply = reply;
        }

        public FtpReply Reply { get; private set; }
    }
}
