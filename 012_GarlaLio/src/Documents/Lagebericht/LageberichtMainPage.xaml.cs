using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Collections.Generic;
using System;
using System.Threading;
using DocumentFormat.OpenXml.Packaging;
using MinoTia;
using GarlaLio;
using GarlaLio.Windows;

namespace GarlaLio.Documents.Lagebericht
{
    /// <summary>
    /// Interaction logic for LageberichtMainPage.xaml
    /// </summary>
    public partial class LageberichtMainPage : WpBasicPage
    {
        /// <summary>
        /// Shared mutable state: readonly fixes only the reference, so entries can still be added
        /// or changed from outside.
        /// </summary>
        public readonly Dictionary<string, bool[]> visibleDependencyGroups = new Dictionary<string, bool[]>();

        public LageberichtMainPage()
        {
            InitializeComponent();

            SetBasicAttachmentsBehavior(CONST.useAttachmentCollectionAutomatically);
            SubPagesContainer = MainTabs;
        }


        public override bool HasCollapsibleAttachments
        {
            get { return CONST.isCollapsibleAttachmentSectionSet; }
        }

        public override void InitPage()
        {
            base.InitPage();

            //
            // Grundlegende Prüfung
            //
            CreatePageForTabsheet(BasicCheckTab, typeof(GrundlegendePruefungLageberichtPage),
                                                    GrundlegendePruefung_ResultChanged);

            //
            // Weitere Prüfung
            //
            CreatePageForTabsheet(FurtherCheckTab, typeof(WeiterePruefungLageberichtPage),
                                                    WeiterePruefung_ResultChanged);

            //
            // Gesamter Lagebericht
            //
            CreatePageForTabsheet(SummaryTab, typeof(GesamtPruefungLageberichtPage));
        }

        private void GrundlegendePruefung_ResultChanged(object sender, RoutedEventArgs e)
        {
            //
            // Die Grundlegende Prüfung bleibt nach einer Änderung des Ergebnisses aktiviert.
            //
            BasicCheckTab.IsEnabled = true;

            //
            // Sollte kein Prozessergebnis zugewiesen oder gelöscht werden, führt das 
            // Ereignis nicht zu etwas Sinnvollem.
            //
            GrundlegendePruefungLageberichtPage pg = sender as GrundlegendePruefungLageberichtPage;
            // Only a basic-check page as sender is handled; any other sender leaves just the tab
            // re-enabled.
            if (pg == null) return;

            WeiterePruefungLageberichtPage wp = null;
            //
            // Ist das Gesamtergebnis der grundlegenden Prüfung "Eingriffsbedeutend", dann werden
            // die Eigenschaften für den Folgeprozess entfernt und die weitere Prüfung deaktiviert.
            // Andernfalls wird die weitere Prüfung wieder aktiviert.
            //
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // While the further-check tab's sub-page is not built yet, the handler is posted
                // again, so the UI thread stays free to build it.
                wp = GetPageOfTabItem(this.FurtherCheckTab) as WeiterePruefungLageberichtPage;
                if (wp == null)
                {
                    GrundlegendePruefung_ResultChanged(sender, e);
                    return;
                }

                // Properties for the follow-up process are cleared on both pages before the
                // further check is disabled.
                if (!pg.IsWeiterePruefungNeeded)
                {
                    pg.RemoveFolgeprozessProperties();
                    wp.RemoveFolgeprozessProperties();

                    wp.IsEnabled = false;
                    this.FurtherCheckTab.IsEnabled = false;
                    // With the further check shut off, the summary tab depends on whether the
                    // further-check page still holds a result.
                    this.SummaryTab.IsEnabled = wp.CheckCanBeFinished();
                }
                else
                {
                    wp.IsEnabled = true;
                    this.FurtherCheckTab.IsEnabled = true;
                    // Here the summary tab depends on the basic check's result, not the further
                    // check's.
                    this.SummaryTab.IsEnabled = pg.CheckCanBeFinished();
                }

            }));
        }

        private void WeiterePruefung_ResultChanged(object sender, RoutedEventArgs e)
        {
            //
            // Es kann der Fall auftreten, dass die Grundlegende Prüfung deaktiviert
            // wurde, weil die Weitere Prüfung Eingriffsbedeutend war.
            // Wird die Weitere Prüfung nach der Nachweisanforderung jedoch
            // erneut geöffnet und vom Bearbeiter als nicht mehr Eingriffsbedeutend
            // eingestuft, muss die Grundlegende Prüfung wieder aktiviert werden.
            //
            BasicCheckTab.IsEnabled = true;

            //
            // Sollte kein Prozessergebnis zugewiesen oder gelöscht werden, führt das 
            // Ereignis nicht zu etwas Sinnvollem.
            //
            WeiterePruefungLageberichtPage pg = sender as WeiterePruefungLageberichtPage;
            // Only a further-check page as sender changes the summary tab; any other sender only
            // re-enables the basic-check tab.
            if (pg == null) return;

            //
            // Die Registerkarte "Gesamter Lagebericht" (Alles) wird abhängig vom Ergebnis
            // der weitergehenden Prüfung aktiviert.
            //
            this.SummaryTab.IsEnabled = pg.CheckCanBeFinished();
        }
    }
}
