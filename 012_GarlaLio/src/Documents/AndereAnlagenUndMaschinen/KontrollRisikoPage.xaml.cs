using System.Windows;
using System.Windows.Controls;
using WpSoft.Customers.Areas;
using WpSoft.Database;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Servicekonzept;
using WpSoft.Office.Dokument;
using WpSoft.Office.Word;
using WpSoft.User;

namespace GarlaLio.Documents.AndereAnlagenUndMaschinen
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
