/*
 * Holds proxy host, user, password and port in a LicenseData. The properties read the parent on
 * every access and the separate Set methods write to it, so there is no local state beyond the
 * parent reference.
 */
using System;
using MiteRio.License.Constant;

namespace MiteRio.License.Data
{
    public class ProxyInfo
    {
        LicenseData _parent;

        public ProxyInfo(LicenseData parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            _parent = parent;
        }

        public string Hostname
        {
            get {
                string retVal;
                _parent.GetInfo(LicenseKeyword.key_proxy_host, out retVal);
                return retVal;
            }
        }

        public string Username
        {
            get {
                string retVal;
                _parent.GetInfo(LicenseKeyword.key_proxy_user, out retVal);
                return retVal;
            }
        }

        /// <summary>
        /// SetPort writes the port as text, and this getter reads it back through the int? overload
        /// of GetInfo, so callers must handle a null port.
        /// </summary>
        public int? Port
        {
            get
            {
                int? retVal;
                _parent.GetInfo(LicenseKeyword.key_proxy_port, out retVal);
                return retVal;
            }
        }

        public string Password
        {
            get
            {
                string retVal;
                _parent.GetInfo(LicenseKeyword.key_proxy_pass, out retVal);
                return retVal;
            }
        }

        public void SetHostname(string hostname)
        {
            _parent.SetInfo(LicenseKeyword.key_proxy_host, hostname);
        }

        public void SetUsername(string username)
        {
            _parent.SetInfo(LicenseKeyword.key_proxy_user, username);
        }

        /// <summary>
        /// The password is handed to SetInfo as given; this class does not transform it.
        /// </summary>
        public void SetPassword(string password)
        {
            _parent.SetInfo(LicenseKeyword.key_proxy_pass, password);
        }

        /// <summary>
        /// An int is stored as its decimal text; for example, 8080 becomes "8080".
        /// </summary>
        public void SetPort(int port)
        {
            _parent.SetInfo(LicenseKeyword.key_proxy_port, port.ToString());
        }
    }
}
