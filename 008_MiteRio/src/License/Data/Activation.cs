/*
 * Represents one numbered activation entry inside a LicenseData. The constructor only fills the
 * local fields. The Serial and Active setters update the field and also write the new value back
 * to the parent, under the keyword plus Index. The getters return the local copy and never read
 * the parent.
 */
using System;
using MiteRio.License.Constant;

namespace MiteRio.License.Data
{
    public class Activation
    {
        LicenseData _parent;
        string _serial = string.Empty;
        bool? _active;
        public int Index { get; private set; }

        public Activation(LicenseData parent, int index, string name, string serial, bool? active)
        {
            Name = name;
            _active = active;
            _serial = serial;
            if (parent == null)
                throw new ArgumentNullException("parent");
            _parent = parent;
            Index = index;
        }

        public string Name { get; private set; }

        public string Serial {
            get
            {
                return _serial;
            }
            set
            {
                _serial = value;
                _parent.SetInfo(LicenseKeyword.key_activation_serial + Index.ToString(), value.ToString());
            }
        }

        public bool? Active
        {
            get
            {
                return _active;
            }
            set
            {
                // Null is stored as false, so after any assignment Active is never null; the
                // parent receives "True" or "False".
                _active = value ?? false;
                _parent.SetInfo(LicenseKeyword.key_activation_active + Index.ToString(), _active.ToString());
            }
        }




    }
}
