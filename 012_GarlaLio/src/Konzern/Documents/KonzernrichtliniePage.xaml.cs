using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.Interfaces;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Dialogs;
using GarlaLio.Documents.Templates;
using GarlaLio.Documents.Templates.Berufsgenossenschaft;
using GarlaLio.Documents.Pages;
using System.Data.SqlServerCe;
using System.Windows.Threading;
using Microsoft.Win32;
using GarlaLio.Documents.Helpers.GuVCard;
using System.Windows.Controls.Primitives;
using GarlaLio.Documents.Helpers.Common;
using UserControl = System.Windows.Controls.UserControl;
using WpSoft.Worker.Helpers.Contact;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using WpSoft.Ausbildung.Helpers.Dialogs;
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
            docContainer.fillElement(this, true);
        }

        public override void InitPage()
        {
            base.InitPage();
            foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += Cb_ValueChanged;
            }
            configureUI();
        }

        public override bool CheckCanBeFinished()
        {
            var res = base.CheckCanBeFinished();
            if (IsEditView && !(ThirdRadioCheckBox.IsChecked ?? false) && !(FourthRadioCheckBox.IsChecked ?? false))
            {
                SignatureControl.AddError("Sie müssen die Unterweisung mit Ja, Ausdrucken, Unterschreiben oder mit Nein abgeschlossen haben");
            }
            return finishChecks(SignatureControl, true);
        }

    }
}
