/*
 * Base for the license web-service calls: it holds an endpoint name, a URL format with a {0} slot
 * for the server, the request object and the settings, and builds the WCF HTTPS binding and
 * endpoint that subclasses use. A subclass's Execute calls LicenseServerHttpsBinding and then
 * LicenseServerEndPoint, which goes through Url and licenseServer to choose a server. Because each
 * binding is built from the current timeout fields, Timeouts only affects calls to Execute made
 * after it. The _useFailover flag belongs to the instance, and once it is set every later server
 * choice returns the failover address.
 */
using System;
using System.ServiceModel;
using System.Text;
using MiteRio.Helper;
using MiteRio.License.WebServiceStubs;

namespace MiteRio.License.Api
{
    abstract internal class Api : IApi
    {
        protected string _name;
        protected string _format;
        protected executeRequest _license;
        protected ZalveTo _setting;
        /// <summary>
        /// Starts false. Subclasses set it after a 400 or 401 reply and nothing here resets it, so
        /// from then on this instance keeps using Failover1.
        /// </summary>
        protected bool _useFailover = false;

        /// <summary>
        /// These defaults are copied into each new binding, and Timeouts overwrites all four
        /// together.
        /// </summary>
        protected TimeSpan _closeTimeout = TimeSpan.Parse("00:01:00");
        protected TimeSpan _openTimeout = TimeSpan.Parse("00:01:00");
        protected TimeSpan _receiveTimeout = TimeSpan.Parse("00:10:00");
        protected TimeSpan _sendTimeout = TimeSpan.Parse("00:01:00");

        public Api(string name, string format, executeRequest license, ZalveTo setting)
        {
            _name = name;
            _format = format;
            _license = license;
            _setting = setting;
        }

        public string Name()
        {
            return _name;
        }

        public executeRequest License()
        {
            return _license;
        }

        public string Url(bool enforceHttps = true)
        {
            var server = licenseServer();
            server = server.TrimEnd('/');

            if (enforceHttps
                && server.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                server = server.Replace("http://", "https://");
            }

            return String.Format(_format, server);
        }

        public string Format()
        {
            return _format;
        }

        public void Timeouts(TimeSpan open, TimeSpan close, TimeSpan send, TimeSpan receive)
        {
            _openTimeout = open;
            _closeTimeout = close;
            _sendTimeout = send;
            _receiveTimeout = receive;
        }

        /// <summary>
        /// This is the result for a subclass that does not override Execute: no pairs and code 402.
        /// The subclasses return the same code when client credentials are missing.
        /// </summary>
        public virtual Int32 Execute(out nameValuePair[] nameValuePair)
        {
            nameValuePair = null;
            return 402;
        }

        /// <summary>
        /// Returns the first LicenseServer entry whose host passes NetworkHelper.PingHost. When a
        /// proxy is enabled, the first entry is returned without any ping. An entry that is not an
        /// absolute URI makes the Uri constructor throw. When no entry answers, when the list is
        /// empty, or when _useFailover is set, Failover1 is returned instead.
        /// </summary>
        protected string licenseServer()
        {
            if (!_useFailover)
            {
                foreach (var s in _setting.LicenseServer)
                {
                    // With a proxy enabled the ping is skipped, so the first listed entry is
                    // chosen as it is.
                    if (_setting.Proxy.IsEnabled)
                    {
                        return s;
                    }

                    var uriResult = new Uri(s);

                    if (uriResult != null)
                    {
                        if (!NetworkHelper.PingHost(uriResult.DnsSafeHost))
                        {
                            continue;
                        }

                        return s;
                    }

                    throw new Exception("license url is not valid");
                }
            }

            return _setting.Failover1;
        }

        protected executeRequest executeRequest()
        {
            return License();
        }

        protected EndpointAddress LicenseServerEndPoint()
        {
            // Each call goes through Url and licenseServer, so it can ping the listed servers
            // again.
            return new EndpointAddress(Url());
        }

        /// <summary>
        /// Builds a new HTTPS binding from the current timeout fields with fixed 64 KB buffer and
        /// message limits and fixed reader quotas. WCF rejects replies larger than
        /// MaxReceivedMessageSize.
        /// </summary>
        protected BasicHttpsBinding LicenseServerHttpsBinding(ZalveTo.RendaNex proxySetting)
        {
            var binding = new BasicHttpsBinding()
            {
                Name = _name,
                OpenTimeout = _openTimeout,
                CloseTimeout = _closeTimeout,
                ReceiveTimeout = _receiveTimeout,
                SendTimeout = _sendTimeout,
                AllowCookies = false,
                BypassProxyOnLocal = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferSize = 65536,
                MaxBufferPoolSize = 524288,
                MaxReceivedMessageSize = 65536,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                TransferMode = TransferMode.Buffered,
                UseDefaultWebProxy = true
            };

            binding.ReaderQuotas.MaxDepth = 32;
            binding.ReaderQuotas.MaxStringContentLength = 8192;
            binding.ReaderQuotas.MaxArrayLength = 16384;
            binding.ReaderQuotas.MaxBytesPerRead = 4096;
            binding.ReaderQuotas.MaxNameTableCharCount = 16384;

            var security = binding.Security;
            security.Mode = BasicHttpsSecurityMode.Transport;
            security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            security.Transport.Realm = "";
            security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.TripleDes;

            if (proxySetting.IsEnabled)
            {
                binding.ProxyAddress = new Uri(String.Format("http://{0}:{1}", proxySetting.Hostname, proxySetting.Port));
                binding.UseDefaultWebProxy = false;

                security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                if (proxySetting.HasCredentials)
                {
                    security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                }
                else
                {
                    security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                }
            }
            return binding;
        }
    }
}
