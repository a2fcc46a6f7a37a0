using System.Windows;
using GarlaLio.Interface.Constants;
using GarlaLio.Konzern.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.TeilbereichsWesentlichkeiten
{
    public partial class TeilbereichsWesentlichkeitenSubPage
    {
        /// <summary>
        /// The component this page's tab belongs to; set by TeilbereichsWesentlichkeitenMainPage.
        /// </summary>
        public Subsidiary Subsidiary { get; set; }

        /// <summary>
        /// Plain value: the company's set materiality offered by the refresh button; nothing in the
        /// program sets it, so the refresh leaves that box empty.
        /// </summary>
        private double? FswUnternehmen { get; set; }

        /// <summary>
        /// Whether the page's document sits in the group file's closing-meeting folder.
        /// </summary>
        private bool IsKonzernSchlussbesprechung()
        {
            return WpDefaultDocument?.ParentDefaultDocumentId == WpDefaultFolderKonzernGuid.Hauptakte.Schlussbesprechung;
        }
    }

    /// <summary>
    /// String helpers of the amount boxes: the marker a box carries in its Tag and the number in its text.
    /// </summary>
    internal static class TeilbereichsWesentlichkeitenTextExtensions
    {
        public static string TagString(this FrameworkElement element) => element.Tag as string;

        public static double ToDouble(this string text) => double.Parse(text);

        public static bool TryConvertStringToDouble(this string text, out double value) => double.TryParse(text, out value);
    }
}

namespace GarlaLio.Konzern.Documents.Kundenpruefer
{
    /// <summary>
    /// The reference amounts the component materiality page's refresh button offers; plain values
    /// nothing in the program sets, so the refresh leaves those boxes empty.
    /// </summary>
    public static class Params
    {
        public static CalculatedValue AbslResult { get; set; }

        public static CalculatedValue JeResult { get; set; }
    }
}
