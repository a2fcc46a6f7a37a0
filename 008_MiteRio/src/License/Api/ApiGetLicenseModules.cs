/*
 * Fetches the license modules for the stored request from the GetLicenseModules service and
 * returns the reply's key-value pairs and status code. Binding settings, timeouts and server
 * choice come from the base class. When the first answer is 400 or 401, the instance switches to
 * the failover server and calls once more.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Security;
using MiteRio.License.WebServiceStubs;

namespace MiteRio.License.Api
{
    class ApiGetLicenseModules : Api
    {
        public ApiGetLicenseModules(executeRequest license, ZalveTo setting) :
            base("GetLicenseModules", "{0}:443/GetLicenseModules/GetLicenseModules", license, setting)
            {}

        public override Int32 Execute(out nameValuePair[] response)
        {
            response = null;

            var lsb = LicenseServerHttpsBinding(_setting.Proxy);
            var endpoint = LicenseServerEndPoint();

            var client = new GetLicenseModulesClient(lsb, endpoint);
            var request = executeRequest();

            // The server certificate is accepted when its chain is trusted, and its revocation
            // status is not checked.
            client.ChannelFactory.Credentials.ServiceCertificate.SslCertificateAuthentication =
                new X509ServiceCertificateAuthentication
                {
                    CertificateValidationMode = X509CertificateValidationMode.ChainTrust,
                    RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck
                };
            
            // The proxy user name is copied onto the client, and the password is copied only when
            // it is not blank.
            if (_setting.Proxy.IsEnabled)
            {
                if (client.ClientCredentials == null)
                {
                    return 402;
                }

                if (_setting.Proxy.HasCredentials)
                {
                    client.ClientCredentials.UserName.UserName = _setting.Proxy.Username;
                    if (!String.IsNullOrWhiteSpace(_setting.Proxy.Password))
                    {
                        client.ClientCredentials.UserName.Password = _setting.Proxy.Password;
                    }
                }
            }

            var result = client.getLicenseModules(request);
            // Setting the flag before calling Execute again limits this to one retry per instance.
            // The retry builds a new client against Failover1, and its status is returned
            // unchanged.
            if (!_useFailover && (result.statusCode == 400 || result.statusCode == 401))
            {
                _useFailover = true;
                return Execute(out response);
            }

            response = result.keyValuePairs;
            return result.statusCode;
        }
    }
}
