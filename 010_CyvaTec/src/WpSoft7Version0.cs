/*
 * Reads a pipe-separated key=value file from the user's roaming application data folder into a
 * LicenseData record, and uses it to fill in the email, user name and company on LicenseCheck
 * where those are empty. ApplyWorkaround calls ReadLicenseData, which locates the file via
 * GetDatFile, and it re-runs LicenseCheck.Check only if it copied a value. PostApplyWorkaround
 * deletes the file once LicenseCheck holds both a license key and a company, so it belongs after
 * ApplyWorkaround. Each public step logs exceptions through LicenseCheck.OnLogLicense instead of
 * rethrowing them.
 */
using System;
using System.IO;

namespace CyvaTec
{
    public class WpSoft7Version0
    {
        public static string GetDatFile()
        {
            string appdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The path is joined with a literal backslash, giving
            // <ApplicationData>\LicProtector\wp-soft7.dat.
            appdata += "\\LicProtector\\wp-soft7.dat";
            return appdata;
        }

        public static LicenseData ReadLicenseData()
        {
            // The result stays null only when the file is missing. If parsing throws partway, the
            // catch logs the error and the object is still returned, filled up to the failing
            // section.
            LicenseData data = null;
            try
            {
                string login_dat = GetDatFile();
                if (File.Exists(login_dat))
                {
                    data = new LicenseData();
                    string content = File.ReadAllText(login_dat);

                    // For example, "UserName=Ann|isactivated=true" yields two sections, each then
                    // split on '='.
                    string[] sections = content.Split(new char[] { '|' });

                    DateTime? licenseDate = null;
                    bool isactivated = false;
                    foreach (string section in sections)
                    {
                        // Only the text between the first and second '=' is kept, so "EMail=a=b"
                        // stores "a". Key matching is case-sensitive, and unknown keys are
                        // ignored. A known key with no '=' throws when index 1 is read, which ends
                        // parsing.
                        string[] keyvalue = section.Split(new char[] { '=' });
                        if (keyvalue[0].Equals("licensedate"))
                        {
                            // DateTime.Parse uses the current culture and throws on unreadable
                            // text.
                            licenseDate = DateTime.Parse(keyvalue[1]);
                            continue;
                        }
                        if (keyvalue[0].Equals("isactivated"))
                        {
                            isactivated = Boolean.Parse(keyvalue[1]);
                            continue;
                        }
                        if (keyvalue[0].Equals("CompanyName"))
                        {
                            data.CompanyName = keyvalue[1];
                            continue;
                        }
                        if (keyvalue[0].Equals("UserName"))
                        {
                            data.UserName = keyvalue[1];
                            continue;
                        }
                        if (keyvalue[0].Equals("EMail"))
                        {
                            data.EMail = keyvalue[1];
                            continue;
                        }
                        if (keyvalue[0].Equals("LicenseNumber"))
                        {
                            data.LicenseNumber = keyvalue[1];
                            continue;
                        }
                        
                    }
                    if (licenseDate.HasValue)
                    {
                        data.LicenseDate = licenseDate;
                    }
                    // A missing isactivated key leaves this false.
                    data.IsActivated = isactivated;
                }
            }
            catch (Exception ex)
            {
                LicenseCheck.OnLogLicense("Cannot read wpSoft7 Workaround data", LogLicenseEventType.Error, ex);
            }
            return data;
        }

        public static void ApplyWorkaround()
        {
            try
            {
                LicenseData data = ReadLicenseData();
                if (data != null)
                {
                    bool reloadNeeded = false;
                    // Only empty fields are filled, so values already held by LicenseCheck are
                    // never overwritten. The flag makes Check run at most once, however many
                    // fields were copied.
                    if (String.IsNullOrEmpty(LicenseCheck.Email))
                    {
                        LicenseCheck.Email = data.EMail;
                        reloadNeeded = true;
                    }
                    if (String.IsNullOrEmpty(LicenseCheck.UserName))
                    {
                        LicenseCheck.UserName = data.UserName;
                        reloadNeeded = true;
                    }
                    if (String.IsNullOrEmpty(LicenseCheck.Company))
                    {
                        LicenseCheck.Company = data.CompanyName;
                        reloadNeeded = true;
                    }
                    if (reloadNeeded) LicenseCheck.Check(false, true);
                }
            }
            catch (Exception ex)
            {
                LicenseCheck.OnLogLicense("Cannot read Version0 Data", LogLicenseEventType.Error, ex);
            }
        }

        public static void PostApplyWorkaround()
        {
            try
            {
                // The file is kept until both values are present, so a later ApplyWorkaround can
                // still read it. File.Delete does not throw when the file is already gone.
                if (!String.IsNullOrEmpty(LicenseCheck.LicenseKey) &&
                     !String.IsNullOrEmpty(LicenseCheck.Company))
                {
                    File.Delete(WpSoft7Version0.GetDatFile());
                }
            }
            catch (Exception ex)
            {
                LicenseCheck.OnLogLicense("Cannot delete Version0 Data", LogLicenseEventType.Error, ex);
            }
        }

        public class LicenseData
        {
            public DateTime? LicenseDate { get; set; }
            public bool IsActivated { get; set; }
            public string CompanyName { get; set; }
            public string UserName { get; set; }
            public string EMail { get; set; }
            public string LicenseNumber { get; set; }
        }
    }
}
