/*
 * A WPF page in a multi-page audit document that records whether a component auditor's work is
 * used, and whether it can be signed off. InitPage runs first: it wires every radio checkbox to
 * UpdateDependencies, then UpdateChecks, which loads the user's team entry and copies answers
 * given on the Eigenschaften and Anleitung sibling pages into the first two questions. The team
 * entry held in teamMitglied then drives visibility, the signature's open tasks and the click
 * warnings. SavePage stores the remarks answer per year-end in a JSON settings dictionary.
 */
namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using MinoTia;
    
    
    /// <summary>
    /// NutzungTaetigkeitTeilbereichsprueferPage
    /// </summary>
    public partial class NutzungTaetigkeitTeilbereichsprueferPage : ContextBasicPage
    {
        
        /// <summary>
        /// Set only by UpdateChecks. It stays null when no non-archived team entry for the current
        /// year-end matches the current team member, and every later check reads this null case.
        /// </summary>
        private GarlaLio.Models.Entities.PruefungsTeamMitglied teamMitglied;

        /// <summary>
        /// The current program user holds a function in this year-end's audit team: UpdateChecks found
        /// their team entry.
        /// </summary>
        private bool AssignedFunctionUser => this.teamMitglied != null;
        
        /// <summary>
        /// NutzungTaetigkeitTeilbereichsprueferPage Constructor
        /// </summary>
        public NutzungTaetigkeitTeilbereichsprueferPage()
        {
            this.InitializeComponent();
            UserControl_LoadedForOnlyAuditorPages(this, true);
        }
        
        public override void InitPage()
        {
            base.InitPage();
            
            // Every SynRadioCheckBox in the logical tree reruns UpdateDependencies on each value
            // change, so visibility and the signature state follow the user's answers.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(checkBox => checkBox.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(Dependencies_ValueChanged));
    
            // UpdateChecks must run before UpdateDependencies, because the visibility rules read
            // teamMitglied, which UpdateChecks sets.
            UpdateChecks();
    
            // Visibility
            UpdateDependencies();
        }
        
        private void updateCheckAnswer(TextBlock tb)
        {
            // The title is rewritten only when it does not already contain the member's name, so
            // calling UpdateChecks again leaves a personalised title unchanged.
            if (!tb.Text.Contains(teamMitglied.VornameNachname))
                tb.Text = tb.Text.Replace("", String.Concat("", teamMitglied.VornameNachname, ""));
        }
        
        // Wird beim init aufgerufen, damit sichtbar wird, was schon angekreuzt wurde
        public void UpdateChecks()
        {
            // Revisionsmitarbeiter updated
            var wpContext = new GarlaLio.Models.WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            // The database context is disposed in finally, so the connection closes even when the
            // query throws.
            try
            {
                // The current program user's team entry is Holders.CurrentTeamMemberHolder.CurrentTeamMember.
                teamMitglied = wpContext.PruefungsTeamMitglieder()
                                          .FirstOrDefault(p => p.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && !p.IsArchived && p.Id == Holders.CurrentTeamMemberHolder.CurrentTeamMember?.Id);
            }
            finally
            {
                if (wpContext != null)
                    wpContext.Dispose();
            }
    
            // The three section titles are personalised only when the user was found in the team.
            if (teamMitglied != null)
            {
                updateCheckAnswer(this.sectionTitleTextBlock1);
                updateCheckAnswer(this.sectionTitleTextBlock2);
                updateCheckAnswer(this.sectionTitleTextBlock3);
            }
    
            // ParentPage.Pages holds the sibling pages of the same document. The first
            // Eigenschaften page found supplies the remarks answer.
            var eigenschaften = ParentPage.Pages.OfType<EigenschaftenTeilbereichsprueferPage>().FirstOrDefault();
            if (eigenschaften != null && eigenschaften.HatBesondereBemerkungen == true)
            {
                // When the sibling page reports special remarks, question one is answered "no"
                // here. For a team member, a preview handler on its border then blocks manual
                // changes.
                firstNoCheckBox.IsChecked = true;
                if (teamMitglied != null)
                    firstQuestionBorder.PreviewMouseDown += new MouseButtonEventHandler(Border_PreviewMouseDownQuestion1);
            }
            else
            {
                // Removing a new delegate for the same method and target detaches an earlier
                // subscription, if there is one. Question one becomes clickable again when the
                // sibling page reports no remarks.
                firstQuestionBorder.PreviewMouseDown -= new MouseButtonEventHandler(Border_PreviewMouseDownQuestion1);
            }
    
            this.firstQuestionGroupBox.SetVisibility(Visibility.Visible);
    
            var anleitung = ParentPage.Pages.OfType<AnleitungTeilbereichsprueferPage>().FirstOrDefault();
            // A Zugriff value of null leaves both question-two boxes untouched and the border
            // unlocked. True checks "yes", false checks "no".
            if (anleitung != null && anleitung.Zugriff.HasValue)
            {
                if (anleitung.Zugriff == true)
                    secondYesCheckBox.IsChecked = true;
                else
                    secondNoCheckBox.IsChecked = true;
                
                if (teamMitglied != null)
                    secondQuestionBorder.PreviewMouseDown += new MouseButtonEventHandler(Border_PreviewMouseDownQuestion2);
            }
            else
            {
                secondQuestionBorder.PreviewMouseDown -= new MouseButtonEventHandler(Border_PreviewMouseDownQuestion2);
            }
    
            this.secondQuestionGroupBox.SetVisibility(Visibility.Visible);
        }
        
        public override void SavePage()
        {
            base.SavePage();
            
            GarlaLio.WpSettings.WpSettingsManager wpSettings = GarlaLio.WpSettings.WpSettingsManager.Instance;
            
            // bereich bemerkungen
            if (Answer21CheckBox.IsChecked || Answer22CheckBox.IsChecked)
            {
                // Answer21 means remarks exist and Answer22 means none. If neither is checked, the
                // stored setting is left as it is.
                bool hatBemerkungen = Answer21CheckBox.IsChecked;
                // A missing setting value starts an empty dictionary. Example: year-end id 42 with
                // Answer22 checked stores {"42":false}, and other years' entries are kept.
                Dictionary<string, bool> dict = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, bool>>(wpSettings.GetJapSetting("").Value ?? "{}");
                var pageId = WpSingleton.Instance.CurrentJahresabschluss.Id.ToString();
                if (!String.IsNullOrEmpty(pageId))
                    dict[pageId] = hatBemerkungen;
    
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(dict);
                if (!String.IsNullOrEmpty(json))
                    wpSettings.GetJapSetting("").Value = json;
            }
    
            // Json Speichern
            wpSettings.SaveAll();
        }
        
        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateDependencies();
        }
        
        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // Each key press in the statement or result text rebuilds the signature's open-task
            // list.
            CheckCanBeFinished();
        }
    
        // Visibility
        public void UpdateDependencies()
        {
            // No generic dependency rule for a panel exists in the program; the page's own rules follow:
            // UIHelper.UpdateDependencies(dependenciesPanel);
        
            if (AssignedFunctionUser)
            {
                // An assigned user sees the details group and a non-assigned user sees the result
                // panel. This must be set before CheckCanBeFinished, which reads the group's
                // visibility.
                dependencyResult.Visibility = Visibility.Hidden;
                dependencyDetailsGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                dependencyResult.Visibility = Visibility.Visible;
                dependencyDetailsGroupBox.Visibility = Visibility.Hidden;
            }
    
            signature.CanBeFinished = CheckCanBeFinished();
        }
    
        public override bool CheckCanBeFinished()
        {
            // The else-if chain adds at most one open task per call, checked in this order:
            // missing team entry, then exemption choice, then empty statement or result text.
            signature.ClearOpenTasks();
    
            if (!AssignedFunctionUser)
                signature.AddOpenTask("Kein zugeordneter Funktionsbenutzer");
    
            else if (ReglementsAvailable && dependencyDetailsGroupBox.Visibility == Visibility.Visible
                     && !exemptionCheckBox.IsChecked && !exemptionOtherCheckBox.IsChecked)
                signature.AddOpenTask("");
    
            else if ((statementStackPanel.Visibility == Visibility.Visible && statementTextBox.IsEmpty())
                     || (resultStackPanel.Visibility == Visibility.Visible && resultTextBox.IsEmpty()))
                signature.AddOpenTask("");
    
            // The page counts as finishable only when no open task remains.
            return !signature.HasOpenTasks;
        }
        
        private void Border_PreviewMouseDownQuestion1(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview event handled stops the click from reaching the checkboxes
            // inside the border, so the answer copied from the sibling page cannot be changed
            // here. Instead, the warning appears.
            e.Handled = true;
            SynMessageBox.Show(String.Concat("", teamMitglied.VornameNachname, ""),
                                        "", SynMessageBoxButtons.OK,
                                        SynMessageBoxIcons.Warning);
        }
        
        /// <summary>
        /// This handler is attached only when teamMitglied was found, so the name it reads comes
        /// from the loaded team entry.
        /// </summary>
        private void Border_PreviewMouseDownQuestion2(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            SynMessageBoxResult result = SynMessageBox.Show(String.Concat("", teamMitglied.VornameNachname, ""),
                                                                      "", SynMessageBoxButtons.OK,
                                                                      SynMessageBoxIcons.Warning);
        }
    }
}
