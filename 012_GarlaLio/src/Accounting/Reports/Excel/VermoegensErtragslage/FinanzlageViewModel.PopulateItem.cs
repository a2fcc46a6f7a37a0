/*
 * Fills one financial-situation row view model from stored document values keyed by the row's
 * Schluessel: the current-year amount, the chosen sign entry, the previous-year amount and an
 * optional remark. PopulateItem looks each value up in the passed list and, when it is absent,
 * creates an entry and appends it to the view model's documentValues field, collecting all of them
 * into Werte in that order. The current-year sign comes from a calculated row value or from the
 * stored amount, and it decides which SelItems entry is chosen and whether a stored selection is
 * rewritten. Small nested filter classes carry the expected keys, signs and ids that the lookup
 * predicates compare against. The sign properties read fixed positions of allSignItems and lazily
 * wrap them in one-element lists.
 */
using System;
using GarlaLio.MVVM.ViewModel;
using System.Collections.Generic;
using System.Globalization;
using GarlaLio.Models.Entities;
using System.Linq;
using System.Windows;
using GarlaLio.Properties;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Exposes the shared list itself, so callers see and change the same instance.
        /// </summary>
        public List<SignItem> SignItems { get { return allSignItems; } }
        /// <summary>
        /// Relies on allSignItems holding at least two entries, with the positive one at index 1
        /// and the negative one at index 0.
        /// </summary>
        protected SignItem SignItemPos { get { return SignItems[1]; } }
        protected SignItem SignItemNeg { get { return SignItems[0]; } }
        protected List<SignItem> SignItemPosList
        {
            get
            {
                // Built on first read and cached in pendingSigns, so later reads return the same
                // one-element list.
                if (pendingSigns == null)
                {
                    pendingSigns = new List<SignItem>();
                    pendingSigns.Add(SignItemPos);
                }
                return pendingSigns;
            }
        }
        protected List<SignItem> SignItemNegList
        {
            get
            {
                // Same lazy caching as SignItemPosList, using extraSigns and the negative entry.
                if (extraSigns == null)
                {
                    extraSigns = new List<SignItem>();
                    extraSigns.Add(SignItemNeg);
                }
                return extraSigns;
            }
        }

        /// <summary>
        /// Returns without changes when viewModel is null; SelItems must hold at least one entry,
        /// because the fallback below indexes it at position 0.
        /// </summary>
        private void PopulateItem(FinanzlageItemViewModel viewModel, IList<WpDocumentValue> documentValues)
        {
            var filter = new SignValueFilter();
            if (viewModel == null)
            {
                return;
            }
            viewModel.Werte = new List<WpDocumentValue>();

            // The four persistence ids differ only by the resource suffix appended to the row key,
            // so each row owns its own set of stored values.
            filter.NameMatch = string.Concat(viewModel.Schluessel, Strings.Kosten_KreditAufnahme_Hoehe_jetzigesGeschaeftsjahr);
            filter.LabelMatchValue = string.Concat(viewModel.Schluessel, Strings.Kosten_KreditAufnahme_Hoehe_letztesGeschaeftsjahr);
            filter.CodeMatch = string.Concat(viewModel.Schluessel, Strings.Kosten_KreditAufnahme_Hoehe_Buchungsegner_Berichtsjahr);
            filter.TextMatchValue = string.Concat(viewModel.Schluessel, Strings.Kosten_KreditAufnahme_Hoehe_Buchungsegner_Buchungsegner);

            // Lookups read the passed list, while new entries go to the field; the current-year
            // entry starts with an empty ControlValue.
            var value = documentValues.FirstOrDefault(filter.IsNameValueMatch);
            if (value == null)
            {
                var newValue = new WpDocumentValue();
                newValue.PersistenceId = filter.NameMatch;
                newValue.ControlValue = string.Empty;
                value = newValue;
                this.documentValues.Add(value);
            }
            viewModel.Werte.Add(value);
            // Positive is the default sign when neither source below yields a number, for example
            // when an empty stored value fails to parse.
            filter.ExpectedCurrentSign = true;

            if (viewModel.IsSelFirstOffsetExist())
            {
                // For rows with offsets the amount is computed rather than read; with a row value
                // of -2400 the sign becomes negative and BerichtsjahrWert is 2400, or 200 in
                // averageMode.
                double? rowValue = CalculateRowValue(viewModel.ZeilenId);
                if (rowValue.HasValue)
                {
                    filter.ExpectedCurrentSign = rowValue.Value >= 0.0;
                    viewModel.BerichtsjahrWert = averageMode
                        ? Math.Round(Math.Abs(rowValue.Value) / 12.0, 2)
                        : Math.Round(Math.Abs(rowValue.Value), 2);
                }
            }
            else if (value.ControlValue != null)
            {
                double parsed;
                // Uses NumberStyles.Any with the current culture, so thousands separators and
                // currency symbols in the stored text are accepted; the result is not rounded.
                if (double.TryParse(value.ControlValue, NumberStyles.Any, CultureInfo.CurrentCulture, out parsed))
                {
                    filter.ExpectedCurrentSign = parsed >= 0.0;
                    viewModel.BerichtsjahrWert = Math.Abs(parsed);
                }
            }

            value = documentValues.FirstOrDefault(filter.IsCodeValueMatch);
            if (value == null)
            {
                var newValue = new WpDocumentValue();
                newValue.PersistenceId = filter.CodeMatch;
                value = newValue;
                if (viewModel.IsSelFirstOffsetExist())
                {
                    // Preselects the first entry whose Value agrees with the computed sign;
                    // without a match, any earlier SignSelItem stays.
                    var item = viewModel.SelItems.FirstOrDefault(filter.HasExpectedCurrentSign);
                    if (item != null)
                    {
                        viewModel.SignSelItem = item;
                    }
                }
                if (viewModel.SignSelItem != null)
                {
                    value.ControlValue = viewModel.SignSelItem.Id.ToString();
                }
                else
                {
                    // This text fails the integer parse below, which marks the row dirty.
                    value.ControlValue = "Wert";
                }
                this.documentValues.Add(value);
            }
            else if (viewModel.IsSelFirstOffsetExist())
            {
                // An existing selection is kept only if it still fits the computed sign; otherwise
                // it is moved to the matching entry.
                var idFilter = new SignIdFilter();
                idFilter.ValueFilter = filter;
                if (int.TryParse(value.ControlValue, out idFilter.ExpectedId))
                {
                    var storedItem = viewModel.SelItems.FirstOrDefault(idFilter.IsIdMatch);
                    if (storedItem != null)
                    {
                        var assignment = new SignAssignment();
                        assignment.IdFilter = idFilter;
                        // Worked case: the stored entry has Value true and PreviousValue false and
                        // the row is now negative, so the flag flips to true and the entry with
                        // Value false and PreviousValue true is sought.
                        assignment.ExpectedPreviousSignFlag = storedItem.PreviousValue;
                        if (storedItem.Value != assignment.IdFilter.ValueFilter.ExpectedCurrentSign)
                        {
                            assignment.ExpectedPreviousSignFlag = !assignment.ExpectedPreviousSignFlag;
                        }
                        var matchingItem = viewModel.SelItems.FirstOrDefault(assignment.IsSignFlagMatch);
                        // ControlValue is rewritten only when the matching entry is a different
                        // one, so an unchanged selection leaves the stored text as it is.
                        if (matchingItem != null && matchingItem.Id != assignment.IdFilter.ExpectedId)
                        {
                            value.ControlValue = matchingItem.Id.ToString();
                        }
                    }
                }
            }
            viewModel.Werte.Add(value);

            // A failed parse also sets ExpectedId to 0.
            if (!int.TryParse(value.ControlValue, out filter.ExpectedId))
            {
                viewModel.IsDirty = true;
            }
            // The selected entry now overrides the computed sign and supplies the previous-year
            // sign used by the final lookup.
            var signItem = viewModel.SelItems.FirstOrDefault(filter.HasExpectedId);
            if (signItem != null)
            {
                filter.ExpectedCurrentSign = signItem.Value;
            }
            if (signItem == null)
            {
                signItem = viewModel.SelItems[0];
            }
            viewModel.SignSelItem = signItem;
            filter.ExpectedPreviousSign = signItem.PreviousValue;

            value = documentValues.FirstOrDefault(filter.IsLabelValueMatch);
            if (value == null)
            {
                var newValue = new WpDocumentValue();
                newValue.PersistenceId = filter.LabelMatchValue;
                newValue.ControlValue = string.Empty;
                value = newValue;
                this.documentValues.Add(value);
            }
            viewModel.Werte.Add(value);

            double result;
            // VorjahrWert keeps its earlier value when the stored text is empty or unparsable.
            if (double.TryParse(value.ControlValue, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            {
                viewModel.VorjahrWert = result;
            }

            // The remark value is only read or created for rows that show text, so Werte ends with
            // three or four entries.
            if (viewModel.HasText)
            {
                value = documentValues.FirstOrDefault(filter.IsTextValueMatch);
                if (value == null)
                {
                    var newValue = new WpDocumentValue();
                    newValue.PersistenceId = filter.TextMatchValue;
                    newValue.ControlValue = string.Empty;
                    value = newValue;
                    this.documentValues.Add(value);
                }
                viewModel.Werte.Add(value);
                viewModel.Bemerkung = value.ControlValue;
            }

            // With any amount present, the selection is picked again by both signs; this can yield
            // null, which the next step replaces with the first entry.
            if (viewModel.BerichtsjahrWert.HasValue || viewModel.VorjahrWert.HasValue)
            {
                viewModel.SignSelItem = viewModel.SelItems.FirstOrDefault(filter.IsPreviousSignMatch);
            }
            if (viewModel.SignSelItem == null)
            {
                viewModel.SignSelItem = viewModel.SelItems.FirstOrDefault();
            }
        }

        // Predicates PopulateItem looks its stored values and sign entries up with: each compares
        // the member its name gives with the expected value set on it.
        sealed class SignValueFilter
        {
            public string NameMatch;
            public string LabelMatchValue;
            public string CodeMatch;
            public string TextMatchValue;
            /// <summary>
            /// Written by PopulateItem from the row value, the stored amount or the chosen entry,
            /// with later sources overriding earlier ones.
            /// </summary>
            public bool ExpectedCurrentSign;
            public bool ExpectedPreviousSign;
            public int ExpectedId;

            public bool IsNameValueMatch(WpDocumentValue v) => v.PersistenceId == NameMatch;
            public bool IsLabelValueMatch(WpDocumentValue v) => v.PersistenceId == LabelMatchValue;
            public bool IsCodeValueMatch(WpDocumentValue v) => v.PersistenceId == CodeMatch;
            public bool IsTextValueMatch(WpDocumentValue v) => v.PersistenceId == TextMatchValue;
            public bool HasExpectedCurrentSign(SignItem s) => s.Value == ExpectedCurrentSign;
            public bool HasExpectedId(SignItem s) => s.Id == ExpectedId;
            public bool IsPreviousSignMatch(SignItem s) => s.Value == ExpectedCurrentSign && s.PreviousValue == ExpectedPreviousSign;
        }

        /// <summary>
        /// Pairs an id parsed from a stored selection with the SignValueFilter whose current sign
        /// the later checks compare against.
        /// </summary>
        sealed class SignIdFilter
        {
            public SignValueFilter ValueFilter;
            public int ExpectedId;

            public bool IsIdMatch(SignItem s) => s.Id == ExpectedId;
        }

        /// <summary>
        /// Seeks the entry that has the filter's current sign and a previous-sign flag that
        /// PopulateItem may have inverted.
        /// </summary>
        sealed class SignAssignment
        {
            public SignIdFilter IdFilter;
            public bool ExpectedPreviousSignFlag;

            public bool IsSignFlagMatch(SignItem s) => s.Value == IdFilter.ValueFilter.ExpectedCurrentSign && s.PreviousValue == ExpectedPreviousSignFlag;
        }
    }
}
