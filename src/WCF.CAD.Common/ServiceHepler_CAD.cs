/*
 * Gives the add-in one shared client channel to the MLS service. The MLSService property takes the
 * address from baseAddress, or from the updater's config file next to this assembly when
 * baseAddress is empty. It keeps one ChannelFactory per address, using a BasicHttpBinding sized
 * for 64 MB messages, and hands out one cached channel. The factory is rebuilt when the address
 * changes or the factory becomes unusable, and the channel is rebuilt after it faults or closes.
 * All of this state is static and guarded by one lock, so callers on any thread share the same
 * channel.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Xml;

namespace WCF.CAD.Common
{
    /// <summary>
    /// MLS服务的客户端。服务地址取自插件目录下WCF.AutoUpdateApplication.exe.config的ServiceAddress设置。
    /// </summary>
    public static class ServiceHepler_CAD
    {
        private const string ConfigFileName = "WCF.AutoUpdateApplication.exe.config";

        /// <summary>
        /// Follows the layout .NET writes for applicationSettings: a section named after the
        /// settings class, with one setting element per name whose text sits in a value child.
        /// </summary>
        private const string AddressXPath = "configuration/applicationSettings/WCF.AutoUpdateApplication.Properties.Settings/setting[@name='ServiceAddress']/value";

        /// <summary>
        /// 文件内容的最大长度：64 MB
        /// </summary>
        private const int MaxMessageSize = 64 * 1024 * 1024;

        /// <summary>
        /// Guards the baseAddress check, _Factory, _FactoryAddress and _Channel as one unit, so two
        /// threads never build two factories or two channels at once.
        /// </summary>
        private static readonly object _Lock = new object();

        private static ChannelFactory<IMLSService> _Factory;

        /// <summary>
        /// Records the address the current factory was built for. Comparing it with baseAddress is
        /// how a changed address is noticed, since assigning baseAddress alone rebuilds nothing
        /// until the next get.
        /// </summary>
        private static string _FactoryAddress;

        private static IMLSService _Channel;

        /// <summary>
        /// 服务地址；为空时在第一次使用MLSService时从配置文件读取
        /// </summary>
        public static string baseAddress;

        /// <summary>
        /// MLS服务通道，出错后再次取用时重建
        /// </summary>
        public static IMLSService MLSService
        {
            get
            {
                lock (_Lock)
                {
                    if (string.IsNullOrEmpty(baseAddress))
                    {
                        baseAddress = ReadServiceAddress();
                    }
                    // Keeps the factory only while it was built for the current address and is
                    // still Created or Opened. A Faulted, Closing or Closed factory cannot make
                    // channels, so CloseFactory discards it together with its channel. && binds
                    // tighter than ||, so the two state tests form one clause.
                    if (_Factory == null || _FactoryAddress != baseAddress || _Factory.State != CommunicationState.Opened && _Factory.State != CommunicationState.Created)
                    {
                        CloseFactory();
                        _Factory = new ChannelFactory<IMLSService>(CreateBinding(), new EndpointAddress(baseAddress));
                        _FactoryAddress = baseAddress;
                    }
                    ICommunicationObject channel = _Channel as ICommunicationObject;
                    // A faulted WCF channel refuses further calls, and Close on a faulted object
                    // throws. So a missing, faulted, closing or closed channel is aborted and
                    // replaced by a new one from the current factory.
                    if (channel == null || channel.State == CommunicationState.Faulted || channel.State == CommunicationState.Closed || channel.State == CommunicationState.Closing)
                    {
                        if (channel != null)
                        {
                            channel.Abort();
                        }
                        _Channel = _Factory.CreateChannel();
                    }
                    // Every caller gets this same object until it fails. If one caller closes it,
                    // the next get builds a new channel, but other callers still holding the old
                    // one lose it.
                    return _Channel;
                }
            }
        }

        /// <summary>
        /// 读取配置文件中的服务地址
        /// </summary>
        private static string ReadServiceAddress()
        {
            // Looks next to the assembly that holds this class, not in the current directory, so
            // the result does not depend on where the host process was started.
            string configPath = Path.Combine(Path.GetDirectoryName(typeof(ServiceHepler_CAD).Assembly.Location), ConfigFileName);
            if (!File.Exists(configPath))
            {
                throw new FileNotFoundException("未找到服务配置文件：" + configPath, configPath);
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(configPath);
            XmlNode node = xmlDoc.SelectSingleNode(AddressXPath);
            // The exception leaves baseAddress empty, so the next get reads the file again instead
            // of keeping a bad address.
            if (node == null || string.IsNullOrEmpty(node.InnerText.Trim()))
            {
                throw new InvalidOperationException("服务配置文件中没有服务地址（ServiceAddress）：" + configPath);
            }
            return node.InnerText.Trim();
        }

        private static BasicHttpBinding CreateBinding()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // Raises WCF's default 65,536-byte message limit and the reader quotas to 64 MB
            // (67,108,864 bytes) so file contents fit in one message. With buffered transfer,
            // MaxBufferSize must equal MaxReceivedMessageSize or the binding is rejected.
            binding.MaxReceivedMessageSize = MaxMessageSize;
            binding.MaxBufferSize = MaxMessageSize;
            binding.MaxBufferPoolSize = MaxMessageSize;
            binding.ReaderQuotas.MaxArrayLength = MaxMessageSize;
            binding.ReaderQuotas.MaxStringContentLength = MaxMessageSize;
            binding.ReaderQuotas.MaxBytesPerRead = MaxMessageSize;
            // Five minutes gives large transfers time to finish; a call that runs longer fails
            // with a timeout exception.
            binding.SendTimeout = TimeSpan.FromMinutes(5);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(5);
            return binding;
        }

        private static void CloseFactory()
        {
            // Abort is used instead of Close because the objects may already be faulted, and Abort
            // returns at once without throwing. The channel goes first because the factory it came
            // from is discarded next.
            if (_Channel != null)
            {
                ((ICommunicationObject)_Channel).Abort();
                _Channel = null;
            }
            if (_Factory != null)
            {
                _Factory.Abort();
                _Factory = null;
            }
        }
    }
}
