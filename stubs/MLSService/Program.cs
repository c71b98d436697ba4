// Stands in for the MLS web service (the company server the add-in talks to): hosts IMLSService with
// BasicHttpBinding at the address of its settings, on a file store under the data folder.
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.Threading;
using WCF.CAD.Common;

namespace MLSService
{
    public static class Program
    {
        /// <summary>
        /// 消息和文件内容的最大长度：64 MB
        /// </summary>
        private const int MaxMessageSize = 64 * 1024 * 1024;

        public static int Main(string[] args)
        {
            string address = ConfigurationManager.AppSettings["ServiceAddress"];
            string dataFolder = GetDataFolder();
            string storeFolder = Path.Combine(dataFolder, "mls");
            string seedFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed");

            Store store = new Store(storeFolder, seedFolder);

            BasicHttpBinding binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = MaxMessageSize;
            binding.MaxBufferSize = MaxMessageSize;
            binding.MaxBufferPoolSize = MaxMessageSize;
            binding.ReaderQuotas.MaxArrayLength = MaxMessageSize;
            binding.ReaderQuotas.MaxStringContentLength = MaxMessageSize;
            binding.ReaderQuotas.MaxBytesPerRead = MaxMessageSize;

            ServiceHost host = new ServiceHost(new MLSServiceImpl(store));
            host.AddServiceEndpoint(typeof(IMLSService), binding, address);
            host.Open();

            Console.WriteLine("MLS service listening at " + address);
            Console.WriteLine("MLS store: " + storeFolder);
            Console.WriteLine("Seed files: " + seedFolder);

            // 一直运行到进程被终止
            new ManualResetEvent(false).WaitOne();
            return 0;
        }

        /// <summary>
        /// 环境变量RA_DATA，否则设置DataFolder，否则$HOME/.local/share/revitarchive
        /// </summary>
        private static string GetDataFolder()
        {
            string folder = Environment.GetEnvironmentVariable("RA_DATA");
            if (string.IsNullOrEmpty(folder))
            {
                folder = ConfigurationManager.AppSettings["DataFolder"];
            }
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".local/share/revitarchive");
            }
            return Path.GetFullPath(folder);
        }
    }
}
