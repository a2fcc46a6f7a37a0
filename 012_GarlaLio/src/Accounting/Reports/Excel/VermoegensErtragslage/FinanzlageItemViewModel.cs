/*
 * Holds one row of a financial-position report: a current-year and a previous-year amount, a sign
 * choice that can negate each amount and picks the row's name, optional free text, and position
 * and hover state for a reorderable list. Amounts arrive either as numbers or as text through the
 * rounded-string properties, which parse the text and forward it to the numeric setters. Those
 * setters ignore changes smaller than 0.0001, raise change notifications, run the externally
 * supplied RefreshSumsAction callback and mark the row dirty. Signed values and Name are computed
 * on each read from SelectedSignItem and SignItems, so both must be set before they are read. A
 * long block of alias properties forwards to the core members under other names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MinoTia.Moveable;
using GarlaLio.Interface.Printing;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using IReportItem = GarlaLio.Models.Entities.IReportItem;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    /// <summary>
    /// Implements several row and tree interfaces at once, so one instance can serve as a report
    /// row, a movable list item and a tree item.
    /// </summary>
    public class FinanzlageItemViewModel
        : ViewModelBase, IMoveableItem, IRowVm, IReportItem, IWpTreeItem
    {
        /// <summary>
        /// Chooses the display format of the rounded-string properties; it does not change the
        /// stored amounts.
        /// </summary>
        private bool roundValues;

        private List<WpDocumentValue> wpDocumentValues;

        /// <summary>
        /// Two amounts closer than this count as equal, so setting 100.00005 over 100.0 is ignored
        /// and no notification or refresh happens.
        /// </summary>
        private const double Epsilon = 0.0001;

        private int position;

        private double? currentYearValue;
        private double? previousYearValue;

        private SignItem selectedSignItem;
        private bool canChangeSign;

        private string userText;

        private Guid wpDefaultDocumentId;

        private bool currentAlreadyRounded;
        private bool previousAlreadyRounded;

        private bool isSum;

        /// <summary>
        /// Supplied from outside and run after every accepted amount or sign change, so the owner
        /// can recompute totals.
        /// </summary>
        private Action refreshSumsAction;

        private List<SignItem> signItems;

        private bool isFreeText;
        private bool isMouseOver;
        private bool canMoveUp;
        private bool canMoveDown;

        private string persistenceId;
        public FinanzlageItemViewModel()
        {

        }


        public bool RoundValues
        {
            get { return roundValues; }
            set { roundValues = value; }
        }
        /// <summary>
        /// Candidate row names, indexed by SignItem.NameIndex when the name is chosen by sign.
        /// </summary>
        public List<string> NameVariants { get; set; } = new List<string>();

        /// <summary>
        /// Each changing setter sets this to true; nothing in this class sets it back to false.
        /// </summary>
        public bool IsDirty
        {
            get;
            set;
        }
        public List<WpDocumentValue> WpDocumentValues
        {
            get { return wpDocumentValues; }
            set { wpDocumentValues = value; }
        }
        public string PersistenceId
        {
            get { return persistenceId; }
            set { persistenceId = value; }
        }
        public Guid WpDefaultDocumentId
        {
            get { return wpDefaultDocumentId; }
            set { wpDefaultDocumentId = value; }
        }
        /// <summary>
        /// Alias of Position, so setting Number also raises the Position notifications and marks
        /// the row dirty.
        /// </summary>
        public int Number
        {
            get { return Position; }
            set { Position = value; }
        }
        public int Position
        {
            get { return position; }
            set
            {
                // Returning early on an unchanged value keeps IsDirty and the notifications
                // untouched.
                if (position == value) return;
                position = value;
                RaisePropertyChanged(() => Position);
                RaisePropertyChanged(() => PositionText);
                IsDirty = true;
            }
        }

        public string PositionText
        {
            // Zero or negative positions display as an empty string.
            get { return Number > 0 ? Position.ToString() : string.Empty; }
        }

        public bool CanChangeSign
        {
            get { return canChangeSign; }
            set
            {
                if (canChangeSign == value) return;
                canChangeSign = value;
                RaisePropertyChanged(() => CanChangeSign);
                IsDirty = true;
            }
        }
        /// <summary>
        /// With RoundValues false the amount is shown as a grouped whole number in the current
        /// culture, e.g. 1234.56 becomes "1,235" under en-US; with it true it is rounded to four
        /// decimals and trailing zeros are dropped, e.g. 12.30004 becomes "12.3". Null yields null.
        /// </summary>
        public string CurrentValueRounded
        {
            get
            {
                var dblRounded = CurrentYearValue;
                if (dblRounded != null)
                {
                    if (!RoundValues)
                    {
                        string cultureString = "N0";
                        dblRounded = CurrentYearValue;
                        return dblRounded.Value.ToString(cultureString);
                    }
                    else
                    {
                        dblRounded = CurrentYearValue;
                        var epsRounded = Math.Round(dblRounded.Value, 4);
                        return epsRounded.ToString("0.####");
                    }
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        CurrentYearValue = Convert.ToDouble(value);
                    }
                    catch (FormatException)
                    {

                    }
                }
                else
                {
                    double? anyValue = null;
                    CurrentYearValue = anyValue;
                }
            }
        }

        public double? CurrentYearValue
        {
            get { return currentYearValue; }
            set
            {
                // Null to null is no change; null to a number or a number to null always passes
                // through to the assignment.
                if (currentYearValue == null && value == null) return;
                if (currentYearValue != null && value != null)
                {
                    var dbl1 = (double)currentYearValue;
                    var dbl2 = (double)value;
                    if (Math.Abs(dbl1 - dbl2) < Epsilon) return;
                }
                // The field is assigned before the notifications and the refresh callback, so both
                // see the new amount; IsDirty is set last.
                currentYearValue = value;
                RaisePropertyChanged(() => CurrentYearValue);
                RaisePropertyChanged(() => CurrentValueRounded);
                RefreshSums();
                IsDirty = true;
            }
        }

        private void RefreshSums()
        {
            if (RefreshSumsAction != null)
            {
                RefreshSumsAction();
            }
        }
        /// <summary>
        /// Null stays null; otherwise the amount is negated when the selected sign item marks the
        /// current value as not positive, e.g. 250 becomes -250. SelectedSignItem is dereferenced
        /// only when an amount exists, and then it must not be null.
        /// </summary>
        public double? CurrentSignedValue
        {
            get
            {
                double? anyValue = CurrentYearValue;
                if (!anyValue.HasValue)
                {
                    return CurrentYearValue;
                }
                else
                {
                    if (SelectedSignItem.IsCurrentValuePositive)
                    {
                        return CurrentYearValue;
                    }
                    else
                    {
                        anyValue = CurrentYearValue;
                        double? result = null;
                        if (anyValue != null)
                        {
                            result = -(double)anyValue;
                        }
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// Same formatting as CurrentValueRounded, applied to the previous-year amount.
        /// </summary>
        public string PreviousValueRounded
        {
            get
            {
                var dblRounded = PreviousYearValue;
                if (dblRounded != null)
                {
                    if (!RoundValues)
                    {
                        string cultureString = "N0";
                        dblRounded = PreviousYearValue;
                        return dblRounded.Value.ToString(cultureString);
                    }
                    else
                    {
                        dblRounded = PreviousYearValue;
                        var epsRounded = Math.Round(dblRounded.Value, 4);
                        return epsRounded.ToString("0.####");
                    }
                }
                else
                {
                    return null;
                }
            }
            // Same parsing as the current-year setter: empty text clears, unparseable text is
            // ignored.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        PreviousYearValue = Convert.ToDouble(value);
                    }
                    catch (FormatException)
                    {

                    }
                }
                else
                {
                    double? anyValue = null;
                    PreviousYearValue = anyValue;
                }
            }
        }
        /// <summary>
        /// Mirrors CurrentSignedValue but reads IsPreviousValuePositive, so the two years can carry
        /// different signs.
        /// </summary>
        public double? PreviousSignedValue
        {
            get
            {
                double? anyValue = PreviousYearValue;
                if (!anyValue.HasValue)
                {
                    return PreviousYearValue;
                }
                else
                {
                    if (SelectedSignItem.IsPreviousValuePositive)
                    {
                        return PreviousYearValue;
                    }
                    else
                    {
                        anyValue = PreviousYearValue;
                        double? result = null;
                        if (anyValue != null)
                        {
                            result = -(double)anyValue;
                        }
                        return result;
                    }
                }
            }
        }

        public double? PreviousYearValue
        {
            get
            {
                return previousYearValue;
            }
            set
            {
                // Same equality and epsilon rule as CurrentYearValue, so a change in either year
                // triggers one refresh of the sums.
                if (previousYearValue == null && value == null) return;
                if (previousYearValue != null && value != null)
                {
                    var dbl1 = (double)previousYearValue;
                    var dbl2 = (double)value;
                    if (Math.Abs(dbl1 - dbl2) < Epsilon) return;
                }
                previousYearValue = value;
                RaisePropertyChanged(() => PreviousYearValue);
                RaisePropertyChanged(() => PreviousValueRounded);
                RefreshSums();
                IsDirty = true;
            }
        }
        /// <summary>
        /// Plain flags with no notification; nothing in this class reads them.
        /// </summary>
        public bool CurrentAlreadyRounded
        {
            get { return currentAlreadyRounded; }
            set { currentAlreadyRounded = value; }
        }

        public bool PreviousAlreadyRounded
        {
            get { return previousAlreadyRounded; }
            set { previousAlreadyRounded = value; }
        }

        /// <summary>
        /// Always reports level 0; assigned values are discarded.
        /// </summary>
        public int Level
        {
            get { return 0; }
            set { }
        }

        public bool IsSum
        {
            get { return isSum; }
            set { isSum = value; }
        }

        /// <summary>
        /// Fixed values: the row always counts toward sums and never blocks rounding.
        /// </summary>
        public bool IsSumRelevant => true;
        public bool IsRoundingBlocked => false;

        public Action RefreshSumsAction
        {
            get { return refreshSumsAction; }
            set { refreshSumsAction = value; }
        }

        /// <summary>
        /// Free-text rows show UserText; all others take a name from NameVariants according to the
        /// sign choice.
        /// </summary>
        public string Name =>
            !IsFreetext
                ? GetSignName()
                : UserText;
        /// <summary>
        /// Matches by the two sign flags rather than by reference, takes the first SignItems entry
        /// with the same flags as the selection and uses its NameIndex. Example: a selection of
        /// (true, false) matching an entry with NameIndex 1 returns NameVariants[1]; with only one
        /// variant, or no match, it falls back to NameVariants[0], or null when the list is empty.
        /// </summary>
        private string GetSignName()
        {
            var v1 = SignItems.FirstOrDefault(c => c.IsCurrentValuePositive == SelectedSignItem.IsCurrentValuePositive
                                                   && c.IsPreviousValuePositive == SelectedSignItem.IsPreviousValuePositive);
            if (v1 != null)
            {
                if (v1.NameIndex < NameVariants.Count)
                {
                    return NameVariants[v1.NameIndex];
                }
            }
            return NameVariants.FirstOrDefault();
        }

        public SignItem SelectedSignItem
        {
            get { return selectedSignItem; }
            set
            {
                if (selectedSignItem == value) return;
                selectedSignItem = value;
                RaisePropertyChanged(() => SelectedSignItem);
                // Name is raised here because the sign choice decides which name variant is shown;
                // RefreshSums follows because both signed values may have flipped.
                RaisePropertyChanged(() => Name);
                RefreshSums();
                IsDirty = true;
            }
        }

        public string UserText
        {
            get { return userText; }
            set
            {
                // An equal non-null value is ignored; assigning null always raises the
                // notification and marks the row dirty, even when the text is already null.
                if (value != null &&
                    value.Equals(userText)) return;
                userText = value;
                RaisePropertyChanged(() => UserText);
                IsDirty = true;
            }
        }
        public List<SignItem> SignItems
        {
            get { return signItems; }
            set
            {
                // Copies the incoming list, so later changes to the caller's list do not affect
                // this row; a null value throws on value.Count.
                signItems = new List<SignItem>(value.Count);
                signItems.AddRange(value);
            }
        }

        /// <summary>
        /// True only when UserText parses as a Guid; null or other text gives false.
        /// </summary>
        public bool IsCurrentValuePreSet
        {
            get
            {
                Guid guid = Guid.Empty;
                return Guid.TryParse(UserText, out guid) == true;
            }
        }


        public bool IsFreetext
        {
            get { return isFreeText; }
            set { isFreeText = value; }
        }
        public void Clear()
        {
            isMouseOver = false;
        }
        /// <summary>
        /// Both arrow visibilities depend on hover state, so they are raised whenever it changes.
        /// </summary>
        public bool IsMouseOver
        {
            get { return isMouseOver; }
            set
            {
                if (value == isMouseOver) return;
                isMouseOver = value;
                RaisePropertyChanged(() => NextEventSilent);
                RaisePropertyChanged(() => ArrowUpVisibility);
                RaisePropertyChanged(() => NextEventSilent);
                RaisePropertyChanged(() => ArrowDownVisibility);
            }
        }
        /// <summary>
        /// No notification is raised here, so the arrows reflect a new CanMoveUp or CanMoveDown
        /// only after the next IsMouseOver change.
        /// </summary>
        public bool CanMoveUp
        {
            get { return canMoveUp; }
            set { canMoveUp = value; }
        }

        public bool CanMoveDown
        {
            get { return canMoveDown; }
            set { canMoveDown = value; }
        }
        /// <summary>
        /// An arrow shows only while the row is hovered and a move in that direction is allowed.
        /// </summary>
        public Visibility ArrowUpVisibility => (IsMouseOver && CanMoveUp)
            ? Visibility.Visible
            : Visibility.Collapsed;

        public Visibility ArrowDownVisibility => (IsMouseOver && CanMoveDown)
            ? Visibility.Visible
            : Visibility.Collapsed;
        // The default-key rule (WpPersistor) is not part of this build.
        public string Key => throw new NotSupportedException("the default key rule is not part of this build");
        public bool NextEventSilent => false;

        /// <summary>
        /// A row whose UserText is exactly "General" (case-sensitive) prints when either signed
        /// amount is present, which requires SelectedSignItem; every other row, and a "General" row
        /// with no amounts, prints only when Name is non-empty.
        /// </summary>
        public bool PrintRow
        {
            get
            {
                if (string.Equals("General", UserText))
                {
                    var nullsTest = CurrentSignedValue;
                    if (nullsTest != null)
                    {
                        return true;
                    }
                    nullsTest = PreviousSignedValue;
                    if (nullsTest != null)
                    {
                        return true;
                    }
                }
                return !string.IsNullOrEmpty(Name);
            }
        }
        // Names the view model's row builders use for members this class holds under another name.
        public bool AverageMode { get => RoundValues; set => RoundValues = value; }
        /// <summary>
        /// These three aliases share one callback, so assigning any of them replaces the refresh
        /// action for all.
        /// </summary>
        public Action RefreshMethod { get => RefreshSumsAction; set => RefreshSumsAction = value; }
        public Action RefreshAction { get => RefreshSumsAction; set => RefreshSumsAction = value; }
        public Action HighlightText { get => RefreshSumsAction; set => RefreshSumsAction = value; }
        /// <summary>
        /// Both aliases read and write PersistenceId.
        /// </summary>
        public string WetSigningPostProcess { get => PersistenceId; set => PersistenceId = value; }
        public string AccountPersistentId { get => PersistenceId; set => PersistenceId = value; }
        /// <summary>
        /// Read-only views of PersistenceId.
        /// </summary>
        public string Schluessel => PersistenceId;
        public string NamePrefix => PersistenceId;
        /// <summary>
        /// Alias of WpDefaultDocumentId.
        /// </summary>
        public Guid FinancialStatementGuid { get => WpDefaultDocumentId; set => WpDefaultDocumentId = value; }
        /// <summary>
        /// These three aliases and PositionValue all read the current-year amount, so setting one
        /// runs the epsilon check and the refresh.
        /// </summary>
        public double? CurrentValue { get => CurrentYearValue; set => CurrentYearValue = value; }
        public double? BerichtsjahrWert { get => CurrentYearValue; set => CurrentYearValue = value; }
        public double? Betrag { get => CurrentYearValue; set => CurrentYearValue = value; }
        public double? PositionValue => CurrentYearValue;
        /// <summary>
        /// Aliases of PreviousYearValue with the same epsilon and refresh behavior.
        /// </summary>
        public double? PreviousValue { get => PreviousYearValue; set => PreviousYearValue = value; }
        public double? VorjahrWert { get => PreviousYearValue; set => PreviousYearValue = value; }
        public double? BetragVorjahr { get => PreviousYearValue; set => PreviousYearValue = value; }
        /// <summary>
        /// Setting this behaves like SelectedSignItem, including the Name notification and the sum
        /// refresh.
        /// </summary>
        public SignItem SignSelItem { get => SelectedSignItem; set => SelectedSignItem = value; }
        public List<SignItem> SelItems => SignItems;
        /// <summary>
        /// Alias of WpDocumentValues; the list is stored, not copied.
        /// </summary>
        public List<WpDocumentValue> Werte { get => WpDocumentValues; set => WpDocumentValues = value; }
        /// <summary>
        /// Alias of UserText, so writing it follows the same equality rule and marks the row dirty.
        /// </summary>
        public string Bemerkung { get => UserText; set => UserText = value; }
        public string Titel => Name;
        /// <summary>
        /// True for any non-empty UserText, including a Guid that makes IsCurrentValuePreSet true.
        /// </summary>
        public bool HasText => !string.IsNullOrEmpty(UserText);

        // Plain members the row builders set; no code here reads a rule from them.
        public bool ToBeDisplayed { get; set; }
        public List<string> VisualProperties { get; set; } = new List<string>();
        public List<string> GroupSubItemNames { get; set; } = new List<string>();
        public List<string> Captions { get; set; } = new List<string>();
        public string Header { get; set; }
        public string PositionTitle { get; set; }
        public bool HideIfZero { get; set; }
        public bool IsEnabled { get; set; } = true;
        public bool IsEditable { get; set; } = true;
        public bool IsCalculated { get; set; }
        public System.Windows.Input.ICommand EditCommand { get; set; }
        public object TransactionTable { get; set; }
        public object SumProvider { get; set; }
        public int RowIndex { get; set; }
        public int CashFlowPart1StackPanelPositionIndex { get; set; }
        public int CashFlowPart1SignIndex { get; set; }
        /// <summary>
        /// Read-only view of WpDefaultDocumentId.
        /// </summary>
        public Guid ZeilenId => WpDefaultDocumentId;
        public List<object> Verbindlichkeiten { get; set; } = new List<object>();
        public bool IstSummenprotokoll { get; set; }
        public bool WpDokumenteActive { get; set; }
        public string Summenprotokoll { get; set; }

        public bool IsSelFirstOffsetExist()
        {
            throw new NotSupportedException("the sign offset rule is not part of this build");
        }
    }
}
