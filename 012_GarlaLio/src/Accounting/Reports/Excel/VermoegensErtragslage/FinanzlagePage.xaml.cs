/*
 * Loads the stored values of one financial-position report, shows them in four editable list views
 * (Assets, Debts, Expenditure, Income) and writes changed values back. LoadPage reads the rows and
 * builds the FinanzlageViewModel that every other member uses, so it must run before editing,
 * saving, validating or printing. Text box focus loss, drag-and-drop moves and loading all ask the
 * view model to recalculate. SavePage stores, in one transaction, the changed values of items
 * marked active and then clears the dirty flags. PrePrint hides the totals panel and decides which
 * label panels are printed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LinqToDB;
using LinqToDB.Data;
using Holders;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Converters;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    /// <summary>
    /// Interaction logic for FinanzlagePage.xaml
    /// </summary>
    public partial class FinanzlagePage : CustomizableReport
    {
        /// <summary>
        /// Created in LoadPage; IsPageDirty, the event handlers, SavePage and PrePrint all
        /// dereference it.
        /// </summary>
        FinanzlageViewModel _viewModel;
        private ItemsControlMoveableItemInfoService<FinanzlageItemViewModel> _moveableInfoService;

        /// <summary>
        /// Values of this document and context, read in LoadPage and handed to the view model.
        /// </summary>
        private IList<WpDocumentValue> _wpDocumentValues;
        /// <summary>
        /// All documents of the current Jahresabschluss, with their default document loaded.
        /// </summary>
        private IList<WpDocument> _wpDocuments;

        public FinanzlagePage()
        {
            InitializeComponent();

            CombinedDefaultDocumentId = GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulHauptteil;
            HideFirstColumn = true;
        }

        public ItemsControlMoveableItemInfoService<FinanzlageItemViewModel> MoveableItemInfoService
        {
            get { return _moveableInfoService; }
        }

        public override bool CanPageBeOpened()
        {
            return base.CanPageBeOpened();
        }

        /// <summary>
        /// Returns whether the page is dirty.
        /// </summary>
        public override bool IsPageDirty
        {
            // The page's dirtiness comes only from the view model.
            get { return _viewModel.IsDirty; }
        }

        public override void InitPage()
        {
            base.InitPage();
            HasBorders = false;
            HasDiffColumn = false;
            HideFirstColumn = true;
            // Makes WPF re-evaluate CanExecute of bound commands, so buttons reflect the freshly
            // set-up page.
            CommandManager.InvalidateRequerySuggested();
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // Pushes the typed text into the view model explicitly, so the recalculation below
                // sees it whatever trigger the binding uses.
                var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
                bindingExpression?.UpdateSource();
            }

            // Recalculation runs before the lost-focus notification, so that notification sees the
            // updated sums.
            _viewModel.RecalculateIfDirtyItemIsPresent();
            _viewModel.OnAnyTextBoxLostFocus();
        }

        public override void LoadPage()
        {
            base.LoadPage();

            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Writes the page's document row before the values are read.
                db.Update(WpDocument);

                // Filtering by both document id and ContextId keeps values of other contexts of
                // the same document out of the page.
                _wpDocumentValues =
                    db.WpDocumentValues.Where(
                        p =>
                            p.WpDocumentId == WpDocument.Id &&
                            p.ContextId == ContextId)
                        .ToList();

                // LoadWith fetches WpDefaultDocument in the same query, so the navigation is
                // filled after the connection is closed.
                _wpDocuments =
                    db.WpDocuments.LoadWith(d => d.WpDefaultDocument)
                        .Where(
                            p =>
                                p.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id)
                        .ToList();
            }

            // The rounding choice is passed once at construction.
            _viewModel = new FinanzlageViewModel(_wpDocumentValues, _wpDocuments, RoundValues);
            DataContext = _viewModel;

            // All list views of the logical tree go to the move service together with the four
            // collections, which are added in the fixed order Assets, Debts, Expenditure, Income.
            var listviews = MinoTia.UIHelper.FindLogicalChildren<ListView>(this).Where(ce => ce != null).ToList();
            var listviewsViewModels = new List<ObservableCollection<FinanzlageItemViewModel>>();
            listviewsViewModels.Add(_viewModel.Assets);
            listviewsViewModels.Add(_viewModel.Debts);
            listviewsViewModels.Add(_viewModel.Expenditure);
            listviewsViewModels.Add(_viewModel.Income);

            _moveableInfoService = new ItemsControlMoveableItemInfoService<FinanzlageItemViewModel>(this, listviews, listviewsViewModels);
            // Subscribed before drag-and-drop is enabled, so every move triggers a recalculation.
            _moveableInfoService.MoveableItemInfoChanged += MoveableInfoServiceOnMoveableItemInfoChanged;
            _moveableInfoService.EnableDragDrop();
            if (_viewModel != null)
            {
                _viewModel.RecalculateIfDirtyItemIsPresent();

                // Items start inactive, so SavePage writes only items that become active after
                // loading.
                _viewModel.Assets.ToList()
                    .ForEach(i => i.WpDokumenteActive = false);
                _viewModel.Debts.ToList()
                    .ForEach(i => i.WpDokumenteActive = false);
                _viewModel.Expenditure.ToList()
                    .ForEach(i => i.WpDokumenteActive = false);
            }
        }

        /// <summary>
        /// Recalculates after an item is moved between or within the list views.
        /// </summary>
        private void MoveableInfoServiceOnMoveableItemInfoChanged(object sender, EventArgs eventArgs)
        {
            if (_viewModel != null)
            {
                _viewModel.RecalculateIfDirtyItemIsPresent();
            }
        }

        public override void SavePage()
        {
            // Save values
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                db.Update(WpDocument);

                // Saving items
                var items = _viewModel.Assets.ToList();
                // Items of all four collections are saved in this order: Assets, Debts,
                // Expenditure, Income.
                items.AddRange(_viewModel.Debts);
                items.AddRange(_viewModel.Expenditure);
                items.AddRange(_viewModel.Income);

                // All value updates are committed together; an exception before CommitTransaction
                // leaves them uncommitted.
                db.BeginTransaction();

                foreach (var item in items.Where(i => i.WpDokumenteActive))
                {
                    // The item's document values are refreshed from its current state before the
                    // changed ones are written.
                    _viewModel.RefreshWpDocumentValues(item);

                    foreach (var documentValue in item.WpDocumentValues)
                    {
                        // Unchanged values are skipped; changed ones are stamped with this
                        // document id and context so LoadPage's filter finds them again.
                        if (documentValue.EntityState != EntityState.Unchanged)
                        {
                            documentValue.WpDocumentId = WpDocument.Id;
                            documentValue.ContextId = ContextId;
                            db.Update(documentValue);
                        }
                    }

                    // Clears the flag so the next save skips the item unless it becomes active
                    // again.
                    item.WpDokumenteActive = false;
                }

                db.CommitTransaction();
            }

            // Records the changes in the page's own flag before the view model's flags are cleared
            // below.
            if (_viewModel.IsDirty)
            {
                isPageDirty = true;
            }

            _viewModel.SetAllDirtyFlagsToFalse();
            this.SetAllDirtyFlagsToFalse();
        }

        private void ListView_OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request handled stops the list view from scrolling an element into view
            // when it gets focus.
            e.Handled = true;
        }

        public override bool RoundValues
        {
            get
            {
                // Returns the stored rounding value; a missing setting or a null value both give
                // false.
                return SettingDataAccess.Instance.ValueExists(SettingValueName.Rundung, ReportSettingScope.AnnualReport)
                    ? SettingDataAccess.Instance.GetValue(SettingValueName.Rundung, ReportSettingScope.AnnualReport).Einstellungswert.GetValueOrDefault()
                    : false;
            }
        }

        private void ValidationButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Ok shows the sums of assets, debts and equity in an information box; any other
            // result shows a Yes/No question box.
            var validationResult = _viewModel.ValidatePositions();
            if (validationResult == FinanzlageViewModel.ValidationResult.Ok)
            {
                MinoTia.SynMessageBox.Show(string.Format(Translation.CheckOk, _viewModel.SumAssets, _viewModel.SumDebts, _viewModel.SumEquity), Translation.ZahlenmodulCheck, new[] { new MinoTia.SynMessageBoxButton(MinoTia.SynMessageBoxResult.OK, TranslationHelper.ButtonText540) }, MinoTia.SynMessageBoxIcons.Information);
            }
            else
            {
                MinoTia.SynMessageBox.Show(Translation.CheckNotOk, Translation.Confirm, new[] { new MinoTia.SynMessageBoxButton(MinoTia.SynMessageBoxResult.Yes, TranslationHelper.ButtonText470), new MinoTia.SynMessageBoxButton(MinoTia.SynMessageBoxResult.No, TranslationHelper.ButtonText471, true) }, MinoTia.SynMessageBoxIcons.Question);
            }
        }

        /// <summary>
        /// Prepares the page for printing; called before output is produced.
        /// </summary>
        public override void PrePrint()
        {
            // Sould never be visible on the results document:
            TotalsPanel.Visibility = Visibility.Collapsed;

            // Sets the print type of the print labels based on the presence of specific values in the ViewModel
            SetPrintTextLabelVisibility(DiffPanel, _viewModel.Assets.Any(o => string.IsNullOrEmpty(o.Titel) && !string.IsNullOrEmpty(o.Bemerkung)));
            // A panel is printed (Auto) only when its collection has an item with an empty title
            // but a remark; for example, one Debts item with Titel "" and Bemerkung "see note"
            // makes FirstColumnPanel print, otherwise it is set to ManualOff.
            SetPrintTextLabelVisibility(FirstColumnPanel, _viewModel.Debts.Any(o => string.IsNullOrEmpty(o.Titel) && !string.IsNullOrEmpty(o.Bemerkung)));
            SetPrintTextLabelVisibility(DetailPanel, _viewModel.Expenditure.Any(o => string.IsNullOrEmpty(o.Titel) && !string.IsNullOrEmpty(o.Bemerkung)));
        }
        /// <summary>
        /// Sets the print type of a StackPanel based on the value of a boolean condition
        /// </summary>
        /// <param name="panel">StackPanel</param>
        /// <param name="condition">boolean</param>
        private void SetPrintTextLabelVisibility(StackPanel panel, bool condition)
        {
            // True maps to PrintType.Auto, false to PrintType.ManualOff.
            if (condition)
            {
                WpProperties.SetPrintType(panel, PrintType.Auto);
            }
            else
            {
                WpProperties.SetPrintType(panel, PrintType.ManualOff);
            }
        }

        // The page holds no dirty flags besides the view model's (IsPageDirty reads the view model).
        private void SetAllDirtyFlagsToFalse()
        {
        }

        // The report settings store the rounding choice is read from is not part of this build.
        private enum SettingValueName { Rundung }

        private static class ReportSettingScope
        {
            internal static object AnnualReport => throw new NotSupportedException("the report settings store is not part of this build");
        }

        private sealed class SettingDataAccess
        {
            internal static SettingDataAccess Instance => throw new NotSupportedException("the report settings store is not part of this build");
            internal bool ValueExists(SettingValueName name, object scope) => throw new NotSupportedException("the report settings store is not part of this build");
            internal SettingValue GetValue(SettingValueName name, object scope) => throw new NotSupportedException("the report settings store is not part of this build");
        }

        private sealed class SettingValue
        {
            /// <summary>
            /// Nullable; RoundValues treats null as false.
            /// </summary>
            internal bool? Einstellungswert { get; set; }
        }

        // Message and button texts of the check; the texts are not part of this build.
        private static class Translation
        {
            internal static string CheckOk => throw new NotSupportedException("the text table is not part of this build");
            internal static string CheckNotOk => throw new NotSupportedException("the text table is not part of this build");
            internal static string ZahlenmodulCheck => throw new NotSupportedException("the text table is not part of this build");
            internal static string Confirm => throw new NotSupportedException("the text table is not part of this build");
        }

        private static class TranslationHelper
        {
            internal static string ButtonText540 => throw new NotSupportedException("the text table is not part of this build");
            internal static string ButtonText470 => throw new NotSupportedException("the text table is not part of this build");
            internal static string ButtonText471 => throw new NotSupportedException("the text table is not part of this build");
        }
    }
}
