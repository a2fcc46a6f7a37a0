/*
 * Sets up a page whose radio check boxes report value changes, then refreshes its visibility.
 * Before the page can finish, it records an open signature task when the page is enabled and
 * neither the third nor the fourth box is checked. Finishing is allowed only while the signature
 * control holds no open tasks.
 */
using GarlaLio.Documents.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlServerCe;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using UserControl = System.Windows.Controls.UserControl;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaktionslogik für KonzernrichtliniePage.xaml
    /// </summary>
    public partial class KonzernrichtliniePage : KonzernBasicPage
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public KonzernrichtliniePage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            base.InitPage();
            foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += Cb_ValueChanged;
            }
            // Applies visibility for the current box states once, since no change event has fired
            // yet.
            UpdateVisibility();
        }

        public override bool CheckCanBeFinished()
        {
            var res = base.CheckCanBeFinished();
            // A disabled page skips this requirement.
            if (IsEnabled && !ThirdRadioCheckBox.IsChecked && !FourthRadioCheckBox.IsChecked)
            {
                SignatureControl.AddOpenTask("Sie müssen die Unterweisung mit Ja, Ausdrucken, Unterschreiben oder mit Nein abgeschlossen haben");
            }
            // The return value comes from the signature control's open tasks.
            return !SignatureControl.HasOpenTasks;
        }

    }
}
