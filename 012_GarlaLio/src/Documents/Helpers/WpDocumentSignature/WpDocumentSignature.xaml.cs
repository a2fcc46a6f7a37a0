/*
 * Lets a user sign off a page's WpFormalfeld by choosing who processed it, who approved it and who
 * did the quality check, each with a date, and then ticking the finished and approved boxes. When
 * the data context changes, the control finds the WpFormalfeld, either directly or through an
 * IWpDataObject, and builds the three member lists from the current year-end team using role
 * filter strings. It then binds its grid to that WpFormalfeld. A click on a tick box first passes
 * a validation that checks the folder text, the names and the dates, and shows all missing items
 * in one message box; a successful finished tick raises IsFinishedChangedEvent. CanBeFinished and
 * the confirm-all button together decide whether the boxes show. Text changes on the folder box
 * set a flag that both validations read, and one info window is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    /// <summary>
    /// A control to act on the WpFormalfeld of its data context.
    /// </summary>
    public partial class WpDocumentSignature : UserControl, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Validation texts appended one after another, with no separator, below the header line
        /// when a tick is refused; each is a full sentence ending in a full stop, so several of
        /// them read as one paragraph.
        /// </summary>
        private static readonly string ValidationErrorMessageOrdnerablage =
            @"Bitte machen Sie Angaben zum Ordnerablageort.";
        private static readonly string ValidationErrorMessageNameDatumBearbeitet =
            @"Bitte machen Sie Angaben zum Namen des Prüfenden und der Freistellung. Mindestens eine muss gemacht werden.";
        private static readonly string ValidationErrorMessageNameDatumGenehmigt =
            @"Bitte machen Sie Angaben zum Namen des Freizustellenden und der Freistellung. Mindestens eine muss gemacht werden.";
        private static readonly string ValidationErrorMessageNameDatumAuftragsbegleitendeQs =
            @"Bitte machen Sie Angaben zum Namen der Qualitätssicherungsperson und zum QS-Datum. Mindestens eine muss gemacht werden.";
        /// <summary>
        /// Used only by the approval check, when the finished box is not ticked yet.
        /// </summary>
        private static readonly string ValidationErrorMessageNameFertigHaken = 
            @"Bitte setzen Sie den Entlastungsvorschlag-Haken.";

        /// <summary>
        /// True once the folder text box reports any non-empty text. It starts false, so both ticks
        /// are refused with the folder message until that text box has raised a change with text in
        /// it.
        /// </summary>
        private bool _ordnerablageIstGesetzt;

        private WpBasicPage _tabbedParentPage;

        /// <summary>
        /// The DataContextChanged handler is attached only after InitializeComponent, because it
        /// reaches the named combo boxes and the grid, which exist only from then on.
        /// </summary>
        public WpDocumentSignature()
        {
            InitializeComponent();
            DataContextChanged += WpDocumentSignature_DataContextChanged;
        }

        /// <summary>
        /// Used hours of the page, kept in step by the page from its hours input.
        /// </summary>
        public string HoursSpend { get; set; }

        /// <summary>
        /// Result message of a check that uses the control as its result carrier (KonzernBasicPage.CheckCanBeFinished).
        /// </summary>
        public string Success { get; set; }

        private string _ordnerablagePfad;

        /// <summary>
        /// Static, so one info window is shared by every instance of the control;
        /// ShowReasonsButton_Click closes the previous one and takes over its size and position.
        /// </summary>
        private static WpDocumentSignatureInfoWindow _wpDocumentSignatureInfoWindow;

        /// <summary>
        /// Plain string property with an empty default and no change callback.
        /// </summary>
        public static readonly DependencyProperty ContextIdProperty = DependencyProperty.Register(
            nameof(ContextId), typeof(string), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Filter string for the processed-by list, in the role-word format ExtractMembers reads;
        /// its empty default yields an empty list until the page sets it.
        /// </summary>
        public static readonly DependencyProperty BearbeitetVonFilterProperty = DependencyProperty.Register(
            nameof(BearbeitetVonFilter), typeof(string), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata(string.Empty, OnBearbeitetVonFilterChanged));

        /// <summary>
        /// Defaults to false, so ExtractMembers drops members marked IsBefangen; a change rebuilds
        /// all three lists through RefreshMembers, which keeps each selection that is still in its
        /// new list.
        /// </summary>
        public static readonly DependencyProperty ShowBefangenePrueferProperty = DependencyProperty.Register(
            nameof(ShowBefangenePruefer), typeof(bool), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata(false, ShowBefangenePrueferChanged));

        private static void ShowBefangenePrueferChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var wpDocumentSignature = d as WpDocumentSignature;
            wpDocumentSignature?.RefreshMembers();
        }

        public string BearbeitetVonFilter
        {
            get => (string)GetValue(BearbeitetVonFilterProperty);
            set => SetValue(BearbeitetVonFilterProperty, value);
        }

        public bool ShowBefangenePruefer
        {
            get => (bool)GetValue(ShowBefangenePrueferProperty);
            set => SetValue(ShowBefangenePrueferProperty, value);
        }

        /// <summary>
        /// Rebuilds the processed-by list for the new filter and keys it by member Id, so the
        /// combo's selected value is the Id. Unlike RefreshMembers, it does not carry the previous
        /// selection over explicitly.
        /// </summary>
        private static void OnBearbeitetVonFilterChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var instance = property as WpDocumentSignature;
            instance.reviewedByComboBox.ItemsSource = instance.ExtractMembers(instance.BearbeitetVonFilter);
            instance.reviewedByComboBox.SelectedValuePath = nameof(PruefungsTeamMitglied.Id);
        }

        /// <summary>
        /// Its empty default leaves the approved-by list empty unless the page supplies a filter.
        /// </summary>
        public static readonly DependencyProperty GenehmigtVonFilterProperty = DependencyProperty.Register(
            nameof(GenehmigtVonFilter), typeof(string), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata(string.Empty, OnGenehmigtVonFilterChanged));

        public string GenehmigtVonFilter
        {
            get => (string)GetValue(GenehmigtVonFilterProperty);
            set => SetValue(GenehmigtVonFilterProperty, value);
        }

        private static void OnGenehmigtVonFilterChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var instance = property as WpDocumentSignature;
            instance.approvedByComboBox.ItemsSource = instance.ExtractMembers(instance.GenehmigtVonFilter);
            instance.approvedByComboBox.SelectedValuePath = nameof(PruefungsTeamMitglied.Id);
        }

        /// <summary>
        /// The default "Observer" is the only value that yields QS members, because ExtractMembers
        /// compares "Observer" for exact equality; "Observer,Deputy" would add deputies but no
        /// observers.
        /// </summary>
        public static readonly DependencyProperty AuftragsbegleitendeQSFilterProperty = DependencyProperty.Register(
            nameof(AuftragsbegleitendeQSFilter), typeof(string), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata("Observer", OnAuftragsbegleitendeQSFilterChanged));

        public string AuftragsbegleitendeQSFilter
        {
            get => (string)GetValue(AuftragsbegleitendeQSFilterProperty);
            set => SetValue(AuftragsbegleitendeQSFilterProperty, value);
        }

        private static void OnAuftragsbegleitendeQSFilterChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var instance = property as WpDocumentSignature;
            instance.auditByComboBox.ItemsSource = instance.ExtractMembers(instance.AuftragsbegleitendeQSFilter);
            instance.auditByComboBox.SelectedValuePath = nameof(PruefungsTeamMitglied.Id);
        }

        /// <summary>
        /// Governs the QS row: the last row of reviewRowGrid and the audit combo, date, and labels.
        /// While it is true, both tick checks also require a QS name and date through
        /// IsReviewedEmpty.
        /// </summary>
        public static readonly DependencyProperty HasReviewedRowProperty = DependencyProperty.Register(
            nameof(HasReviewedRow), typeof(bool), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata(true, OnHasReviewedRowChanged));

        public bool HasReviewedRow
        {
            get => (bool)GetValue(HasReviewedRowProperty);
            set => SetValue(HasReviewedRowProperty, value);
        }

        /// <summary>
        /// Relies on the QS controls sitting in the grid's last row: true sets that row to 30 units
        /// and shows the four controls, and false sets it to 0 and collapses them. For example,
        /// with four row definitions, row index 3 is resized.
        /// </summary>
        private static void OnHasReviewedRowChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var instance = property as WpDocumentSignature;
            if ((bool)args.NewValue)
            {
                instance.reviewRowGrid.RowDefinitions[instance.reviewRowGrid.RowDefinitions.Count - 1].Height = new GridLength(30);
            }
            else
            {
                instance.reviewRowGrid.RowDefinitions[instance.reviewRowGrid.RowDefinitions.Count - 1].Height = new GridLength(0);
            }
            instance.auditByComboBox.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            instance.auditDatePicker.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            instance.auditByLabel.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            instance.auditDateLabel.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Governs the approval row, the second-to-last row of reviewRowGrid, in the same way
        /// HasReviewedRow governs the last one.
        /// </summary>
        public bool HasGenehmigtRow
        {
            get => (bool)GetValue(HasGenehmigtRowProperty);
            set => SetValue(HasGenehmigtRowProperty, value);
        }

        public static readonly DependencyProperty HasGenehmigtRowProperty = DependencyProperty.Register(
            nameof(HasGenehmigtRow), typeof(bool), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata(true, OnHasGenehmigtRowChanged));

        /// <summary>
        /// Row index Count - 2 is taken, so with four row definitions row 2 gets 30 or 0. The label
        /// is Hidden rather than Collapsed, and with the row at height 0 neither takes space.
        /// </summary>
        private static void OnHasGenehmigtRowChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var instance = property as WpDocumentSignature;
            if ((bool)args.NewValue)
            {
                instance.reviewRowGrid.RowDefinitions[instance.reviewRowGrid.RowDefinitions.Count - 2].Height =
                    new GridLength(30);
            }
            else
            {
                instance.reviewRowGrid.RowDefinitions[instance.reviewRowGrid.RowDefinitions.Count - 2].Height =
                    new GridLength(0);
            }

            instance.approvedByLabel.Visibility =
                (bool)args.NewValue ? Visibility.Visible : Visibility.Hidden;
            instance.approvedByComboBox.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            instance.approvedDatePicker.Visibility =
                (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            instance.approvedDateLabel.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Defaults to true; the change callback decides whether the tick boxes are shown and
        /// unticks them when finishing is no longer allowed.
        /// </summary>
        public static readonly DependencyProperty CanBeFinishedProperty = DependencyProperty.Register(
            nameof(CanBeFinished), typeof(bool), typeof(WpDocumentSignature),
            new FrameworkPropertyMetadata(true, OnCanBeFinishedChanged));

        /// <summary>
        /// The extra logic runs only when code assigns through this CLR wrapper; a binding or a
        /// direct SetValue reaches the dependency property without it. Setting false while the
        /// WpFormalfeld is finished or approved first clears both flags and saves the record. For
        /// example, a finished, unapproved record set to false is saved with IsFinished false and
        /// IsApproved false.
        /// </summary>
        public virtual bool CanBeFinished
        {
            get => (bool)GetValue(CanBeFinishedProperty);
            set
            {
                var wpFormalfeld = ExtractFormalFeld();
                if (wpFormalfeld != null && (wpFormalfeld.IsFinished || wpFormalfeld.IsApproved))
                {
                    if (value == false)
                    {
                        // A short-lived database context is opened for this one save and disposed
                        // by the using block.
                        using (var wpSoftContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                        {
                            wpFormalfeld.IsFinished = false;
                            wpFormalfeld.IsApproved = false;
                            wpSoftContext.Save(wpFormalfeld);
                        }
                    }
                }
                SetValue(CanBeFinishedProperty, value);
            }
        }

        /// <summary>
        /// Runs on a real value change and also on every enable change of the confirm-all button.
        /// With canBeFinished true and the button disabled, the boxes show, while the confirm-all
        /// and task areas are disabled. With the button enabled, the boxes collapse and both areas
        /// are enabled. With canBeFinished false, the boxes collapse and the confirm-all area is
        /// enabled. Unticking here does not run the validation handlers and raises no
        /// IsFinishedChangedEvent.
        /// </summary>
        private static void OnCanBeFinishedChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var instance = (WpDocumentSignature)property;
            var canBeFinished = (bool)args.NewValue;
            // Combining with & keeps a tick only while finishing is allowed: true & false unticks,
            // and an unticked box stays unticked whatever the value.
            instance.isFinishedCheckBox.IsChecked = instance.isFinishedCheckBox.IsChecked & canBeFinished;
            // An approval cannot stand without the finished tick, so an unticked finished box also
            // unticks approval.
            if (!instance.isFinishedCheckBox.IsChecked)
            {
                instance.isApprovedCheckBox.IsChecked = false;
            }

            var visibility = canBeFinished && !instance.confirmAllButton.IsEnabled
                ? Visibility.Visible
                : Visibility.Collapsed;
            instance.isApprovedCheckBox.Visibility = visibility;
            instance.isFinishedCheckBox.Visibility = visibility;
            instance.confirmAllGrid.IsEnabled = instance.confirmAllButton.IsEnabled || !canBeFinished;
            instance.openTasksGrid.IsEnabled = instance.confirmAllButton.IsEnabled;
            // The dependency property change alone does not raise INotifyPropertyChanged, so
            // listeners bound through that interface are told here.
            instance.RaisePropertyChanged(nameof(CanBeFinished));
        }

        /// <summary>
        /// Reads the tick boxes themselves, not the IsFinished and IsApproved flags of the
        /// WpFormalfeld.
        /// </summary>
        public bool IsFinishedChecked
        {
            get
            {
                return isFinishedCheckBox.IsChecked;
            }
        }
        public bool IsApprovedChecked
        {
            get
            {
                return isApprovedCheckBox.IsChecked;
            }
        }

        public WpBasicPage TabbedParentPage { get => _tabbedParentPage; set => _tabbedParentPage = value; }

        /// <summary>The entity of the page this control signs (set by the page).</summary>
        public GarlaLio.DataAccess.DataModels.Utils.Entity DocumentEntity { get; set; }

        /// <summary>
        /// The check boxes and task areas follow the confirm-all button as they do on a change of
        /// CanBeFinished.
        /// </summary>
        private void _confirmAllButton_OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Passes the current value as both old and new value, so the callback reapplies
            // visibility and enabling for the button's new state without any change of
            // CanBeFinished.
            OnCanBeFinishedChanged(this, new DependencyPropertyChangedEventArgs(CanBeFinishedProperty, CanBeFinished, CanBeFinished));
        }

        /// <summary>
        /// Hooks the rule handler into the WpFormalfeld. The data context is either the
        /// WpFormalfeld itself or an IWpDataObject that holds one; the boxes, lists, dates and the
        /// folder field are bound to that WpFormalfeld. The member lists are built first, so the
        /// stored names find their entries.
        /// </summary>
        private void WpDocumentSignature_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var wpFormalfeld = DataContext as WpFormalfeld;
            if (wpFormalfeld == null)
            {
                var formalableObject = DataContext as IWpDataObject;
                if (formalableObject != null)
                {
                    wpFormalfeld = formalableObject.WpFormalfeld;
                }
            }

            // RefreshMembers runs only when a WpFormalfeld is found; the PropertyChanged handler
            // is attached to every WpFormalfeld the context brings.
            if (wpFormalfeld != null)
            {
                RefreshMembers();
                wpFormalfeld.PropertyChanged += WpFormalfeld_PropertyChanged;
            }

            // Set even when no WpFormalfeld was found, so the grid's bindings then see a null
            // context.
            reviewRowGrid.DataContext = wpFormalfeld;
        }

        /// <summary>
        /// Keeps the sign-off flags consistent with the names and dates after any property change
        /// of the WpFormalfeld. For example, clearing EditedBy or EditedAt drops both IsFinished
        /// and IsApproved, while clearing only ApprovedAt drops just IsApproved.
        /// </summary>
        private void WpFormalfeld_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var wpFormalfeld = sender as WpFormalfeld;
            if (wpFormalfeld != null)
            {
                if (string.IsNullOrEmpty(wpFormalfeld.EditedBy) || wpFormalfeld.EditedAt == null)
                {
                    wpFormalfeld.IsFinished = false;
                    wpFormalfeld.IsApproved = false;
                }

                // Approval additionally needs ApprovedBy and ApprovedAt; when IsApproved is
                // already false, the assignment only writes false again.
                if (!wpFormalfeld.IsApproved || string.IsNullOrEmpty(wpFormalfeld.ApprovedBy) ||
                    wpFormalfeld.ApprovedAt == null)
                {
                    wpFormalfeld.IsApproved = false;
                }
            }
        }

        /// <summary>
        /// Same lookup as in the DataContextChanged handler and the open-task members, returning
        /// null when the context is neither type. It is virtual, so a derived control can supply
        /// the WpFormalfeld another way; the CanBeFinished setter reads it through this method.
        /// </summary>
        protected virtual WpFormalfeld ExtractFormalFeld()
        {
            var wpFormalfeld = DataContext as WpFormalfeld;
            if (wpFormalfeld == null)
            {
                var formalableObject = DataContext as IWpDataObject;
                if (formalableObject != null)
                {
                    wpFormalfeld = formalableObject.WpFormalfeld;
                }
            }

            return wpFormalfeld;
        }

        public string ContextId
        {
            get => (string)GetValue(ContextIdProperty);
            set => SetValue(ContextIdProperty, value);
        }

        /// <summary>
        /// Rebuilds all three lists from the team while keeping selections. It first records the Id
        /// of each selected member, then builds the new lists, and then selects, in each list, the
        /// entry with the recorded Id. If that member is no longer in the list, for example because
        /// he is now befangen and befangen members are hidden, nothing is selected.
        /// </summary>
        public void RefreshMembers()
        {
            var selectedBearbeitetVon = reviewedByComboBox.SelectedItem as PruefungsTeamMitglied;
            var selectedBearbeitetVonId = selectedBearbeitetVon == null ? (Guid?)null : selectedBearbeitetVon.Id;
            var observableCollectionBearbeitetVon = ExtractMembers(this.BearbeitetVonFilter);
            var selectedGenehmigtVon = approvedByComboBox.SelectedItem as PruefungsTeamMitglied;
            var selectedGenehmigtVonId = selectedGenehmigtVon == null ? (Guid?)null : selectedGenehmigtVon.Id;
            var observableCollectionGenehmigtVon = ExtractMembers(this.GenehmigtVonFilter);
            var selectedAuftragsbegleitendeQS = auditByComboBox.SelectedItem as PruefungsTeamMitglied;
            var selectedAuftragsbegleitendeQSId = selectedAuftragsbegleitendeQS == null ? (Guid?)null : selectedAuftragsbegleitendeQS.Id;
            var observableCollectionAuftragsbegleitendeQS = ExtractMembers(this.AuftragsbegleitendeQSFilter);

            // The processed-by list is replaced only when its set of Ids differs, ignoring order:
            // old Ids {A, B} against new Ids {B, A} keep the existing list, while new Ids {A, B,
            // C} replace it. The other two lists are always replaced.
            if (reviewedByComboBox.ItemsSource == null ||
                !observableCollectionBearbeitetVon.OrderBy(c => c.Id).Select(c => c.Id).SequenceEqual(((IEnumerable<PruefungsTeamMitglied>)reviewedByComboBox.ItemsSource).OrderBy(c => c.Id).Select(c => c.Id)))
            {
                reviewedByComboBox.ItemsSource = observableCollectionBearbeitetVon;
                reviewedByComboBox.SelectedValuePath = nameof(PruefungsTeamMitglied.Id);
            }
            approvedByComboBox.ItemsSource = observableCollectionGenehmigtVon;
            approvedByComboBox.SelectedValuePath = nameof(PruefungsTeamMitglied.Id);
            auditByComboBox.ItemsSource = observableCollectionAuftragsbegleitendeQS;
            auditByComboBox.SelectedValuePath = nameof(PruefungsTeamMitglied.Id);

            // Guid.Equals against a Guid? that is null is false, so a combo that had no selection
            // gets none.
            reviewedByComboBox.SelectedItem = observableCollectionBearbeitetVon.FirstOrDefault(c => c.Id.Equals(selectedBearbeitetVonId));
            approvedByComboBox.SelectedItem = observableCollectionGenehmigtVon.FirstOrDefault(c => c.Id.Equals(selectedGenehmigtVonId));
            auditByComboBox.SelectedItem = observableCollectionAuftragsbegleitendeQS.FirstOrDefault(c => c.Id.Equals(selectedAuftragsbegleitendeQSId));
        }

        /// <summary>
        /// Builds the members matching a filter string made of role words, such as "Reviewer",
        /// "Approver", "Auditor", "Supervisor", "Editor", "Checker", "All", "Observer" or "Deputy".
        /// A "!" in front of a role word excludes that role. Matching uses substrings. For example,
        /// "All,!Approver" yields reviewers, auditors, supervisors, editors and checkers, but no
        /// approvers. A null filter throws, and an empty filter yields an empty list.
        /// The role words stand for the team roles of the open year-end: Reviewer = Pruefer, Approver =
        /// VerantwortlicherWp, Auditor = Pruefungsleiter, Supervisor = Qualitaetssicherer, Editor = Assistent,
        /// Checker = Berichtskritiker, Observer = AuftragsbegleitenderQS, Deputy = Mitunterzeichner.
        /// </summary>
        private List<PruefungsTeamMitglied> ExtractMembers(string filterString)
        {
            // The list is filled role by role in the order of the checks below, so reviewers come
            // first and deputies last. "!Reviewer" on its own contains "Reviewer", but the
            // exclusion check wins, so it yields an empty list. Deputy is matched by substring
            // alone and has no "!" form.
            var pruefungsTeamMitgliedList = new List<PruefungsTeamMitglied>();
            using (var wpSoftContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // The open year-end loads its team itself on first read.
                var pruefungsTeamMitglieder = WpSingleton.Instance.CurrentJahresabschluss.AllActivePruefungsTeamMitglieder.ToList();

                var aReviewer = (filterString.Contains("Reviewer") || filterString.Contains("All")) && !filterString.Contains("!Reviewer");
                var aApprover = (filterString.Contains("Approver") || filterString.Contains("All")) && !filterString.Contains("!Approver");
                var aAuditor = (filterString.Contains("Auditor") || filterString.Contains("All")) && !filterString.Contains("!Auditor");
                var aSupervisor = (filterString.Contains("Supervisor") || filterString.Contains("All")) && !filterString.Contains("!Supervisor");
                var aEditor = (filterString.Contains("Editor") || filterString.Contains("All")) && !filterString.Contains("!Editor");
                var aChecker = (filterString.Contains("Checker") || filterString.Contains("All")) && !filterString.Contains("!Checker");
                var aObserver = string.Equals(filterString, "Observer");
                var aDeputy = filterString.Contains("Deputy");

                if (aReviewer)
                {
                    pruefungsTeamMitgliedList.AddRange(pruefungsTeamMitglieder.Where(c => c.IsPruefer));
                }

                if (aApprover)
                {
                    pruefungsTeamMitgliedList.AddRange(pruefungsTeamMitglieder.Where(c => c.IsVerantwortlicherWp));
                }

                if (aAuditor)
                {
                    pruefungsTeamMitgliedList.AddRange(pruefungsTeamMitglieder.Where(c => c.IsPruefungsleiter));
                }

                if (aSupervisor)
                {
                    pruefungsTeamMitgliedList.AddRange(pruefungsTeamMitglieder.Where(c => c.IsQualitaetssicherer));
                }

                if (aEditor)
                {
                    pruefungsTeamMitgliedList.AddRange(pruefungsTeamMitglieder.Where(c => c.IsAssistent));
                }

                if (aChecker)
                {
                    pruefungsTeamMitgliedList.AddRange(pruefungsTeamMitglieder.Where(c => c.IsBerichtskritiker));
                }

                if (aObserver)
                {
                    // Observers and deputies come from the whole team (PruefungsTeamMitglieder), not
                    // from the active members like the other roles.
                    pruefungsTeamMitgliedList.AddRange(WpSingleton.Instance.CurrentJahresabschluss.PruefungsTeamMitglieder.ToList().Where(c => c.IsAuftragsbegleitenderQS));
                }

                if (aDeputy)
                {
                    pruefungsTeamMitgliedList.AddRange(WpSingleton.Instance.CurrentJahresabschluss.PruefungsTeamMitglieder.ToList().Where(c => c.IsMitunterzeichner));
                }

                // Drops a member added under several roles, such as a reviewer who is also an
                // auditor, as far as the type's equality treats the entries as the same.
                pruefungsTeamMitgliedList = pruefungsTeamMitgliedList.Distinct().ToList();

                // Befangen members are removed after all roles are merged, so a member marked
                // IsBefangen is hidden under every role unless ShowBefangenePruefer is true.
                if (this.ShowBefangenePruefer == false)
                {
                    pruefungsTeamMitgliedList.RemoveAll(c => c.IsBefangen);
                }

                // Members who left the team (archived) are always removed, whatever the filter or
                // the befangen setting.
                pruefungsTeamMitgliedList.RemoveAll(c => c.IsArchived);

            }                
            
            return pruefungsTeamMitgliedList;
        }

        /// <summary>
        /// Reloads all three member lists from the current team, keeping the selections that still
        /// exist.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RefreshMembers();
        }

        /// <summary>
        /// Clicking a label puts today's date, at midnight, into the DatePicker whose Tag equals
        /// the label's text. Nothing happens while WpSoftExtensions.IsSlcEnabled is true, or when
        /// no DatePicker carries that Tag.
        /// </summary>
        private void Label_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var label = sender as Label;
            if (label != null)
            {
                if (!WpSoftExtensions.IsSlcEnabled)
                {
                    var associatedDatePicker = this.FindLogicalChildren<DatePicker>().FirstOrDefault(c => Equals(c.Tag, label.Content.ToString()));
                    if (associatedDatePicker != null)
                    {
                        associatedDatePicker.SelectedDate = DateTime.Today;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the processed-by and approved-by lists by clearing their sources.
        /// </summary>
        public void Dispose()
        {
            reviewedByComboBox.ItemsSource = null;
            approvedByComboBox.ItemsSource = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler == null)
            {
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Empties the open-task list in one step and disables the task area. A later run of
        /// OnCanBeFinishedChanged sets that area back to the confirm-all button's enabled state.
        /// </summary>
        public void ResetOpenTasks()
        {
            var wpFormalfeld = DataContext as WpFormalfeld;
            if (wpFormalfeld == null)
            {
                var formalableObject = DataContext as IWpDataObject;
                if (formalableObject != null)
                {
                    wpFormalfeld = formalableObject.WpFormalfeld;
                }
            }

            if (wpFormalfeld != null)
            {
                var wpFeldList = wpFormalfeld.OpenTasks;
                wpFeldList.Clear();
            }

            openTasksGrid.IsEnabled = false;
        }

        /// <summary>
        /// Removes the tasks one by one from a ToList snapshot, so the loop never enumerates the
        /// list it is changing; unlike ResetOpenTasks, it leaves the task area's enabled state
        /// alone.
        /// </summary>
        public void ClearOpenTasks()
        {
            var wpFormalfeld = DataContext as WpFormalfeld;
            if (wpFormalfeld == null)
            {
                var formalableObject = DataContext as IWpDataObject;
                if (formalableObject != null)
                {
                    wpFormalfeld = formalableObject.WpFormalfeld;
                }
            }

            if (wpFormalfeld != null)
            {
                var wpFeldList = wpFormalfeld.OpenTasks;
                foreach (var wpFeld in wpFeldList.ToList())
                {
                    wpFeldList.Remove(wpFeld);
                }
            }
        }

        /// <summary>
        /// Appends the task text as given, duplicates included; nothing is stored when the context
        /// holds no WpFormalfeld.
        /// </summary>
        public void AddOpenTask(string task)
        {
            var wpFormalfeld = DataContext as WpFormalfeld;
            if (wpFormalfeld == null)
            {
                var formalableObject = DataContext as IWpDataObject;
                if (formalableObject != null)
                {
                    wpFormalfeld = formalableObject.WpFormalfeld;
                }
            }

            if (wpFormalfeld != null)
            {
                var wpFeldList = wpFormalfeld.OpenTasks;
                wpFeldList.Add(task);
            }
        }

        /// <summary>
        /// False both for an empty task list and when the context holds no WpFormalfeld.
        /// </summary>
        public bool HasOpenTasks
        {
            get
            {
                var wpFormalfeld = DataContext as WpFormalfeld;
                if (wpFormalfeld == null)
                {
                    var formalableObject = DataContext as IWpDataObject;
                    if (formalableObject != null)
                    {
                        wpFormalfeld = formalableObject.WpFormalfeld;
                    }
                }

                if (wpFormalfeld != null)
                {
                    var wpFeldList = wpFormalfeld.OpenTasks;
                    return wpFeldList.Any();
                }

                return false;
            }
        }

        /// <summary>
        /// Handled in the preview stage, so it runs before the box toggles itself. When the box is
        /// already ticked, approval is unticked and the click is left unhandled, so the box's own
        /// handling goes on. Otherwise it checks the folder, the processed-by name and date, and,
        /// when the QS row is shown, the QS name and date. For example, an empty folder plus a
        /// missing QS date shows the header and two messages.
        /// </summary>
        private void IsFinished_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (isFinishedCheckBox.IsChecked == true)
            {
                isApprovedCheckBox.IsChecked = false;
                return;
            }

            var s = new StringBuilder();

            if (_ordnerablageIstGesetzt == false)
            {
                s.Append(ValidationErrorMessageOrdnerablage);
            }
            if (!this.CanCheckIsFinished)
            {
                s.Append(ValidationErrorMessageNameDatumBearbeitet);
            }
            if (this.HasReviewedRow)
            {
                if (this.IsReviewedEmpty)
                {
                    s.Append(ValidationErrorMessageNameDatumAuftragsbegleitendeQs);
                }
            }

            if (s.Length > 0)
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(MessageBoxResources.ValidationHeaderText);
                stringBuilder.AppendLine();
                stringBuilder.Append(s);
                SynMessageBox.Show(stringBuilder.ToString(),
                    MessageBoxResources.SynMessageBoxTitleError, SynMessageBoxButtons.Ok,
                    SynMessageBoxIcons.Error);
                isFinishedCheckBox.IsChecked = false;
                isApprovedCheckBox.IsChecked = false;
                // Handled keeps the box's own click from ticking it after all.
                e.Handled = true;
            }
            else
            {
                DateTime parsedDate;
                // The box is checked only when the typed date parses in the application culture.
                // Handled stops the box's own click from toggling it, whether or not the date parses.
                if (DateTime.TryParse(reviewedDatePicker.Text, GarlaLio.Interface.Constants.General.DeCultureInfo, DateTimeStyles.AssumeLocal, out parsedDate))
                {
                    // SelectedDate is set from the parsed value, so the date picker holds the same
                    // date that the text showed.
                    reviewedDatePicker.SelectedDate = parsedDate;
                    isFinishedCheckBox.IsChecked = true;
                    // The event reports old false and new true; this handler is the only place in
                    // this file that raises it, and unticking raises nothing.
                    OnRaiseIsFinishedChangedEvent(false, true);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// If the box is already ticked, the click is left unhandled, so the box's own handling
        /// goes on. Otherwise approval requires the folder, the finished tick, both name and date
        /// pairs, and, while the QS row shows, the QS pair; all failures are listed in one message.
        /// </summary>
        private void IsApproved_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.isApprovedCheckBox.IsChecked == true)
            {
                return;
            }

            var s = new StringBuilder();

            if (_ordnerablageIstGesetzt == false)
            {
                s.Append(ValidationErrorMessageOrdnerablage);
            }
            if (isFinishedCheckBox.IsChecked == false)
            {
                s.Append(ValidationErrorMessageNameFertigHaken);
            }
            if (!this.CanCheckIsFinished)
            {
                s.Append(ValidationErrorMessageNameDatumBearbeitet);
            }
            if (!this.CanCheckApproved)
            {
                s.Append(ValidationErrorMessageNameDatumGenehmigt);
            }

            if (this.HasReviewedRow)
            {
                if (this.IsReviewedEmpty)
                {
                    s.Append(ValidationErrorMessageNameDatumAuftragsbegleitendeQs);
                }
            }

            if (s.Length > 0)
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(MessageBoxResources.ValidationHeaderText);
                stringBuilder.AppendLine();
                stringBuilder.Append(s);
                SynMessageBox.Show(stringBuilder.ToString(),
                    MessageBoxResources.SynMessageBoxTitleError, SynMessageBoxButtons.Ok,
                    SynMessageBoxIcons.Error);
                isApprovedCheckBox.IsChecked = false;
                e.Handled = true;
                return ;
            }
            else
            {
                DateTime parsedDate;
                // The approval date is parsed in the same culture as the finished date; if it does
                // not parse, the box stays unticked, and Handled still stops the box's own toggle.
                if (DateTime.TryParse(approvedDatePicker.Text, GarlaLio.Interface.Constants.General.DeCultureInfo, DateTimeStyles.AssumeLocal, out parsedDate))
                {
                    approvedDatePicker.SelectedDate = parsedDate;
                    isApprovedCheckBox.IsChecked = true;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Looks at the displayed texts, not at the selected item or SelectedDate, so it is true
        /// whenever both a name and some date text are shown.
        /// </summary>
        public bool CanCheckIsFinished
        {
            get => !string.IsNullOrEmpty(reviewedByComboBox.Text) && string.IsNullOrEmpty(reviewedDatePicker.Text) == false;
        }
        public bool CanCheckApproved
        {
            get => !string.IsNullOrEmpty(approvedByComboBox.Text) && string.IsNullOrEmpty(approvedDatePicker.Text) == false;
        }

        /// <summary>
        /// True when either the QS name or the QS date text is empty; both tick checks use it only
        /// while HasReviewedRow is true.
        /// </summary>
        public bool IsReviewedEmpty
        {
            get => string.IsNullOrEmpty(auditByComboBox.Text) || string.IsNullOrEmpty(auditDatePicker.Text);
        }

        /// <summary>
        /// Opens a fresh info window at 400 by 200, positioned at 650, 400. If a window is already
        /// open from any instance, its size and position are taken over and that window is closed.
        /// The new window receives the WpFormalfeld when the context is an IWpDataObject, and the
        /// context itself otherwise, and the main window owns it, so it stays above that window.
        /// </summary>
        private void ShowReasonsButton_Click(object sender, RoutedEventArgs e)
        {
            var targetWindow = new Size(400, 200);
            var targetPoint = new Point(650, 400);
            if (_wpDocumentSignatureInfoWindow != null)
            {
                targetWindow = new Size(_wpDocumentSignatureInfoWindow.Width, _wpDocumentSignatureInfoWindow.Height);
                targetPoint = new Point(_wpDocumentSignatureInfoWindow.Left, _wpDocumentSignatureInfoWindow.Top);
                _wpDocumentSignatureInfoWindow.Close();
            }

            object dataContext = DataContext;
            var formalableObject = dataContext as IWpDataObject;
            if (formalableObject != null)
            {
                dataContext = formalableObject.WpFormalfeld;
            }

            var wpDocumentSignatureInfoWindow = new WpDocumentSignatureInfoWindow();
            wpDocumentSignatureInfoWindow.DataContext = dataContext;
            wpDocumentSignatureInfoWindow.Visibility = Visibility.Collapsed;
            wpDocumentSignatureInfoWindow.Owner = Application.Current.MainWindow;
            _wpDocumentSignatureInfoWindow = wpDocumentSignatureInfoWindow;

            // A size or position with a zero or negative part is not applied. For example, a
            // previous window at Left -800, on a monitor left of the main one, leaves the new
            // window at its default position.
            if (targetWindow.Width > 0)
            {
                if (targetWindow.Height > 0)
                {
                    wpDocumentSignatureInfoWindow.Width = targetWindow.Width;
                    wpDocumentSignatureInfoWindow.Height = targetWindow.Height;
                }
            }

            if (targetPoint.X > 0)
            {
                if (targetPoint.Y > 0)
                {
                    wpDocumentSignatureInfoWindow.Left = targetPoint.X;
                    wpDocumentSignatureInfoWindow.Top = targetPoint.Y;
                }
            }

            // The window is collapsed while it is set up; Show makes it visible.
            wpDocumentSignatureInfoWindow.Show();
        }

        private void Ordnerablage_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Any non-empty text counts, whitespace included; a null sender counts as empty.
            _ordnerablageIstGesetzt = !string.IsNullOrEmpty(textBox?.Text);
            // Clearing the folder text unticks both boxes directly, without raising
            // IsFinishedChangedEvent.
            if (_ordnerablageIstGesetzt == false)
            {
                this.isFinishedCheckBox.IsChecked = false;
                this.isApprovedCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Private backing delegate; the public event below only forwards its add and remove calls
        /// to it.
        /// </summary>
        private event EventHandler<EventArgs<bool, bool>> _isFinishedChangedEvent;
        /// <summary>
        /// Occurs, when the property IsFinished or IsApproved is changed. The event args returns the original and
        /// the new value of IsFinished.
        /// </summary>
        public event EventHandler<EventArgs<bool, bool>> IsFinishedChangedEvent
        {
            add => _isFinishedChangedEvent += value;
            remove => _isFinishedChangedEvent -= value;
        }

        /// <summary>
        /// The handler is copied to a local before invoking it, as in RaisePropertyChanged, and
        /// nothing happens without subscribers.
        /// </summary>
        protected void OnRaiseIsFinishedChangedEvent(bool oldValue, bool newValue)
        {
            var handler = _isFinishedChangedEvent;
            if (handler != null)
            {
                var eventArgs = new EventArgs<bool, bool>(oldValue, newValue);
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree: each child is tested before its own subtree, and
        /// the first match is returned, or null if there is none. It finds templated parts only
        /// after the template is applied, which is why the DatePicker Loaded handler calls it.
        /// </summary>
        public static T GetChildOfType<T>(DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                var child = VisualTreeHelper.GetChild(depObj, i);

                var result = (child as T) ?? GetChildOfType<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        /// <summary>
        /// Blanks the watermark of the DatePicker's text box, so an empty date shows nothing
        /// instead of the default prompt. It quietly returns when the picker, its text box or the
        /// PART_Watermark template part is not found.
        /// </summary>
        private void DatePicker_Loaded(object sender, RoutedEventArgs e)
        {
            var datePicker = (sender as DatePicker);
            if (datePicker == null)
            {
                return;
            }

            var dateTextBox = GetChildOfType<DatePickerTextBox>(datePicker);
            if (dateTextBox == null)
            {
                return;
            }

            var whiteWatermark = (dateTextBox.Template.FindName("PART_Watermark", dateTextBox) as ContentControl);
            if (whiteWatermark == null)
            {
                return;
            }

            whiteWatermark.Content = String.Empty;
        }
    }

    /// <summary>
    /// A data object that holds the WpFormalfeld a WpDocumentSignature acts on.
    /// </summary>
    public interface IWpDataObject
    {
        WpFormalfeld WpFormalfeld { get; }
    }

    /// <summary>
    /// Texts of the sign-off message boxes.
    /// </summary>
    internal static class MessageBoxResources
    {
        /// <summary>
        /// Shown as the first line of a refusal, followed by a blank line and then the collected
        /// validation texts.
        /// </summary>
        public const string ValidationHeaderText = "Die Freistellung ist noch nicht möglich:";
        public const string SynMessageBoxTitleError = MessageBoxText.Error;
    }
}
