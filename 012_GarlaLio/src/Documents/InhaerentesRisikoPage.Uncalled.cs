using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Holders;
using MinoTia;
using GarlaLio.Controls;
using GarlaLio.Converters;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.InhaerentesRisikoPageSub.View;
using GarlaLio.Documents.Umbuchungsliste;
using GarlaLio.Documents.Umbuchungsliste.ViewModel;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    public partial class InhaerentesRisikoPage
    {
        /// <summary>
        /// Requires RiscVariant zero, non-blank ReportData, and a process flow other than
        /// Variante3b.
        /// </summary>
        public bool IsIsaMandatory => RiscVariant == 0 && string.IsNullOrWhiteSpace(ReportData) == false && GetSelectedProcessFlowMinVersion() != Version.Variante3b;

        /// <summary>
        /// Moved verbatim out of RefreshResult: the posting summary of the audit area, built only
        /// when WpContext.Current.KeyInInhaerentenRisikoFaktoren(); WpContext,
        /// APDeckblattUmbuchungslistenFactory and ClientNumber exist nowhere.
        /// </summary>
        private void ShowApDeckblattUmbuchungsliste(WpSoftDatabase synDatabase)
        {
            if (WpContext.Current.KeyInInhaerentenRisikoFaktoren())
            {
                var apDeckblattUmbuchungslisteViewModel = APDeckblattUmbuchungslistenFactory.CreateViewModel(synDatabase, ReportData, ClientNumber);
                ApDeckblattControl.DataContext = APDeckblattUmbuchungslistenFactory.Create(synDatabase, ReportData, apDeckblattUmbuchungslisteViewModel.Kontennachweis, true);

                var spUmbuchungslisteRow = UIHelper.FindLogicalChildren<StackPanel>(ApDeckblattControl)
                    .FirstOrDefault();

                if (spUmbuchungslisteRow != null)
                {
                    // Marks the first panel of the summary for the Ap print type.
                    UIHelper.SetAttachedProperty(spUmbuchungslisteRow, WpProperties.PrintTypeProperty, PrintType.Ap);
                }

                if (ApDeckblattControl.DataContext is ApDeckblattKontennachweisViewModel kontennachweisViewModel)
                {
                    DeviationProofView.DataContext = new AccountCollection(kontennachweisViewModel.Konten);
                }
            }
        }
    }
}
