/*
 * A WPF user control with up to three signature rows: "bearbeitet", "genehmigt" and an
 * accompanying QS row. Each row has a team-member combo box and a date picker. Dependency
 * properties drive the control. Each filter property's change callback fills its combo box from
 * GetFilteredMitglieder, and the two Has…Row properties resize the last two grid rows and show or
 * collapse their controls. CanBeFinished updates the finish check box and labels and also raises
 * INotifyPropertyChanged. RefreshMembers reloads all three lists and restores each selection by
 * Id, and every member lookup opens its own unit of work against AuthenticationService's team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Interface;
using GarlaLio.Models;
using WpSoftApp.Resources.Projects;

namespace GarlaLio.Documents.Helpers
{
    public partial class WpDocumentSignature : UserControl, IDisposable, INotifyPropertyChanged
    {
        WpBasicPage _tabbedParentPage;
        private string _statusText = string.Empty;

        public WpDocumentSignature()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty ContextIdProperty = DependencyProperty.Register("ContextId", typeof(string), typeof(WpDocumentSignature), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The default is null, and the change callback only fires when the value actually changes.
        /// The "bearbeitet" combo box therefore gets no items until a filter is assigned or
        /// RefreshMembers runs.
        /// </summary>
        public static readonly DependencyProperty BearbeitetVonFilterProperty =
            DependencyProperty.Register("BearbeitetVonFilter", typeof (string), typeof (WpDocumentSignature), new PropertyMetadata(default(string), OnBearbeitetVonFilterChanged));

        public static readonly DependencyProperty GenehmigtVonFilterProperty = DependencyProperty.Register("GenehmigtVonFilter", typeof(string), typeof(WpDocumentSignature), new PropertyMetadata(default(string), OnGenehmigtVonFilterChanged));

        /// <summary>
        /// The default "AuftragsbegleitendeQS" is the exact string GetFilteredMitglieder matches
        /// for the QS list. Because it is the default, no change callback runs for it, so the combo
        /// box is filled only by a later change or by RefreshMembers.
        /// </summary>
        public static readonly DependencyProperty AuftragsbegleitendeQSFilterProperty =
            DependencyProperty.Register("AuftragsbegleitendeQSFilter", typeof (string), typeof (WpDocumentSignature), new PropertyMetadata("AuftragsbegleitendeQS", OnAuftragsbegleitendeQSFilterChanged));

        public string BearbeitetVonFilter
        {
            get { return (string) GetValue(BearbeitetVonFilterProperty); }
            set { SetValue(BearbeitetVonFilterProperty, value); }
        }

        private static void OnBearbeitetVonFilterChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var control = (WpDocumentSignature) property;

            // Replacing ItemsSource with a freshly built list drops the current selection; only
            // RefreshMembers carries selections over.
            control._bearbeitetComboBox.ItemsSource = control.GetFilteredMitglieder(control.BearbeitetVonFilter);
            control._bearbeitetComboBox.DisplayMemberPath = "Name";
        }

        public string GenehmigtVonFilter
        {
            get { return (string)GetValue(GenehmigtVonFilterProperty); }
            set { SetValue(GenehmigtVonFilterProperty, value); }
        }

        private static void OnGenehmigtVonFilterChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var control = (WpDocumentSignature)property;

            control._genehmigtComboBox.ItemsSource = control.GetFilteredMitglieder(control.GenehmigtVonFilter);
            control._genehmigtComboBox.DisplayMemberPath = "Name";
        }

        public string AuftragsbegleitendeQSFilter
        {
            get { return (string)GetValue(AuftragsbegleitendeQSFilterProperty); }
            set { SetValue(AuftragsbegleitendeQSFilterProperty, value); }
        }

        private static void OnAuftragsbegleitendeQSFilterChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var control = (WpDocumentSignature)property;

            control._qsComboBox.ItemsSource = control.GetFilteredMitglieder(control.AuftragsbegleitendeQSFilter);
            control._qsComboBox.DisplayMemberPath = "Name";
        }

        public bool HasReviewedRow
        {
            get { return (bool)GetValue(HasReviewedRowProperty); }
            set { SetValue(HasReviewedRowProperty,value); }
        }

        /// <summary>
        /// Its callback resizes the grid's last row, so the XAML must keep the QS row as the final
        /// RowDefinition.
        /// </summary>
        public static readonly DependencyProperty HasReviewedRowProperty =
            DependencyProperty.Register("HasReviewedRow", typeof(bool),typeof(WpDocumentSignature), 
            new PropertyMetadata(false,OnHasReviewedRowChanged));

        private static void OnHasReviewedRowChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var control = (WpDocumentSignature)property;

            // Setting the height to 0 instead of only hiding the controls removes the row's space
            // entirely, so no empty 30-pixel gap remains.
            if ((bool)args.NewValue)
            {
                control._mainGrid.RowDefinitions[control._mainGrid.RowDefinitions.Count - 1].Height = new GridLength(30);
            }
            else
            {
                control._mainGrid.RowDefinitions[control._mainGrid.RowDefinitions.Count - 1].Height = new GridLength(0);
            }

            control._qsComboBox.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            control._qsDatePicker.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;

            control._auftragsbegleitendeQSLabel.Visibility = (bool) args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            control._auftragsbegleitendeQSQuestion.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool HasGenehmigtRow
        {
            get { return (bool)GetValue(HasGenehmigtRowProperty); }
            set { SetValue(HasGenehmigtRowProperty, value); }
        }

        public static readonly DependencyProperty HasGenehmigtRowProperty =
            DependencyProperty.Register("HasGenehmigtRow", typeof(bool), typeof(WpDocumentSignature),
            new PropertyMetadata(false, OnHasGenehmigtRowChanged));

        private static void OnHasGenehmigtRowChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var control = (WpDocumentSignature) property;

            if ((bool) args.NewValue)
            {
                // The approval row must be the second-to-last RowDefinition; adding rows below it
                // in XAML would resize the wrong row.
                control._mainGrid.RowDefinitions[control._mainGrid.RowDefinitions.Count - 2].Height = new GridLength(30);
            }                
            else
            {
                control._mainGrid.RowDefinitions[control._mainGrid.RowDefinitions.Count - 2].Height = new GridLength(0);
            }

            control._genehmigtLabel.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            control._genehmigtComboBox.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            control._genehmigtDatePicker.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
            control._genehmigtQuestion.Visibility = (bool)args.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// WPF bindings, styles and animations call SetValue directly and bypass this CLR setter.
        /// The unsign-and-save step below therefore runs only when code assigns the property
        /// through C#.
        /// </summary>
        public virtual bool CanBeFinished
        {
            get { return (bool)GetValue(CanBeFinishedProperty); }
            set
            {
                var formalFeld = this.ExtractFormalFeld();
                if (formalFeld != null)
                {
                    // Only a transition to false on an already signed Formalfeld writes to the
                    // database: IsSigned is cleared and saved in a short-lived unit of work.
                    // Assigning true never touches the signature.
                    if (formalFeld.IsSigned && value == false)
                    {
                        using (var unitOfWork = WpModelUnitOfWorkFactory.Create(AuthenticationService.GetModelUnitOfWork()))
                        {
                            unitOfWork.Attach(formalFeld);

                            formalFeld.IsSigned = false;
                            unitOfWork.SaveChanges();
                        }
                    }
                }
                // SetValue invokes OnCanBeFinishedChanged only when the stored value actually
                // differs.
                SetValue(CanBeFinishedProperty, value);
            }
        }

        public static readonly DependencyProperty CanBeFinishedProperty = 
            DependencyProperty.Register("CanBeFinished", typeof (bool), typeof (WpDocumentSignature), 
            new PropertyMetadata(default(bool), OnCanBeFinishedChanged));

        private static void OnCanBeFinishedChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var control = (WpDocumentSignature) property;

            bool canBeFinished = (bool)args.NewValue;

            // This uses three-valued nullable-bool AND: true & false gives false, null & true
            // stays null, and null & false gives false. Disabling finishing thus clears the check,
            // while enabling it keeps the previous state.
            control._fertigCheckBox.IsChecked = control._fertigCheckBox.IsChecked & canBeFinished;
            // The check box appears only while finishing is allowed and the confirm-all button is
            // disabled. Hidden, not Collapsed, keeps its layout slot reserved.
            control._fertigCheckBox.Visibility = canBeFinished && !control._confirmAllButton.IsEnabled ? Visibility.Visible : Visibility.Hidden;
            control._closeLabel.Visibility = canBeFinished ? Visibility.Hidden : Visibility.Visible;
            // The completed label follows only the confirm-all button's IsEnabled, independent of
            // canBeFinished.
            control._completedLabel.Visibility = control._confirmAllButton.IsEnabled ? Visibility.Hidden : Visibility.Visible;

            // Plain INotifyPropertyChanged listeners get a notification here in addition to the
            // dependency-property change.
            control.OnPropertyChanged("CanBeFinished");
        }

        public WpBasicPage TabbedParentPage { get { return _tabbedParentPage; } set { _tabbedParentPage = value; } }

        /// <summary>
        /// Overridable so derived controls can supply the Formalfeld that the CanBeFinished setter
        /// unsigns.
        /// </summary>
        protected virtual WpFormalfeld ExtractFormalFeld()
        {
            return this.GetCurrentFormalFeld();
        }

        public string ContextId
        {
            get { return (string)GetValue(ContextIdProperty); }
            set { SetValue(ContextIdProperty, value); }
        }

        public void RefreshMembers()
        {
            // damit die neu hinzugefügten Team Mitglieder nach einem Change angezeigt werden
            Guid? bearbeitetId = this._bearbeitetComboBox.SelectedItem == null ? (Guid?)null : ((PruefungsTeamMitglied)this._bearbeitetComboBox.SelectedItem).Id;
            // Selections are captured as Ids before the ItemsSource is replaced, because the
            // reloaded lists hold new instances that would not match the old SelectedItem.
            Guid? genehmigtId = this._genehmigtComboBox.SelectedItem == null ? (Guid?)null : ((PruefungsTeamMitglied)this._genehmigtComboBox.SelectedItem).Id;
            Guid? qsId = this._qsComboBox.SelectedItem == null ? (Guid?)null : ((PruefungsTeamMitglied)this._qsComboBox.SelectedItem).Id;

            var bearbeitetMitglieder = this.GetFilteredMitglieder(this.BearbeitetVonFilter);
            var genehmigtMitglieder = this.GetFilteredMitglieder(this.GenehmigtVonFilter);
            var qsMitglieder = this.GetFilteredMitglieder(this.AuftragsbegleitendeQSFilter);

            this._bearbeitetComboBox.ItemsSource = bearbeitetMitglieder;
            this._bearbeitetComboBox.DisplayMemberPath = "Name";

            this._genehmigtComboBox.ItemsSource = genehmigtMitglieder;
            this._genehmigtComboBox.DisplayMemberPath = "Name";

            this._qsComboBox.ItemsSource = qsMitglieder;
            this._qsComboBox.DisplayMemberPath = "Name";

            // Each selection is restored by Id. If nothing was selected, or the member is no
            // longer in the filtered list, FirstOrDefault yields null and the combo box ends up
            // empty.
            this._bearbeitetComboBox.SelectedItem = bearbeitetMitglieder.FirstOrDefault(b => b.Id == bearbeitetId);
            this._genehmigtComboBox.SelectedItem = genehmigtMitglieder.FirstOrDefault(g => g.Id == genehmigtId);
            this._qsComboBox.SelectedItem = qsMitglieder.FirstOrDefault(q => q.Id == qsId);
        }
        
        /// <summary>
        /// The result is a union of member groups, each switched on by the filter string. Lists can
        /// repeat across groups, so duplicates are removed at the end. The result is a new list
        /// built per call, empty when the filter enables no group.
        /// </summary>
        public List<PruefungsTeamMitglied> GetFilteredMitglieder(string filter)
        {
            var allMitglieder = new List<PruefungsTeamMitglied>();

            using (var unitOfWork = WpModelUnitOfWorkFactory.Create(AuthenticationService.GetModelUnitOfWork()))
            {
                unitOfWork.Attach(AuthenticationService.PruefungsTeam);

                var availableTeamMitglieder = AuthenticationService.PruefungsTeam.PruefungsTeamMitglieder.ToList();
                
                var bearbeitet = filter.StartsWith("I") || filter == "BearbeitetVon";
                var berichtskritik = filter.StartsWith("II") || filter == "BearbeitetVon";
                var angehoertZu = filter.StartsWith("III") || filter == "BearbeitetVon";
                var nicht = filter.StartsWith("IV") || filter == "BearbeitetVon";
                var freigabe = filter.StartsWith("V") || filter == "BearbeitetVon";
                var offeneFolder = filter.StartsWith("VI") || filter == "BearbeitetVon";
                var ergänzung = filter == "AuftragsbegleitendeQS";
                var alle = filter == "GenehmigtVon";

                if (bearbeitet)
                {
                    allMitglieder.AddRange(availableTeamMitglieder.Where(mitglied => mitglied.CanEdit));
                }

                if (berichtskritik)
                {
                    allMitglieder.AddRange(availableTeamMitglieder.Where(mitglied => mitglied.CanReview));
                }

                if (angehoertZu)
                {
                    allMitglieder.AddRange(availableTeamMitglieder.Where(mitglied => mitglied.CanCreateMethodeRisikoanalyse));
                }

                if (nicht)
                {
                    allMitglieder.AddRange(availableTeamMitglieder.Where(mitglied => mitglied.CanApprove));
                }

                if (freigabe)
                {
                    allMitglieder.AddRange(availableTeamMitglieder.Where(mitglied => mitglied.CanFreigeben));
                }

                if (offeneFolder)
                {
                    allMitglieder.AddRange(availableTeamMitglieder.Where(mitglied => mitglied.CanSeeOpenFolders));
                }

                if (ergänzung)
                {
                    // The QS candidates are members returned by GetMitgliederWithFreigeben who
                    // themselves lack the CanFreigeben right.
                    allMitglieder.AddRange(unitOfWork.GetMitgliederWithFreigeben(AuthenticationService.PruefungsTeam).Where(a=>!a.CanFreigeben));
                }

                if (alle)
                {
                    // A member qualifies for approval only with at least one closeable folder
                    // whose IsFrozen is false.
                    allMitglieder.AddRange(unitOfWork.GetMitgliederWithFreigeben(AuthenticationService.PruefungsTeam).Where(mitglied => mitglied.CloseableFolders.Where(p=>p.IsFrozen==false).Count() > 0));
                }

                // Distinct uses the member type's default equality, so a member reached through
                // several flags appears once only if those entries compare equal.
                allMitglieder = allMitglieder.Distinct().ToList();
            }

            return allMitglieder;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.SetFertigStatus();
        }

        private void Label_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var label = sender as Label;

            // Non-label senders are ignored, and in view mode (GlobalSettings.IsView) clicks are
            // ignored, so dates stay read-only there.
            if (label == null || GlobalSettings.IsView)
            {
                return;
            }

            // A label is paired with its date picker by equal Tag values. The matching picker is
            // stamped with the current local date and time.
            var dataPicker = this.FindLogicalChildren<DatePicker>().FirstOrDefault(_ => _.Tag.Equals(label.Tag));

            if (dataPicker != null)
            {
                dataPicker.SelectedDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Detaching the combo box lists releases references to the loaded member objects.
        /// </summary>
        public void Dispose()
        {
            this._bearbeitetComboBox.ItemsSource = null;
            this._genehmigtComboBox.ItemsSource = null;
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
