using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.Windows
{
    public partial class EditDocumentWindow : BaseEditDocWindow
    {
        public static Window OwnerWindow;
        private readonly bool _hasChildren;
        private List<string> _descriptionItems;
        public string DocumentName { get; set; }
        private GarlaLio.Models.Entities.WpDocument _document { get; }
        public bool IsChangeDocument => _document != null ? _document.IsChangeDocument : false;

        public bool IsFixedSumEditable
        {
            get
            {
                // A document with children, or a tree item without a document, always allows
                // editing the fixed sum; otherwise only the two listed document types do.
                if (_document != null && !_hasChildren)
                {
                    return _document.BelegartID == WordEinstellungenGui.KennzeichenVoll ||
                           _document.BelegartID == WordEinstellungenGui.KennzeichenNichtSummieren;
                }

                return true;
            }
        }

        public string FixedSum { get; set; }
        public bool IsPositiveChecked { get; set; }
        public bool IsNegativeChecked { get; set; }

        public bool HideAccounts
        {
            get => _document != null ? _document.HideAccounts : false;
            set
            {
                if (_document != null)
                    _document.HideAccounts = value;
            }
        }


        private bool IsTeur
        {
            get
            {
                // A missing setting, or a stored value that does not convert to a bool, counts as
                // off.
                if (Settings.Default.Contains("TeurungskontoNeu", null))
                {
                    object value = Settings.Default.GetValue("TeurungskontoNeu", null);
                    bool? isActive = value.ToNullableBool();
                    return isActive.GetValueOrDefault();
                }

                return false;
            }
        }

        public bool ShowRoundingBlocked
        {
            get
            {
                // The rounding option is offered only when the TeurungskontoNeu setting is on and
                // the document is neither locked nor a change document.
                if (IsTeur && _document != null && !_document.IsLocked && !_document.IsChangeDocument)
                {
                    if (SessionValues.CurrentUser.IsManager || SessionValues.CurrentUser.IsTeamlead)
                    {
                        if (SessionValues.CurrentUser.IsManager &&
                            _document.BelegartID == WordEinstellungenGui.kCurrencyManagementNoRounding)
                        {
                            return true;
                        }

                        if (SessionValues.CurrentUser.IsTeamlead)
                        {
                            // A teamlead who is also a manager reaches this check only when the
                            // manager rule above did not match, so the teamlead rule decides for
                            // such users.
                            return _document.BelegartID == (int)ProcessType.Accounting;
                        }

                        return false;
                    }

                    // Users who are neither manager nor teamlead see the option only for document
                    // types within the inclusive range kRoundingTypeFrom to kRoundingTypeTo.
                    if (_document.BelegartID >= WordEinstellungenGui.kRoundingTypeFrom)
                    {
                        return _document.BelegartID <= WordEinstellungenGui.kRoundingTypeTo;
                    }

                    return false;
                }

                return false;
            }
        }

        public bool IsRoundingBlocked { get; set; }

        public bool ShowHideSum => _document != null && _document.BelegartID == (int)ProcessType.Accounting && _document.IsHideSumPossible;

        public bool HideSum { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="EditDocumentWindow"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="doc">The tree item of the document.</param>
        /// <param name="loadBoundValues">if set to <c>true</c> load the bound values from the document; otherwise just use default values.</param>
        private EditDocumentWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocTreeItem doc, bool loadBoundValues)
        {
            _descriptionItems = new List<string>();
            DocumentName = doc.Document != null ? doc.Document.Name : doc.Name;
            _document = doc.Document;
            _hasChildren = doc.Children.Any();

            if (_document != null)
            {
                // Without loadBoundValues both sign options and HideSum stay false;
                // RoundingBlocked is still taken from the document.
                if (loadBoundValues)
                {
                    IsPositiveChecked = _document.IsBookingValuePositive;
                    IsNegativeChecked = !_document.IsBookingValuePositive;
                    HideSum = !_document.ShowSum;
                }

                IsRoundingBlocked = _document.IsRoundingBlocked;
            }

            Width = 420;

            // Change documents get the smallest base height and never format a fixed sum, even
            // when one is set; each visible optional checkbox then adds 30 to the chosen base.
            if (IsChangeDocument)
            {
                Height = 230;
                MinHeight = 230;
            }
            else if (IsFixedSumEditable)
            {
                Height = 270;
                MinHeight = 270;
                decimal? amount = doc.FixedSum;
                if (amount.HasValue)
                {
                    amount = doc.FixedSum;
                    // Formatted with two decimals in the current culture, so 1234.5 shows as
                    // 1,234.50 under en-US.
                    FixedSum = string.Format("{0:N2}", amount.Value);
                }
            }
            else
            {
                Height = 200;
                MinHeight = 200;
            }

            if (ShowRoundingBlocked)
            {
                Height = Height + 30;
            }

            if (ShowHideSum)
            {
                Height = Height + 30;
            }

            InitializeComponent();
            // Init receives the buttons created by InitializeComponent, so it must run
            // after it; the size and visibility properties above are read before this, so their
            // values are fixed before the XAML's OneTime bindings evaluate.
            Init(okButton, cancelButton, viewModel, doc);
            _descriptionItems.Clear();

            if (viewModel != null && doc != null)
            {
                if (doc.Document != null)
                {
                    List<WpDocument> docs = new List<WpDocument>();
                    // Template creator documents are compared only by type, so the edited document
                    // itself is included in the list.
                    if (doc.Document.BelegartID == (int) ProcessType.TemplateCreator)
                    {
                        docs = viewModel.Repository.Documents
                            .Where(ca => ca.BelegartID == doc.Document.BelegartID)
                            .Except(viewModel.Repository.DeletedDocuments)
                            .ToList();
                    }
                    else
                    {
                        // For other types, related documents must match type, process,
                        // HideAccounts, change flag and language, and the edited document itself
                        // is excluded by its guid.
                        docs = viewModel.Repository.Documents
                            .Where(ca =>
                                (ca.BelegartID == doc.Document.BelegartID) &&
                                Equals(ca.ProzessID, doc.Document.ProzessID) &&
                                (ca.HideAccounts == doc.Document.HideAccounts) &&
                                (ca.IsChangeDocument == doc.Document.IsChangeDocument) &&
                                (ca.LanguageId == doc.Document.LanguageId) &&
                                !ca.Id.Equals(doc.Document.Id))
                            .Except(viewModel.Repository.DeletedDocuments)
                            .ToList();
                    }

                    foreach (var dib in docs)
                    {
                        try
                        {
                            var desc = dib.Name;
                            // Large text descriptions are skipped; a document disposed while being
                            // read is skipped through the empty catch, leaving the remaining
                            // descriptions collected.
                            if (!desc.IsLargeText())
                            {
                                _descriptionItems.Add(desc.ReplaceDescriptionParts().Trim());
                            }
                        }
                        catch (ObjectDisposedException)
                        {
                        }
                    }
                }
            }
            // OwnerWindow is a static shared by all instances and must be set before construction
            // for CenterOwner to place the dialog; when null the dialog has no owner.
            Owner = OwnerWindow;
        }


        /// <summary>
        /// Shows the window modally for the given tree item.
        /// </summary>
        /// <param name="viewModel">The viewModel</param>
        /// <param name="doc">The tree item of the document to edit</param>
        /// <param name="loadBoundValues">if set to <c>true</c> load the bound values from the document.</param>
        /// <returns>The tree item held by the window after it was closed.</returns>
        public static WpDocTreeItem ShowWindow(BuchungsdatenBearbeitenViewModel viewModel, WpDocTreeItem doc,
            bool loadBoundValues)
        {
            if (viewModel == null || doc == null)
            {
                // Returns null without showing a window when either argument is null.
                return null;
            }

            var window = new EditDocumentWindow(viewModel, doc, loadBoundValues);
            window.ShowDialog();
            return window.SavedItem;
        }


        /// <summary>
        /// Stores the values in the targetItem.
        /// </summary>
        /// <param name="targetItems">The target items.</param>
        /// <param name="viewModel">The view model.</param>
        protected override void StoreValues(IList<WpDocTreeItem> targetItems, BuchungsdatenBearbeitenViewModel viewModel)
        {
            // Single throws unless exactly one target item is passed.
            WpDocTreeItem targetItem = targetItems.Single();

            targetItem.Name = DocumentName;

            // Text that does not parse as a decimal, including an empty field, clears the fixed
            // sum instead of keeping the old value; change documents and types without an editable
            // fixed sum never load the text, so they keep the stored sum.
            if (FixedSum.GetDecimalValueCurrent(out decimal fixedSum))
            {
                targetItem.FixedSum = fixedSum;
            }
            else if (!IsChangeDocument && IsFixedSumEditable)
            {
                targetItem.FixedSum = null;
            }

            // Only the positive option is stored; IsNegativeChecked is never written back. A tree
            // item without a document keeps only its name and fixed sum.
            if (targetItem.Document != null)
            {
                targetItem.Document.IsBookingValuePositive = IsPositiveChecked;
                targetItem.Document.HideAccounts = HideAccounts;
                targetItem.Document.IsRoundingBlocked = IsRoundingBlocked;
            }

            // ShowSum and PrintSum change only when the HideSum option is shown, so hidden options
            // leave both as they were.
            if (ShowHideSum)
            {
                targetItem.Document.ShowSum = !HideSum;
                targetItem.Document.PrintSum = !HideSum;
            }
        }
    }
}
