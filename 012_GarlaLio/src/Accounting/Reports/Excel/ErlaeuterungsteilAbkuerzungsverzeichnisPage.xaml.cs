/*
 * Adds repeatable answer rows to each region marked for user-defined rows. Each row's persisted
 * controls get ids keyed by the region name and slot index. Within a region, empty rows are hidden
 * and one empty row is shown at the end for new input. Radio button choices switch the resettable
 * rich text boxes of a group box on or off. LoadPage creates the rows, and InitPage then sets
 * their visibility and wires the events, so its first visibility pass covers only rows that
 * already exist. SavePage and PrePrint both end in the base page's save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Documents;
using MinoTia.Moveable;
using GarlaLio.Converters;
using System.Windows.Documents;
using System.Windows.Controls;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.WpSettings;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel
{
    /// <summary>
    /// Interaktionslogik für ErlaeuterungsteilAbkuerzungsverzeichnisPage.xaml
    /// </summary>
    public partial class ErlaeuterungsteilAbkuerzungsverzeichnisPage : WpBasicPage
    {
        private WpSettingsManager settings;
        /// <summary>
        /// Every generated row, in creation order. The visibility pass groups rows by ParentRegion
        /// and uses this order to pick the last hidden row of a region.
        /// </summary>
        protected List<MusterberichtJaNeinQT> _userdefinedRows;
        /// <summary>
        /// Backing field for the lazily created service; read it only through the
        /// MoveableItemInfoService property.
        /// </summary>
        private MoveableItemInfoService _moveableItemInfoService;
        public ErlaeuterungsteilAbkuerzungsverzeichnisPage()
        {
            settings = WpSettingsManager.GetWpSettingsManager();
            _userdefinedRows = new List<MusterberichtJaNeinQT>();
            InitializeComponent();

            ShowMargin = true;
            MoveableItemInfoService.UpdateMoveableItems();
        }

        /// <summary>
        /// Created on first use with this page as its owner, so the constructor's call already
        /// creates it.
        /// </summary>
        public MoveableItemInfoService MoveableItemInfoService => _moveableItemInfoService ?? (_moveableItemInfoService = new MoveableItemInfoService(this));


        public override void LoadPage()
        {
            #region Benutzerdefinierte Zeilen erstellen

            // Runs before the moveable items are updated, so the new rows are already children of
            // their regions at that call.
            createUserdefinedRows();

            #endregion

            MoveableItemInfoService.UpdateMoveableItems();
        }

        /// <summary>
        /// Builds one MusterberichtJaNeinQT per repeat slot of each repeatable MoveableRegion.
        /// Slots run from 0 to MaxUserdefinedRows inclusive, so a region with no MaxUserdefinedRows still gets
        /// one row (j = 0).
        /// </summary>
        private void createUserdefinedRows()
        {
            // Only regions flagged HasUserdefinedRows receive rows; with none, the page is left
            // unchanged.
            var regions = this.FindLogicalChildren<MoveableRegion>()
                .Where(c => c.HasUserdefinedRows).ToList();
            if (!regions.Any()) return;

            foreach (var region in regions)
            {
                var name = region.Name;
                // The loop bound is inclusive: MaxUserdefinedRows of 2 gives slots 0, 1 and 2,
                // which is three rows, and null gives one row.
                var index = region.MaxUserdefinedRows ?? 0;
                for (int j = 0; j <= index; j += 1)
                {
                    var userdefinedRow = new MusterberichtJaNeinQT(PrintType.Both);

                    // The suffix makes each name unique per region and slot, e.g. region "A", slot
                    // 1 gives "..._A_1", so stored values do not collide between rows.
                    userdefinedRow.VisibilityTextbausteinPropertyName =
                        $"VisibilityTextbausteinPropertyName_{name}_{j}";
                    userdefinedRow.NeueInformationsTextbausteinPropertyName =
                        $"NeueInformationsTextbausteinPropertyName_{name}_{j}";

                    var tb =
                        userdefinedRow.FindLogicalChildren<SynRichTextBox>()
                            .FirstOrDefault(c => c.Name == "NeueInformationsTextbausteinPropertyName");
                    // A row without the named control simply gets no id for it.
                    if (tb != null)
                        tb.SetValue(DocumentPersistenceManager.PersistenceIdProperty,
                            $"NeueInformationsTextbausteinPropertyName_{name}_{j}");

                    var border =
                        userdefinedRow.FindLogicalChildren<Border>()
                            .FirstOrDefault(c => c.Name == "VisibilityTextBausteinPropertyName");
                    if (border != null)
                    {
                        var border_persistence_id = $"VisibilityTextbausteinPropertyName_{name}_{j}";
                        border.SetValue(DocumentPersistenceManager.PersistenceIdProperty, border_persistence_id);
                        // Each row's radio buttons share a group name equal to the border's
                        // persistence id, so a choice in one row does not clear the buttons of
                        // another row.
                        var radiobuttons = border.FindChildren<SynRadioCheckBox>();
                        foreach (var radiobutton in radiobuttons)
                        {
                            radiobutton.GroupName = border_persistence_id;
                        }
                    }

                    var innerKeineInformationsTextbausteinRTBR = userdefinedRow.FindLogicalChildren<SynRichTextBoxResetable>()
                        .FirstOrDefault(c => c.Name == "InnerKeineInformationsTextbausteinPropertyName");
                    if (innerKeineInformationsTextbausteinRTBR != null)
                        innerKeineInformationsTextbausteinRTBR.SetValue(DocumentPersistenceManager.PersistenceIdProperty,
                            $"InnerKeineInformationsTextbausteinPropertyName_{name}_{j}");

                    userdefinedRow.ParentRegion = region;
                    // The handler uses the row's ParentRegion property, read when the event fires. On
                    // any text change it re-evaluates only that region, with this row passed as
                    // the one being edited.
                    userdefinedRow.QuestionHasTextChanged += (sender, e) => updateUserdefinedRows(userdefinedRow.ParentRegion, userdefinedRow);

                    // The row must be in both places: the region shows it, and the list is what
                    // the visibility passes iterate.
                    region.Children.Add(userdefinedRow);
                    _userdefinedRows.Add(userdefinedRow);
                }
            }
        }
        public override void InitPage()
        {
            // Sets the visibility of every created row before the event handlers below are
            // attached.
            updateUserdefinedRows();
            // The layout service tracks only the region named "MoveableItemInfo", and the change
            // handler is attached only when that region exists.
            var mi = this.FindLogicalChildren<MoveableRegion>().FirstOrDefault(c => c.Name == "MoveableItemInfo");
            if (mi != null)
            {
                MoveableItemInfoService.Add(mi);
                MoveableItemInfoService.MoveableItemInfoChanged += MoveableItemInfoService_MoveableItemInfoChanged;
            }
            // Catches every radio button in the logical tree at this point, including those inside
            // rows already added to regions.
            foreach (var crb in this.FindLogicalChildren<SynRadioCheckBox>())
            {
                crb.ValueChanged += CheckBoxValueChanged;
            }

            abbreviationTextBox.VariablesToInsert = Musterbericht.MusterberichtSubBasicPage.VariablesToInsertList;
            // Variables in the abbreviation text are resolved through VariableToText.
            abbreviationTextBox.convert = this.VariableToText;

            // Initial state: the group box's resettable text boxes are enabled unless its
            // "Ebs-Bilanz" button is selected.
            CheckBoxValueChanged(moveableGroupBox);
            base.InitPage();
        }

        /// <summary>
        /// Wird aufgerufen sobald sich die user akzeptanz geändert hat.
        /// Änderung aller ungleichen Fragen wird verhindert
        /// </summary>
        private void CheckBoxValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var radbtn = sender as SynRadioCheckBox;
            if (radbtn == null) return;

            // The group box is found by matching its Name to the button's GroupName; without a
            // match nothing changes.
            var group_by_frage = this.FindLogicalChildren<SynGroupBox>().FirstOrDefault(c => c.Name == radbtn.GroupName);
            if (group_by_frage == null) return;

            var rtbResettables = group_by_frage.FindLogicalChildren<SynRichTextBoxResetable>().ToList();
            var radBtns = group_by_frage.FindLogicalChildren<SynRadioCheckBox>().ToList();
            var antwortBtn = radBtns.FirstOrDefault(c => c.Value);
            
            // With no button selected, all boxes are enabled. Otherwise the sender's own text
            // decides: "Anlage I" or "Ebs-Bilanz" disables them, and any other text leaves them as
            // they are.
            if (antwortBtn == null)
            {
                foreach (var control in rtbResettables)
                    control.IsEnabled = true;
            }
            else if (string.Equals(radbtn.Text, "Anlage I", StringComparison.OrdinalIgnoreCase))
            {
                foreach (var control in rtbResettables)
                    control.IsEnabled = false;
            }
            else if (string.Equals(radbtn.Text, "Ebs-Bilanz", StringComparison.OrdinalIgnoreCase))
            {
                foreach (var control in rtbResettables)
                    control.IsEnabled = false;
            }
        }

        #region MyRegion
        /// <summary>
        /// Aktualisiert die Sichtbarkeit der benutzerdefinierten Zeilen aller Regionen.
        /// </summary>
        private void updateUserdefinedRows()
        {

            if (_userdefinedRows == null) return;

            // Each region is processed once, however many rows it holds.
            var regions = _userdefinedRows.Select(c => c.ParentRegion).Distinct().ToList();

            regions.ForEach(region => updateUserdefinedRows(region));
        }

        private void updateUserdefinedRows(MoveableRegion region, MusterberichtJaNeinQT except = null)
        {
            var r = region;
            var li = _userdefinedRows.Where(c => c.ParentRegion == r).ToList();

            // True only when an edited row is given and it has content.
            var test = except != null && !except.IsEmpty;
            foreach (var userdefinedRow in li)
            {
                // Empty rows are hidden. A non-empty row is made visible, except for the edited
                // row, which keeps its current visibility.
                if (userdefinedRow.IsEmpty)
                {
                    userdefinedRow.Visibility = Visibility.Hidden;
                }
                else if (!(except != null && test && userdefinedRow == except))
                {
                    userdefinedRow.Visibility = Visibility.Visible;
                }

                // Re-enables the row's resettable boxes unless "Ebs-Bilanz" is selected in it.
                CheckBoxValueChanged(userdefinedRow);
            }

            // Skipped while a row is being typed into. For example, if rows 0, 1 and 2 exist and
            // only row 0 is filled, rows 1 and 2 are hidden, and row 2, the last hidden in list
            // order, is moved to the end and shown. Clearing a row's text later runs this step
            // again.
            if (except == null || !test)
            {
                var leere = li.LastOrDefault(c => c.Visibility == Visibility.Hidden);
                if (leere != null)
                {
                    // Removing and re-adding puts the row at the end of the region's children; the
                    // list order stays unchanged.
                    region.Children.Remove(leere);
                    region.Children.Add(leere);
                    leere.Visibility = Visibility.Visible;
                }
            }
        }
        #endregion

        private static void CheckBoxValueChanged(SynGroupBox control)
        {
            // Only a selected "Ebs-Bilanz" button leaves the boxes as they are; any other state
            // enables them all.
            var radbtn = control.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(c => c.Value && !string.IsNullOrEmpty(c.Text) && string.Equals(c.Text, "Ebs-Bilanz", StringComparison.OrdinalIgnoreCase));
            if (radbtn == null)
            {
                var controls = control.FindLogicalChildren<SynRichTextBoxResetable>();
                if (controls != null)
                    foreach (var owle in controls)
                        owle.IsEnabled = true;
            }
        }

        private void MoveableItemInfoService_MoveableItemInfoChanged(object sender, EventArgs e)
        {
            // Any reported change of the layout blocks printing.
            this.CanPrint = false;
        }

        public override void SavePage()
        {
            // Positions are stored first, then the base page saves the page's values.
            MoveableItemInfoService.SaveMoveablePositions();
            PersistAllMoveableRegions();
        }

        public override void Dispose()
        {
            // Removing a handler that was never attached has no effect in C#, so this is harmless
            // when no "MoveableItemInfo" region was found.
            MoveableItemInfoService.MoveableItemInfoChanged -= MoveableItemInfoService_MoveableItemInfoChanged;
            base.Dispose();
        }

        private string VariableToText(System.Windows.Controls.RichTextBox richTextBox, string text)
        {
            // Each call builds a fresh view model from the current JahresabschlussForAccounting,
            // so the substitutions use the data as it is at call time.
            return Musterbericht.MusterberichtSubBasicPage.ReplaceVariablesStatic(new GarlaLio.Reports.ReportViewModels.MusterberichtViewModel(WpSingleton.Instance.JahresabschlussForAccounting), richTextBox, text);
        }

        public override void PrePrint()
        {
            PersistAllMoveableRegions();
            // The checkbox picks between the two print types for moveableGroupBox. This runs after
            // the values are saved.
            if (printOptionCheckBox.Value)
                WpProperties.SetPrintType(moveableGroupBox, PrintType.AnlweisungOeffentlich);
            else
                WpProperties.SetPrintType(moveableGroupBox, PrintType.AnlweisungNichtOeffentlich);
        }

        
    }

}

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilAbkuerzungsverzeichnisPage
    {
        /// <summary>Whether the page shows its print margin; set by the constructor, read by nothing else.</summary>
        private bool ShowMargin { get; set; }

        /// <summary>Whether the page may be printed; a change of the moveable layout clears it, nothing else reads it.</summary>
        private bool CanPrint { get; set; }

        /// <summary>
        /// Writes the contents of the page's regions: the page's stored values, as the base page
        /// saves them.
        /// </summary>
        private void PersistAllMoveableRegions()
        {
            base.SavePage();
        }
    }

    /// <summary>
    /// If MoveableItemInfoService declares no UpdateMoveableItems of its own, calls on it bind to
    /// this extension and change nothing.
    /// </summary>
    internal static class ErlaeuterungsteilMoveableItems
    {
        /// <summary>
        /// The service orders a region's boxes as stored when the region is added (Add), so there
        /// is nothing more to update for the regions added so far.
        /// </summary>
        internal static void UpdateMoveableItems(this MoveableItemInfoService service)
        {
        }
    }
}
