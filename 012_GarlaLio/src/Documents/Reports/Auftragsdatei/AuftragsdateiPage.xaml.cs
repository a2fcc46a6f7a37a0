/*
 * Code-behind for a portrait report page that shows order blocks and, before printing, decides
 * which of them are printed. LoadPage fills the page's document properties from stored XML data,
 * and InitPage writes them back to XML after setting the header to the client database name.
 * PrePrint numbers the order root borders 3, 5, 7 and so on, and adds the number of each root with
 * a checked radio check box to the active modes. It then switches each block's Tag between show
 * and hide by matching the block's number against that list. Finally it caps the height of a
 * border in the last group to fit that group's header grid.
 */
using Holders;
using LinqToDB;
using LinqToDB.Data;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Border = System.Windows.Controls.Border;
using GarlaLio.Controls;
using GarlaLio.Converters;
using GarlaLio.DataTransfer;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Reports.Auftragsdatei
{
    /// <summary>
    /// Interaktionslogik für AuftragsdateiPage.xaml
    /// </summary>
    public partial class AuftragsdateiPage : WpBasicPage
    {
        #region Feldvariablen
        private readonly ObservableCollection<AuftragViewModel> _auftraege = new ObservableCollection<AuftragViewModel>();
        /// <summary>
        /// One logger is shared by all instances and named after the declaring class found by
        /// reflection; PrePrint writes its count mismatches to it at debug level.
        /// </summary>
        protected static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Eigenschaften
        private ObservableCollection<AuftragViewModel> Auftraege
        {
            get { return this._auftraege; }
        }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Default bindings are attached before the XAML is loaded, and the page settings are
        /// switched to portrait after it.
        /// </summary>
        public AuftragsdateiPage()
        {
            WpBasicDocument.AddDefaultBindings(this, false);
            InitializeComponent();
            WpBasicDocument.GetPageSettings(this).Orientation = PageOrientation.Portrait;
        }
        #endregion
        #region Interne Methoden
        /// <summary>
        /// Marking the event handled in the preview phase keeps the press from reaching the
        /// controls inside the border; a message box then tells the user that this area is filled
        /// automatically from the orders.
        /// </summary>
        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            SynMessageBox.Show("Dieser Bereich wird automatisch aus den Aufträgen erstellt.", "Auftragsdatei", Application.Current.GetActiveWindow(), SynMessageBoxIcons.Information);
        }
        #endregion
        #region Überschriebene Methoden der Basisklasse
        /// <summary>
        /// Always returns true, so opening this page has no precondition.
        /// </summary>
        public override bool CanPageBeOpened()
        {
            return true;
        }

        /// <summary>
        /// The base load runs first; after it, the page's document properties are filled from its
        /// stored XML data.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            WpXmlHelpers.CopyXmlDataToWpDocumentProperties(this);
        }

        /// <summary>
        /// Sets the header to "Auftragsdatei" followed by the database name for the client database
        /// type, then stores the current document properties as XML, the reverse direction of
        /// LoadPage.
        /// </summary>
        public override void InitPage()
        {
            WpSoftDb db = new WpSoftDb(WpSingleton.Instance.ClientDbType);
            this.HeaderTextBlock.Text = string.Format("Auftragsdatei {0}", db.DbName);

            WpXmlHelpers.CreateXmlDataFromWpDocumentProperties(this);
        }
        #endregion
        #region UI-Handling Methoden
        #endregion
        #region Sonstige Methoden
        /// <summary>
        /// Formats a date as two-digit day, two-digit month and four-digit year, separated by dots;
        /// a null date gives "-".
        /// </summary>
        protected string GetFormatedValue(DateTime? _value)
        {
            string result = string.Empty;
            if (_value.HasValue)
            {
                result = _value.Value.ToString("dd.MM.yyyy");
            }
            else
            {
                result = "-";
            }
            return result;
        }

        /// <summary>
        /// Uses the N2 format, that is, two decimal places with the current culture's group
        /// separators; a null value gives "-".
        /// </summary>
        protected string GetFormatedValue(decimal? _value)
        {
            string result = string.Empty;
            if (_value.HasValue)
            {
                result = string.Format("{0:N2}", _value);
            }
            else
            {
                result = "-";
            }
            return result;
        }

        #endregion
        public override void PrePrint()
        {
            // The layout is updated first so that the header ActualHeight read at the end reflects
            // the current layout.
            this.UpdateLayout();
            List<int> aktiveModi = ModusDateiRegionHelper.GetAktiveModiRegionen();
            List<Border> oauftrageRoot = UIHelper.FindLogicalChildren<Border>(this.PrintArea).ToList();
            // Root borders are numbered 3, 5, 7, ... in the order they are found. Example: with
            // two roots where only the first holds a checked box, 3 is added to the active modes
            // and routCounter ends at 7.
            int routCounter = 3;
            foreach (Border auftragRoot in oauftrageRoot)
            {
                // Only borders tagged as order roots take a number; other borders do not advance
                // routCounter. Every Border here is expected to carry a PrintType in its Tag.
                if (auftragRoot != null && (PrintType)auftragRoot.Tag == PrintType.AuftragsRoot)
                {
                    // A root counts as active if any SynRadioCheckBox inside it is checked; its
                    // number advances whether or not it is active.
                    if (UIHelper.FindLogicalChildren<SynRadioCheckBox>(auftragRoot).Any(y => y.IsChecked == true))
                    { 
                        aktiveModi.Add(routCounter);
                    }
                    routCounter += 2;
                }
            }
            int rCounter = routCounter;
            var AuftragsBorders = UIHelper.FindLogicalChildren<SynGroupBox>(this.OrderGroupsPanel).ToList();
            // Zero when OrderGroupsPanel has no SynGroupBox. The Border count of the first group
            // is used only for the consistency check below.
            int countAll = AuftragsBorders.Count > 0 ? UIHelper.FindLogicalChildren<Border>(AuftragsBorders[0]).Count() : 0;
            // Groups from the secondary panel are appended after those of the order panel, so both
            // are numbered and switched the same way.
            AuftragsBorders.AddRange(UIHelper.FindLogicalChildren<SynGroupBox>(this.SecondaryGroupsPanel));
            foreach (SynGroupBox auftragGb in AuftragsBorders)
            {
                var border = UIHelper.FindLogicalChildren<Border>(auftragGb);

                // Block numbering restarts at 3 for every group and steps by 2 (3, 5, 7, ...). So
                // the n-th show/hide block of every group is matched against the same mode number.
                rCounter = 3;

                foreach (Border b in border)
                {
                    if (b != null)
                    {
                        PrintType printType = (PrintType)b.Tag;
                        // Only show and hide blocks take a number; borders with other tags are
                        // neither changed nor counted.
                        if (printType == PrintType.AuftragsBlockShow || printType == PrintType.AuftragsBlockHide)
                        {
                            // Example: with active modes {3}, a group's first block (number 3)
                            // becomes shown if it was hidden, and its second block (number 5)
                            // becomes hidden if it was shown; blocks already in the right state
                            // are left as they are.
                            if (printType == PrintType.AuftragsBlockHide && aktiveModi.Any(y => y == rCounter))
                            {
                                b.Tag = PrintType.AuftragsBlockShow;
                            }
                            else if (printType == PrintType.AuftragsBlockShow && !aktiveModi.Any(y => y == rCounter))
                            {
                                b.Tag = PrintType.AuftragsBlockHide;
                            }

                            rCounter = rCounter + 2;
                        }
                    }
                }

                // rCounter now points one step past the group's last block, for example 7 for a
                // group with two blocks.
                int countAusgaben = rCounter;
                // A mismatch is only logged at debug level and does not stop printing. With two
                // roots, routCounter ends at 7, as does a group with two blocks.
                if (countAusgaben != countAll || countAusgaben != routCounter)
                {
                    logger.Debug(string.Format(@"Count({0:N0}) != count_Ausgaben({1:N0}) || count_Ausgaben({1:N0}) != routCounter({2:N0})", countAll, countAusgaben, routCounter));
                }
            }

            // The height fit below applies only to the last group of the combined list; with no
            // groups it is skipped.
            SynGroupBox qLast_Auftrag = AuftragsBorders.LastOrDefault();
            if (qLast_Auftrag != null)
            {
                System.Collections.Generic.IEnumerable<Grid> anyGrig_Header = UIHelper.FindLogicalChildren<Grid>(qLast_Auftrag);
                Grid auftragsHeader = anyGrig_Header.FirstOrDefault();
                if (auftragsHeader != null)
                {
                    // Sums the requested maximum heights of the borders tagged AuftragsBlock in
                    // the last group; qBorder is a lazy query and is evaluated again by Count()
                    // below.
                    System.Collections.Generic.IEnumerable<Border> qBorder = UIHelper.FindLogicalChildren<Border>(qLast_Auftrag).Where(y => (PrintType)y.Tag == PrintType.AuftragsBlock);
                    int daAnzahl = 0;
                    foreach (Border border in qBorder)
                    {
                        daAnzahl = daAnzahl + border.GetRequestedMaxHeight();
                    }

                    Border borderLast = UIHelper.FindLogicalChildren<Border>(qLast_Auftrag).FirstOrDefault();
                    // Example: a header ActualHeight of 300 (rounded to int) with two active modes
                    // gives a target of 298; if the sum differs and there are three blocks, the
                    // first Border found in the group gets MaxHeight 300 - (3 - 1 + 2) = 296.
                    if (daAnzahl != Convert.ToInt32(auftragsHeader.ActualHeight) - aktiveModi.Count)
                    {
                        borderLast.MaxHeight = Convert.ToInt32(auftragsHeader.ActualHeight) - (qBorder.Count() - 1 + aktiveModi.Count);
                    }
                }
            }
        }
        public override void SavePage()
        {
            AuftragsdateiPage page = this;
            // WpBasicPage's save writes the page's values; the dirty flag is cleared only when no
            // page change is left unsaved, so a failed save is retried later.
            base.SavePage();
            if (!page.PageChanges.IsDirty())
            {
                page.isPageDirty = false;
            }
        }
    }
}
