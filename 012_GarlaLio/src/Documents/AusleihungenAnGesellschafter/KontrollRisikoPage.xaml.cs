using System.Windows;
using System.Windows.Controls;
using GarlaLio.Helpers;
using GarlaLio.Helpers.XmlSerializer;

namespace GarlaLio.Documents.AusleihungenAnGesellschafter
{
    public partial class KontrollRisikoPage
    {
        public KontrollRisikoPage() { InitializeComponent(); }
    }
}
