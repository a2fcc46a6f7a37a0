using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// The "Locator" resource of GrundsatzfragenPage.xaml: its header binds to FirmaBasicStuff.
    /// </summary>
    public sealed class FirmaBasicStuffLocator
    {
        public FirmaBasicStuff FirmaBasicStuff { get; } = new FirmaBasicStuff();
    }

    /// <summary>The page header's data: the open client and the Windows user.</summary>
    public sealed class FirmaBasicStuff
    {
        public Mandant CurrFirma => WpSingleton.Instance.CurrentMandant;

        public string UserName => System.Environment.UserName;
    }

    /// <summary>
    /// The "getFirmaName" converter of GrundsatzfragenPage.xaml: a client number to that client's
    /// name (nothing when no client has the number).
    /// </summary>
    public sealed class FirmaNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var number = value as string;
            if (string.IsNullOrEmpty(number))
                return null;

            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                return db.Mandants.Where(m => m.MandantNo == number).Select(m => m.MandantName).FirstOrDefault();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
