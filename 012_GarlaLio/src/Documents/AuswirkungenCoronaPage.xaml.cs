/*
 * A WPF page that records whether and how COVID effects apply to the current Jahresabschluss, and
 * rewords its title and radio options when that closing's Stichtag is on or after 1 January 2020.
 * InitPage must run after construction: it adapts the texts, hooks every SynRadioCheckBox's
 * ValueChanged so ableSelectionToAllRadButtons re-runs on each change, and in Auftragsplanung
 * shows a notice while unfinished fields remain. CheckCanBeFinished rebuilds the open tasks on
 * documentSignature and reports completion only when none are left. PrePrint picks the print type
 * for printGroupBox.
 */
using MinoTia;
using System;
using System.Collections.Generic;
using LinqToDB;
using System.Linq;
using System.Windows.Controls;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using System.Windows.Markup;
using System.Windows;
using GarlaLio.Converters;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for AuswirkungenCoronaPage.xaml
    /// </summary>
    public partial class AuswirkungenCoronaPage : WpBasicPage
    {
        //--------------------------------------------------------------------
        // COVID relevant stuff



        private List<WpDocument> _CurrentWpDocuments = null;

        /// <summary>
        /// Queried once per page instance on first access, restricted to the current
        /// Jahresabschluss and with each document's WpDefaultDocument loaded eagerly; nothing here
        /// refreshes the cached list afterwards.
        /// </summary>
        public List<WpDocument> CurrentWpDocuments
        {
            get
            {
                if (this._CurrentWpDocuments == null)
                {
                    using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    {

                        this._CurrentWpDocuments = db.WpDocuments
                            .LoadWith(c => c.WpDefaultDocument)
                            .Where(x =>
                                x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                            ).ToList();
                    }
                }
                return this._CurrentWpDocuments;
            }
        }



        private static readonly DateTime KeyDate = new DateTime(2020, 1, 1);

        private bool IsAfterKeyDate
        {
            get
            {
                // Stichtag.Value throws when Stichtag has no value. CompareTo returns 0 for an
                // equal date, so a Stichtag of 1 January 2020 counts as after, while 31 December
                // 2019 does not.
                return WpSingleton.Instance.CurrentJahresabschluss.Stichtag.Value.CompareTo(KeyDate) >= 0;
            }
        }


        /// <summary>
        /// Yields true only when the Auftragsplanung default document exists and none of its
        /// Formalfelder is both not redundant and not finished; a missing default document yields
        /// false.
        /// </summary>
        private bool CheckNotUsedInAuswirkungenCoronaPages()
        {
            var result = false;

            using (WpSoftDatabase Db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var wpDoc = Db.WpDefaultDocuments.FirstOrDefault(
                    x => x.Id == WpDefaultDocumentGuid.Auftragsplanung);
                if (wpDoc != null)
                {
                    result = !Db.WpFormalfelders
                        .Where(a => a.WpDocumentId == wpDoc.Id)
                        .Any(a =>
                            a.IsRedundant == false
                            && a.IsFinished == false
                        );
                }
            }

            return result;
        }

        private void Init()
        {
            // Before the key date the texts from the XAML stay as they are.
            if (this.IsAfterKeyDate)
            {
                this.titleTextBlock.Text = txtTitelAuswirkungenCovid;
                var radioCheckBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.radioPanel);
                foreach (var radioCheckBox in radioCheckBoxes)
                {
                    // Replace swaps every occurrence of txtErsetzenVon in each option text, not
                    // just the first.
                    radioCheckBox.Text = radioCheckBox.Text.Replace(txtErsetzenVon, txtErsetzenDurch);
                }
            }
        }

        public AuswirkungenCoronaPage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            // The texts are adjusted before base.InitPage runs.
            this.Init();
            base.InitPage();

            // This search covers the whole page, not only radioPanel, so every SynRadioCheckBox on
            // the page gets the handler.
            var radioCheckBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this);
            foreach (var radioCheckBox in radioCheckBoxes)
            {
                radioCheckBox.ValueChanged += this.Cb_ValueChanged;
            }

            // Called once here so the enabled state is right before the user changes anything.
            this.ableSelectionToAllRadButtons();

            if (this.IsInAuftragsplanung)
            {
                if (this.IsAfterKeyDate)
                {
                    if (!this.CheckNotUsedInAuswirkungenCoronaPages())
                    {
                        // The notice is informational only; initialization continues whatever is
                        // clicked.
                        var result = SynMessageBox.Show(txtHinweisSperreFeldauswahlCovidKeyDateWennNichtVerwendetWorden, "Covid - Info",
                            SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
                    }
                }
            }
        }

        private void Cb_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<bool> e)
        {
            this.ableSelectionToAllRadButtons();
        }


        private UIElement CovTeilgrundCorrect()
        {
            return UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.radioPanel).FirstOrDefault(x => x.IsChecked == true);
        }



        //--------------------------------------------------------------------
        // COVID end

        public override bool CheckCanBeFinished()
        {
            // Clearing first keeps repeated checks from piling up duplicate tasks.
            documentSignature.ClearOpenTasks();

            if (this.IsInAuftragsplanung)
            {
                if (this.IsAfterKeyDate)
                {
                    if (!this.CheckNotUsedInAuswirkungenCoronaPages())
                    {
                        documentSignature.AddOpenTask(txtHinweisInAuftragsplanungAnzeigeAuswirkungenCovidKeyDateWennNotCheckedUsedInAuswirkungenCoronaPage);
                    }
                }
            }

            // In Schlussbesprechung an enabled radioPanel with no checked option is incomplete.
            if (this.IsInSchlussbesprechung == true &&
                (this.radioPanel.IsEnabled == true &&
                UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.radioPanel).Any(x => x.IsChecked == true) == false))
                this.documentSignature.AddOpenTask(txtUnvollstaendigVerwendetAuswirkungenCoronaRueberleitung);

            // Choosing affectedRadio always leaves a task open.
            if (this.affectedRadio.IsChecked == true)
            {
                this.documentSignature.AddOpenTask(txtMindestensEinFeldInAuftragsplanungAusgewaehlt);
            }

            if (this.allYesRadio.IsChecked == true)
            {
                // All returns true for an empty panel too, so a panel without options also adds
                // this task.
                if (UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.radioPanel).All(x => x.IsChecked == false))
                {
                    this.documentSignature.AddOpenTask(txtMindestensEineAuswirkungAusgewaehlt);
                }
            }

            if (this.statusGroupBox.Visibility == Visibility.Visible)
            {
                // For a bool?, !null stays null, so this task is added when neither status radio
                // is true, whether unchecked or null.
                if (!this.statusYesRadio.IsChecked == true)
                {
                    if (!this.statusNoRadio.IsChecked == true)
                    {
                        this.documentSignature.AddOpenTask(txtStatusNichtAusgewaehlt);
                    }
                }

                if (this.statusNoRadio.IsChecked == true)
                {
                    // Pflichtfeld
                    if (this.resultStatementBox.IsEmpty())
                    {
                        this.documentSignature.AddOpenTask(txtHinweisTextNichtVerwendetKommentarPflschicht);
                    }
                }
            }

            // The page counts as finished only when none of the checks above added a task.
            return !this.documentSignature.HasOpenTasks;
        }

        public override void PrePrint()
        {
            // Only a visible printGroupBox with printRadio checked prints just the comment; every
            // other case resets the type to Normal.
            if (printGroupBox.Visibility == Visibility.Visible)
            {
                if (this.printRadio.IsChecked == true)
                {
                    WpProperties.SetPrintType(this.printGroupBox, PrintType.OnlyPrintComment);
                    return;
                }
            }

            WpProperties.SetPrintType(this.printGroupBox, PrintType.Normal);
        }

        /// <summary>
        /// Recomputes the finished state on each key release, so the mandatory comment is tracked
        /// while typing.
        /// </summary>
        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // Update State Auwswirkungen
            this.UpdateIsFinishedState();
        }

    }
}
