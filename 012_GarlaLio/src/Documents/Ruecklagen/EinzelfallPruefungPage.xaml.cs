using System.Windows;
using log4net;

namespace GarlaLio.Documents.Ruecklagen
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        #region constructor

        /// <summary>
        /// Konstruktor der Einzelfallprüfung
        /// </summary>
        public EinzelfallPruefungPage()
        {
            // The reason box, side panels and signature block all exist only after this call. No
            // other member is set up in the constructor.
            this.InitializeComponent();
        }

        #endregion constructor
    }
}
