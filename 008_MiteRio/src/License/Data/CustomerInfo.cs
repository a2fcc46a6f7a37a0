/*
 * Reads and writes customer details in a LicenseData through its GetInfo and SetInfo, using one
 * key per method. Number, first name and last name use the customer_ keys, while company, user
 * name and email use ud_ keys. No value is cached; every getter asks the parent again.
 */
using System;
using MiteRio.License.Constant;

namespace MiteRio.License.Data
{
    public class CustomerInfo
    {
        LicenseData _parent;

        public CustomerInfo(LicenseData parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            _parent = parent;
        }

        public string Lastname()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_customer_Lastname, out retVal);
            return retVal;
        }

        public string Firstname()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_customer_Firstname, out retVal);
            return retVal;
        }

        public string No()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_customer_no, out retVal);
            return retVal;
        }

        /// <summary>
        /// Company, Username and EMail read ud_ keys, not customer_ keys, so renaming either set of
        /// keys in LicenseKeyword moves where these values live.
        /// </summary>
        public string Company()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_ud_company, out retVal);
            return retVal;
        }
        public string Username()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_ud_username, out retVal);
            return retVal;
        }
        public string EMail()
        {
            string retVal;
            _parent.GetInfo(LicenseKeyword.key_ud_email, out retVal);
            return retVal;
        }
        /// <summary>
        /// The setters pass the value through unchanged; any handling of null or empty values is
        /// left to LicenseData.SetInfo.
        /// </summary>
        public void SetEMail(string value)
        {
            _parent.SetInfo(LicenseKeyword.key_ud_email, value);
        }

        public void SetUsername(string value)
        {
            _parent.SetInfo(LicenseKeyword.key_ud_username, value);
        }

        public void SetCompany(string value)
        {
            _parent.SetInfo(LicenseKeyword.key_ud_company, value);
        }

        public void SetFirstName(string value)
        {
            _parent.SetInfo(LicenseKeyword.key_customer_Firstname, value);
        }

        public void SetLastName(string value)
        {
            _parent.SetInfo(LicenseKeyword.key_customer_Lastname, value);
        }

        public void SetNo(string value)
        {
            _parent.SetInfo(LicenseKeyword.key_customer_no, value);
        }
    }
}
