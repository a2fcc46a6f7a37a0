/*
 * Gives typed access to the client project name and key held in a LicenseData. Each call goes
 * straight to the parent's SetInfo or GetInfo, so nothing is cached here and a read reflects the
 * latest write.
 */
using System;
using MiteRio.License.Constant;

namespace MiteRio.License.Data
{
    public class ClientProjectInfo
    {
        LicenseData _parent;

        public ClientProjectInfo(LicenseData parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            _parent = parent;
        }

        public void SetName(string name)
        {
            _parent.SetInfo(LicenseKeyword.key_clientproject_name, name);
        }

        public void SetKey(string key)
        {
            _parent.SetInfo(LicenseKeyword.key_clientproject_key, key);
        }

        public string Name()
        {
            string retval;
            // The value comes back through the out parameter of the parent's string GetInfo
            // overload.
            _parent.GetInfo(LicenseKeyword.key_clientproject_name, out retval);
            return retval;
        }

        public string Key()
        {
            string retval;
            _parent.GetInfo(LicenseKeyword.key_clientproject_key, out retval);
            return retval;
        }
    }
}
