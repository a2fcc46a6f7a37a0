/*
 * Gives access to the project name, key and active flag stored in a LicenseData. Only the name can
 * be set through this class; the key and the flag are read-only here.
 */
using System;
using MiteRio.License.Constant;
using MiteRio.Hardware;
using MiteRio.Software;

namespace MiteRio.License.Data
{
    public class ProjectInfo
    {
        LicenseData _parent;

        public ProjectInfo(LicenseData parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            _parent = parent;
        }

        public void SetName(string name)
        {
            _parent.SetInfo(LicenseKeyword.key_project_name, name);
        }

        public string Name()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_project_name, out retVal);
            return retVal;
        }
        public string Key()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_project_key, out retVal);
            return retVal;
        }
        /// <summary>
        /// Reads through the bool? overload of GetInfo, so callers must handle a null result.
        /// </summary>
        public bool? Active()
        {
            bool? retVal;
            _parent.GetInfo(LicenseKeyword.key_project_active, out retVal);
            return retVal;
        }

        
    }
}
