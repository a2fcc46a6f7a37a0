/*
 * Converts shareholder settings between a text form and ShareHolder objects: records separated by
 * carriage returns, each with three comma-separated fields (IsConform, UserID, Proportion).
 * GetShareHolders splits the stored text and parses each record with GetShareHolder, and
 * GetShareHolderSettings writes records in the same layout so its output parses back.
 * ProportionType is not stored; it is derived from ConformUserGroup on load.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using GarlaLio.Models.Entities;

namespace GarlaLio.Helpers
{
    public static class ShareHolderHelper
    {
        public static IOrderedEnumerable<ShareHolder> GetShareHolders(WpSetting setting)
        {
            ObservableCollection<ShareHolder> observableCollection = new ObservableCollection<ShareHolder>();
            // Unless ImportShareholder is 1, the result is empty.
            if (setting.ImportShareholder == 1)
            {
                bool conformUserGroup = setting.ConformUserGroup == 1;
                string shareholderList = setting.Shareholders;
                Guid userEha = setting.UserEha;
                // Without a user or a list, one placeholder holder with IsConform 1 replaces
                // parsed entries.
                if (userEha != Guid.Empty && !string.IsNullOrEmpty(shareholderList))
                {
                    string[] array = shareholderList.Split(new char[] { '\r' });
                    if (array.Length != 0)
                    {
                        string[] array2 = array;
                        foreach (string text in array2)
                        {
                            // A record that is not exactly three fields yields null and is
                            // skipped.
                            ShareHolder shareHolder = ShareHolderHelper.GetShareHolder(text, conformUserGroup);
                            if (shareHolder != null)
                            {
                                observableCollection.Add(shareHolder);
                            }
                        }
                    }
                }
                else
                {
                    // Same rule as GetShareHolder: 2 when conforming to the user group, else 1.
                    int num = 2;
                    if (!conformUserGroup)
                    {
                        num = 1;
                    }
                    ObservableCollection<ShareHolder> observableCollection2 = observableCollection;
                    ShareHolder item = new ShareHolder
                    {
                        IsConform = 1,
                        ProportionType = num
                    };
                    observableCollection2.Add(item);
                }
            }
            // Sorted by IsConform ascending; OrderBy is stable, so equal keys keep input order,
            // and the query runs only when enumerated.
            return from x in observableCollection
                   orderby x.IsConform
                   select x;
        }

        public static string GetShareHolderSettings(ObservableCollection<ShareHolder> shareHolders)
        {
            string result = "";
            if (shareHolders != null && shareHolders.Count > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                foreach (ShareHolder shareHolder in shareHolders)
                {
                    // The separator goes only between records, never after the last.
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append('\r');
                    }
                    stringBuilder.Append(shareHolder.IsConform);
                    stringBuilder.Append(',');
                    string value = "";
                    if (!string.IsNullOrEmpty(shareHolder.UserID))
                    {
                        value = shareHolder.UserID;
                    }
                    stringBuilder.Append(value);
                    stringBuilder.Append(',');
                    // Invariant culture keeps a decimal point, so 12.5 for user "u1" with
                    // IsConform 0 gives "0,u1,12.5"; a null Proportion appends nothing, giving
                    // "0,u1,".
                    stringBuilder.Append(shareHolder.Proportion?.ToString(CultureInfo.InvariantCulture));
                }
                if (stringBuilder.Length > 0)
                {
                    result = stringBuilder.ToString();
                }
            }
            return result;
        }

        private static ShareHolder GetShareHolder(string shareHolderItem, bool isConform)
        {
            ShareHolder shareHolder = null;
            if (shareHolderItem != null)
            {
                string[] array = shareHolderItem.Split(new char[] { ',' });
                // A comma inside a UserID adds a field, so such a record is dropped.
                if (array.Length == 3)
                {
                    shareHolder = new ShareHolder();
                    int proportionType = 1;
                    if (isConform)
                    {
                        proportionType = 2;
                    }
                    shareHolder.ProportionType = proportionType;
                    // A non-numeric first field throws here; it is not caught.
                    shareHolder.IsConform = Convert.ToInt32(array[0]);
                    shareHolder.UserID = array[1];
                    double? proportion = null;
                    // An empty or malformed proportion, such as the trailing empty field written
                    // for a null value, throws FormatException and leaves Proportion null.
                    try
                    {
                        proportion = Convert.ToDouble(array[2], CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                    }
                    shareHolder.Proportion = proportion;
                }
            }
            return shareHolder;
        }
    }
}
