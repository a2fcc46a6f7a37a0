/*
 * Represents one numbered module entry of a LicenseData. The name, internal flag and expiry date
 * are fixed by the constructor. Only Active is written back to the parent, under moduleActive plus
 * Index.
 */
using System;
using MiteRio.License.Constant;

namespace MiteRio.License.Data
{
    public class Module
    {
        LicenseData _parent;
        bool? _active;
        public int Index { get; private set; }

        public Module(LicenseData parent, int index, string name, bool? isInternal, bool? active, DateTime? experationDate)
        {
            Name = name;
            _active = active;
            IsInternal = isInternal;
            ExperationDate = experationDate;
            if (parent == null)
                throw new ArgumentNullException("parent");
            _parent = parent;
            Index = index;
        }
        /// <summary>
        /// False if experation date is null or Last license check is before expiration date 
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // Both dates are needed. Because of the >=, a last check equal to the expiry
                // instant makes the module count as expired, while one tick earlier it does not.
                if (ExperationDate.HasValue && _parent.LastCheck().HasValue)
                {
                    return _parent.LastCheck().Value >= ExperationDate.Value;
                }
                return false;
            }
        }

        public string Name { get; }
        public DateTime? ExperationDate { get; }
        public bool? IsInternal { get; }

        public bool? Active
        {
            get
            {
                return _active;
            }
            set
            {
                // A null assignment is stored as false, and the parent receives "True" or "False".
                _active = value ?? false;
                _parent.SetInfo(LicenseKeyword.key_moduleIsActive + Index.ToString(), _active.ToString());
            }
        }

    }
}
