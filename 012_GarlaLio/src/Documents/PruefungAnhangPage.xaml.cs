/*
 * Shows or hides parts of a WPF page according to the client's legal form, the two auditor fields
 * of the current year-end closing, the active state of related documents, and the option
 * checkboxes, and checks the page's required answers before it can be finished.
 * GetPrueferanordnung runs both database lookups, and these fill the fields
 * gesellschafterstellung, sonstigeRechtsform, preuform and prueforg2. CanPageBeOpened and
 * RefreshResult call it first, because the heading text, tag matching and validation all read
 * those fields. RefreshResult then runs each visible group box through up to three filters in
 * order: legal-form tag, document GUIDs, and finish tag. Documents of the closing are loaded once
 * and cached for the page's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface;
using GarlaLio.Models;
using LinqToDB;
using System.Windows;
using GarlaLio.Models.Entities;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents
{
    public partial class PruefungAnhangPage : WpBasicPage
    {
        /// <summary>
        /// Internal legal-form keys set by findRechtsform and compared with the first part of each
        /// tag entry.
        /// </summary>
        private const string ag = "ag";
        private const string gmbh = "gmbh";
        private const string gmbhcokg = "gmbhcokg";
        private const string sonstiges = "sonstiges";

        /// <summary>
        /// A tag entry containing exc marks an exclusion. dummy records that a non-exclusion entry
        /// failed to match. delimiter joins the legal form and preuform in GetPrueferanordnung, and
        /// delimiterEmpty separates the heading parts.
        /// </summary>
        private const string dummy = "dummy";
        private const string exc = "exc";
        private const string delimiter = "_";
        private const string delimiterEmpty = " ";

        /// <summary>
        /// Display texts written into ResultTextBlock for each legal form.
        /// </summary>
        private const string AG = "AG";
        private const string GMBH = "GmbH";
        private const string GMBHCOKG = "GmbH & Co. KG/OHG";
        private const string SONSTIGES = "Sonstiges";

        /// <summary>
        /// Filled by findRechtsform. It is an empty string when none of the legal-form flags is
        /// set.
        /// </summary>
        private string gesellschafterstellung;
        /// <summary>
        /// Replaced only when a non-empty custom legal-form name is found, so otherwise it keeps
        /// its earlier value.
        /// </summary>
        private string sonstigeRechtsform;
        private string preuform;
        private string prueforg2;
        private string prueferandordnung;

        /// <summary>
        /// Group boxes in this list are skipped by RefreshResult.
        /// </summary>
        List<SynGroupBox> groupBoxes = new List<SynGroupBox>();

        /// <summary>
        /// Null until CurrentWpDocuments is first read.
        /// </summary>
        private List<WpDocument> currentWpDocuments;

        public PruefungAnhangPage()
        {   
            InitializeComponent();

            // Input is enabled only when Common.DEBUG_MODE is true.
            this.IsEnabled = Common.DEBUG_MODE;
            
        }

        public override bool CanPageBeOpened()
        {
            // Called so that both database lookups refresh the fields tested below.
            var prueferandordnung = this.GetPrueferanordnung();

            // For example, a client with no legal-form flag set leaves gesellschafterstellung
            // empty, so the warning is shown and the page stays closed.
            if (string.Equals(this.gesellschafterstellung, string.Empty) || string.Equals(this.preuform, string.Empty))
            {
                SynMessageBox.Show("Bitte in den Stammdatenfenster den Prüfungsorganismus sowie die Prüferart angeben." + Environment.NewLine +
                                                        "Bitte abschließend das Stammdatenfenster mit OK verlassen.", "Achtung", SynMessageBoxButtons.OK, MinoTia.SynMessageBoxIcons.Warning);
                return false;
            }

            return base.CanPageBeOpened();            
        }

        public override void RefreshResult()
        {
            // Only group boxes currently in the visual tree are evaluated.
            IEnumerable<SynGroupBox> groupBoxes = UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(cc => cc.IsInVisualTree());

            // Must run before GetSpecificText and the tag checks, which read the fields this
            // refreshes.
            this.prueferandordnung = this.GetPrueferanordnung();

            this.GetSpecificText();

            foreach (SynGroupBox cntrl in groupBoxes)
            {
                if (cntrl != null && !this.groupBoxes.Contains(cntrl))
                {
                    // Each later filter runs only if the earlier one left the box Visible: the Tag
                    // matches the legal form and auditor, the extended tag names documents, and
                    // the finish tag selects an option checkbox.
                    Visibility visibility = Visibility.Visible;
                    string contrlTag = cntrl.Tag as string;
                    if (!String.IsNullOrEmpty(contrlTag))
                    {
                        visibility = GetVisibilityForCountrol(cntrl, contrlTag);
                    }
                    if (visibility == Visibility.Visible)
                    {
                        string extendedTag = cntrl.GetExtendedTag();
                        if (!String.IsNullOrEmpty(extendedTag))
                        {
                            visibility = this.GetVisibilityForAktuellControl(cntrl, extendedTag);
                        }
                        if (visibility == Visibility.Visible)
                        {
                            string finishTag = cntrl.GetFinishTag();
                            if (!String.IsNullOrEmpty(finishTag))
                            {
                                visibility = this.GetVisibilityForControlFinish(cntrl, finishTag);
                            }
                        }

                    }
                    cntrl.Visibility = visibility;
                    // The child border named bordReihenfolge follows its box: it is enabled when
                    // the box is visible and disabled when the box is collapsed.
                    Border border = UIHelper.FindLogicalChildren<Border>(cntrl).FirstOrDefault(b => string.Equals(b.Name, "bordReihenfolge"));

                    border.IsEnabled = true;

                    if (cntrl.Visibility == Visibility.Collapsed)
                    {
                        border.IsEnabled = false;
                    }
                }
            }

            // Raised after the group boxes are updated and before the tagged text blocks and
            // result controls.
            this.RaiseResultChangedEvent();

            //Insepcts
            IEnumerable<TextBlock> insepcts = UIHelper.FindLogicalChildren<TextBlock>(this).Where(tb => !String.IsNullOrEmpty(tb.Tag as string));
            // Text blocks with a non-empty string Tag use the same legal-form rule as the first
            // group-box filter.
            foreach (TextBlock tb in insepcts)
            {
                string tag = tb.Tag as string;
                tb.Visibility = this.GetVisibilityForCountrol(tb, tag);
            }
            this.SetResultControls();
        }

        /// <summary>
        /// Splits the tag on '_' into entries and each trimmed entry on spaces. The first part is
        /// compared with the legal form and the second with prueforg2. The first full match wins.
        /// Otherwise any entry without exc leaves matchingTag as dummy. For legal form gmbh and
        /// prueforg2 X, the tag "gmbh X_ag X" matches its first entry and stays Visible. With
        /// prueforg2 Y nothing matches, so it becomes dummy and is Collapsed. A matched entry such
        /// as "gmbh X exc" is also Collapsed.
        /// </summary>
        private Visibility GetVisibilityForCountrol(DependencyObject cntrl, string tag)
        {
            Visibility visibility = Visibility.Visible;
            string matchingTag = String.Empty;
            List<string> tmp_tags = tag.Split(new char[] { '_' }).ToList();

            foreach (string tmp_tag in tmp_tags)
            {
                string trimmedTag = tmp_tag.Trim();
                List<string> tagParts = trimmedTag.Split(new char[] { ' ' }).ToList();
                if (string.Equals(tagParts[0], this.gesellschafterstellung))
                {
                    if (string.Equals(tagParts[1], this.prueforg2))
                    {
                        matchingTag = tmp_tag;
                        break;
                    }
                }
                // Skipped after a match because of the break, so dummy never replaces a matched
                // entry.
                if (!tmp_tag.Contains(exc))
                {
                    matchingTag = dummy;
                }
            }

            // For legal form sonstiges every tag stays Visible. An empty matchingTag, which occurs
            // when every entry contains exc and none matched, also stays Visible.
            if (!string.Equals(this.gesellschafterstellung, sonstiges))
            {
                if (!string.Equals(matchingTag, string.Empty))
                {
                    if (matchingTag.Contains(exc) || string.Equals(matchingTag, dummy))
                    {
                        visibility = Visibility.Collapsed;
                    }
                }
            }

            return visibility;
        }

        /// <summary>
        /// Loads every WpDocument of the current closing together with its WpDefaultDocument on
        /// first access. Later database changes are not seen by this page instance.
        /// </summary>
        public List<WpDocument> CurrentWpDocuments
        {
            get
            {
                if (this.currentWpDocuments == null)
                {
                    using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    {
                        db.OpenDbConnection();
                        this.currentWpDocuments = db.WpDocuments
                            .LoadWith(d => d.WpDefaultDocument)
                            .Where(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id)
                            .ToList();
                    }
                }
                return this.currentWpDocuments;
            }
        }

        /// <summary>
        /// Works recursively. If any child's default document is active, the document counts as
        /// active only when some child is itself active. Otherwise it needs to be visible,
        /// job-relevant and have an active default document. A null document is inactive.
        /// </summary>
        private bool IsDocumentActive(WpDocument document)
        {
            bool isActive = false;
            if (document != null)
            {
                List<WpDocument> childDocuments = this.CurrentWpDocuments.Where(d => d.ParentWpDocumentId == document.Id).ToList();
                if (childDocuments.Any(d => d.WpDefaultDocument.IsActive))
                {
                    // For example, a visible parent whose only child has an active default
                    // document but is not visible counts as inactive.
                    if (childDocuments.Any(d => this.IsDocumentActive(d)))
                    {
                        isActive = true;
                    }
                }
                else if (document.IsVisible)
                {
                    if (document.IsJobRelevant)
                    {
                        if (document.WpDefaultDocument.IsActive)
                        {
                            isActive = true;
                        }
                    }
                }
            }
            return isActive;
        }

        /// <summary>
        /// Splits the extended tag on ';', turns each trimmed part into GUIDs with ToGuids, and
        /// removes duplicates. Each GUID is looked up as a WpDefaultDocumentId among the closing's
        /// documents.
        /// </summary>
        private Visibility GetVisibilityForAktuellControl(SynGroupBox cntrl, string extendedTag)
        {
            Visibility visibility = Visibility.Visible;
            List<string> tmp_tags = extendedTag.Split(new char[] { ';' }).ToList();
            IEnumerable<Guid> documentGuids = tmp_tags.SelectMany(t => t.Trim().ToGuids()).Distinct();

            bool documentFound = false;
            foreach (Guid documentGuid in documentGuids)
            {
                // A GUID with no document yields null, which IsDocumentActive treats as inactive.
                WpDocument document = this.CurrentWpDocuments.FirstOrDefault(d => d.WpDefaultDocumentId == documentGuid);
                if (this.IsDocumentActive(document))
                {
                    documentFound = true;
                    break;
                }
            }

            // The box stays Visible only when at least one listed document is active, so a tag
            // yielding no GUIDs collapses it.
            if (!documentFound)
            {
                visibility = Visibility.Collapsed;
            }
            return visibility;
        }

        /// <summary>
        /// Only a four-character finish tag is used, and only its first character is read. The
        /// letters a to h and j select Option1 to Option9, so a tag starting with b follows
        /// Option2CheckBox. Any other length or letter collapses the box.
        /// </summary>
        private Visibility GetVisibilityForControlFinish(SynGroupBox cntrl, string tagFinish)
        {
            Visibility visibility = Visibility.Collapsed;
            if (tagFinish != null)
            {
                int flag = tagFinish.Length;
                if (flag == 4)
                {
                    char anrede_prueft = tagFinish.ElementAt(0);
                    switch (anrede_prueft)
                    {
                        case 'a':
                            visibility = Option1CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'b':
                            visibility = Option2CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'c':
                            visibility = Option3CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'd':
                            visibility = Option4CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'e':
                            visibility = Option5CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'f':
                            visibility = Option6CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'g':
                            visibility = Option7CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'h':
                            visibility = Option8CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        case 'j':
                            visibility = Option9CheckBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                            break;
                    }
                }
            }

            return visibility;
        }

        public override bool CheckCanBeFinished()
        {
            // Cleared first so tasks from earlier checks do not build up.
            this.SignatureControl.ClearOpenTasks();
            if (!Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                this.SignatureControl.AddOpenTask(Holders.NotSelectedMessage.GetText());
            }

            // ShowResultGroupBox sets this box Visible, so after SetResultControls has run one of
            // the three results is required.
            if (this.ResultGroupBox.Visibility == Visibility.Visible)
            {
                if (this.ResultNoneRadio.IsChecked != true && this.ResultSecondRadio.IsChecked != true && this.ResultThirdRadio.IsChecked != true)
                {
                    this.SignatureControl.AddOpenTask("Bitte geben Sie die Rechtsform des zu prüfenden Unternehmens an.");
                }
            }
            // The same condition under which UpdateResultCommentVisibility shows ResultCommentBox.
            if (this.ResultSecondRadio.IsChecked == true || this.ResultThirdRadio.IsChecked == true)
            {
                if (this.ResultCommentBox.IsEmpty())
                {
                    this.SignatureControl.AddOpenTask("Bitte geben Sie das Datum des Feststellungsbeschlusses an.");
                }
            }
            if (this.FolgeNoRadio.IsChecked != true && this.FolgeYesRadio.IsChecked != true)
            {
                this.SignatureControl.AddOpenTask("Bitte geben Sie an, ob der Jahresabschluss festgestellt wurde.");
            }
            // Choosing FolgeNo makes FolgeCommentBox required.
            if (this.FolgeNoRadio.IsChecked == true)
            {
                if (this.FolgeCommentBox.IsEmpty())
                {
                    this.SignatureControl.AddOpenTask("Bitte geben Sie an, ob der Abschluss nach den Verlautbarungen des IDW geprüft worden ist.");
                }
            }
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, this.SignatureControl, true);
        }

        /// <summary>
        /// Stores the check result so the signature control can allow or block finishing.
        /// </summary>
        private void Folge_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.SignatureControl.CanBeFinished = this.CheckCanBeFinished();
        }

        private void PruefungAnhangRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.SetResultControls();
        }

        /// <summary>
        /// Unlike PruefungAnhangRCB_ValueChanged, this also raises the result-changed event.
        /// </summary>
        private void PruefungAnhangDependency_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.RaiseResultChangedEvent();
            this.SetResultControls();
        }

        /// <summary>
        /// Both lookups always run for their side effects on the fields. The result has the form
        /// "&lt;legal form&gt;_&lt;preuform&gt;", such as "gmbh_X". It is empty when either value
        /// is empty or the legal form is sonstiges.
        /// </summary>
        private string GetPrueferanordnung()
        {
            string prueferanordnung = string.Empty;
            string prueferorg = this.findPruefungsOrganismus();
            string pruefrechtform = this.findRechtsform();

            if (!String.Equals(this.preuform, string.Empty))
            {
                if (!String.Equals(this.gesellschafterstellung, string.Empty))
                {
                    if (!String.Equals(this.gesellschafterstellung, sonstiges))
                    {
                        prueferanordnung = this.gesellschafterstellung + delimiter + this.preuform;
                    }
                }
            }

            return prueferanordnung;
        }

        private string findPruefungsOrganismus()
        {
            string preuform = string.Empty;
            string prueferform2 = string.Empty;

            using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Reloads the closing by Id and puts it back into the singleton, so other readers
                // of CurrentJahresabschluss see the reloaded values.
                WpSingleton.Instance.CurrentJahresabschluss = db.Jahresabschlusses.Find(WpSingleton.Instance.CurrentJahresabschluss.Id);

                preuform = WpSingleton.Instance.CurrentJahresabschluss.Prueferform;
                prueferform2 = WpSingleton.Instance.CurrentJahresabschluss.PruefOrg;
            }

            // Line breaks become spaces, so multi-line input is kept on one line in the heading
            // and compared that way in tag matching and the equality test of GetSpecificText.
            preuform = preuform.Replace("\r\n", " ");
            prueferform2 = prueferform2.Replace("\r\n", " ");
            this.preuform = preuform;
            this.prueforg2 = prueferform2;
            return preuform;
        }

        private string findRechtsform()
        {
            string gesellstellung = string.Empty;
            using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Reloads the client by Id into the singleton before its legal-form flags are
                // read.
                WpSingleton.Instance.CurrentMandant = db.Mandants.Find(WpSingleton.Instance.CurrentMandant.Id);
                Mandant currentMandant = WpSingleton.Instance.CurrentMandant;

                // Flags are checked in this order and the first true one wins: AG or KmoAg, then
                // GmbH, then GmbH & Co. KG, then Sonstige. Comparing with true treats any other
                // value as unset.
                if (currentMandant.RechtsformAg == true || currentMandant.RechtsformKmoAg == true)
                {
                    gesellstellung = ag;
                }
                else if (currentMandant.RechtsformGmbH == true)
                {
                    gesellstellung = gmbh;
                }
                else if (currentMandant.RechtsformGmbhCoKg == true)
                {
                    gesellstellung = gmbhcokg;
                }
                else if (currentMandant.RechtsformSonstige == true)
                {
                    gesellstellung = sonstiges;
                    if (!string.Equals(currentMandant.RechtsformSonstigeName, string.Empty))
                    {
                        this.sonstigeRechtsform = currentMandant.RechtsformSonstigeName;
                    }
                }
            }

            this.gesellschafterstellung = gesellstellung;
            return gesellstellung;
        }

        /// <summary>
        /// The heading text is replaced for every legal form. For the legal forms other than
        /// "sonstiges" the auditor part is then appended.
        /// </summary>
        private void GetSpecificText()
        {
            if (String.Equals(this.gesellschafterstellung, ag))
            {
                this.ResultTextBlock.Text = AG;
            }
            else if (String.Equals(this.gesellschafterstellung, gmbhcokg))
            {
                this.ResultTextBlock.Text = GMBHCOKG;
            }
            else if (String.Equals(this.gesellschafterstellung, gmbh))
            {
                this.ResultTextBlock.Text = GMBH;
            }
            else if (String.Equals(this.gesellschafterstellung, sonstiges))
            {
                if (!String.Equals(this.sonstigeRechtsform, string.Empty))
                {
                    TextBlock intr_bericht = this.ResultTextBlock;
                    intr_bericht.Text = this.sonstigeRechtsform;
                }
                else
                {
                    TextBlock intr_bericht = this.ResultTextBlock;
                    intr_bericht.Text = SONSTIGES;
                }
            }
            if (!String.Equals(this.gesellschafterstellung, sonstiges))
            {
                // When both auditor values are equal the heading becomes "<form> <preuform>".
                // Otherwise it becomes, for example, "GmbH A-In diesem Fall-B." for preuform A and
                // prueforg2 B.
                if (String.Equals(this.preuform, this.prueforg2))
                {
                    TextBlock berichtPruefung = this.ResultTextBlock;
                    berichtPruefung.Text = berichtPruefung.Text + delimiterEmpty + this.preuform;
                    return;
                }
                TextBlock beriptPruefung = this.ResultTextBlock;
                string[] tbIntroUeberschriftsBerichtText = new string[]
                {
                beriptPruefung.Text,
                delimiterEmpty,
                this.preuform,
                "-In diesem Fall-",
                this.prueforg2,
                "."
                };
                beriptPruefung.Text = String.Concat(tbIntroUeberschriftsBerichtText);
            }
        }

        // The page's two result-control steps (the result box in place of the dummy result, the comment boxes
        // for the chosen result); RefreshResult and the option handlers end with them.
        private void SetResultControls()
        {
            this.ShowResultGroupBox();
            this.UpdateResultCommentVisibility();
        }

        /// <summary>
        /// Shows the real result box and hides the placeholder with no condition.
        /// </summary>
        private void ShowResultGroupBox()
        {
            this.ResultGroupBox.Visibility = Visibility.Visible;
            this.DummyResultControl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The result comment and the notes box appear together, only for the second or third
        /// result.
        /// </summary>
        private void UpdateResultCommentVisibility()
        {
            if (this.ResultSecondRadio.IsChecked == true || this.ResultThirdRadio.IsChecked == true)
            {
                this.ResultCommentBox.Visibility = Visibility.Visible;
                this.ResultNotesRichTextBox.Visibility = Visibility.Visible;
                return;
            }
            this.ResultCommentBox.Visibility = Visibility.Collapsed;
            this.ResultNotesRichTextBox.Visibility = Visibility.Collapsed;
        }

        private void ResultFeststellungen_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.UpdateResultCommentVisibility();
        }

        /// <summary>
        /// Rebuilds the open-task list on every key release. Unlike Folge_ValueChanged, it does not
        /// assign CanBeFinished.
        /// </summary>
        private void ResultFeststellungen_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            this.CheckCanBeFinished();
        }

        /// <summary>
        /// Each call adds one more subscription, so attaching the same checkbox twice runs the
        /// handler twice per change.
        /// </summary>
        private void AttachRcbValueChanged(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += this.PruefungAnhangRCB_ValueChanged;
        }

        private void AttachDependencyValueChanged(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += this.PruefungAnhangDependency_ValueChanged;
        }

        /// <summary>
        /// Shows the text block only for legal form sonstiges.
        /// </summary>
        private void SetSonstigesTextVisibility(TextBlock textBlock)
        {
            textBlock.Visibility = String.Equals(this.gesellschafterstellung, sonstiges) ? Visibility.Visible : Visibility.Collapsed;
        }

    }
}
