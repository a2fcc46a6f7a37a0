/*
 * Drives the audit-opinion chapter page of a report and fills its texts from the current year-end
 * record and its settings. LoadPage reads the report type from the settings into _auditReportType
 * and may rebuild the chapter title. InitPage then uses that type to set context menus, moveable
 * regions, texts and the visibility of regions, so the type-specific work only sees a value that
 * an earlier LoadPage has read. SetTextRTB and PrePrint insert the hint text and date values into
 * the special-services text blocks, strip markers from one rich text box and set print types on
 * runs. The static classes at the end hold the keyword, marker and setting names these methods
 * compare against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using LinqToDB;

using GalaSoft.MvvmLight.Command;

using GarlaLio.Constants;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ReportViewModels;
using GarlaLio.WpSettings;
using GarlaLio.Interface.Constants;

using MinoTia;
using MinoTia.Moveable;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaktionslogik für WiedergabeBestaetigungsvermerkPage.xaml
    /// </summary>
    public partial class WiedergabeBestaetigungsvermerkPage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// Created once, by whichever of InitForPruefung and InitForKleinstgesellschaft first finds
        /// its condition true. The null check stops repeated InitPage calls from adding a second
        /// menu item. It also means that for a year-end that is both an audit and a micro entity,
        /// only the chapter group box gets the edit menu, because InitForPruefung runs first.
        /// </summary>
        private ICommand _editHeaderCommand;
        /// <summary>
        /// Treated as a flags value (HasFlag). Only CheckVoa assigns it, so it keeps its earlier
        /// value when the setting is absent or is not an integer.
        /// </summary>
        private AuditReportType _auditReportType;
        /// <summary>
        /// While false, SetDocumentTypeWhenPrinting removes the expiry runs and the MBilG container
        /// from the MBilG text box; the constructor shown does not assign it.
        /// </summary>
        private readonly bool _keepExpiryMarkers;
        private readonly MusterberichtViewModel _viewModel;

        /// <summary>
        /// The audit opinion chapter: default texts under the prefix and the chapter number the older
        /// copy (Documents/Musterbericht) gives it; the view model is the page's report view model.
        /// </summary>
        public WiedergabeBestaetigungsvermerkPage()
            : base("WiedergabeBestaetigungsvermerk", 9)
        {
            // Builds the XAML elements that the rest of the class reads through their field names,
            // such as chapterTitleTextBlock and hintTextBlock.
            InitializeComponent();
            _viewModel = ReportViewModel;
        }

        /// <summary>
        /// True for every audit. Otherwise it follows IsKleinst, so a non-audit year-end that is
        /// not a micro entity gives false.
        /// </summary>
        public override bool CanDisableRTB
        {
            get
            {
                if (!WpSingleton.Instance.CurrentJahresabschluss.IsPruefung)
                {
                    return WpSingleton.Instance.CurrentJahresabschluss.IsKleinst;
                }
                return true;
            }
        }

        /// <summary>
        /// Becomes true only after EditTitleText accepts a non-empty new title, and nothing resets
        /// it. InitPage reads it to show or collapse both information displays, so an edit only
        /// shows them at the next InitPage.
        /// </summary>
        public bool IsHintVisible { get; private set; }

        public bool IsKgOrSonstige { get; }

        public bool IsMicroBilG { get; }

        private bool? _canBeOpened;
        /// <summary>
        /// The first read decides and caches the answer for the lifetime of the page, including the
        /// printing state at that moment. An audit that is not a micro entity and is not being
        /// printed gives true and shows a warning; every other case caches the base class's answer.
        /// </summary>
        public override bool CanTabItemBeOpened
        {
            get
            {
                if (_canBeOpened == null)
                {
                    if (WpSingleton.Instance.CurrentJahresabschluss.IsPruefung
                        && !WpSingleton.Instance.IsPrinting
                        && !WpSingleton.Instance.CurrentJahresabschluss.IsKleinst)
                    {
                        _canBeOpened = true;
                        // Because _canBeOpened is assigned just above, this warning appears only
                        // on the first read, never on later ones.
                        var question = "Für Jahresabschlüsse eines kleinen Unternehmens empfehlen wir die Verwendung der Aufstellung 'Microbilanzgesetz'.\n" +
                                       "Falls Sie eine integrierte Bilanz- und GuV-Rechnung benötigen, verwenden Sie bitte die Aufstellung 'Prüfungsbericht'.";
                        MinoTia.SynMessageBox.Show ("Warnung", question, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                    }
                    else
                    {
                        _canBeOpened = base.CanTabItemBeOpened;
                    }
                }

                // _canBeOpened is always assigned by this point, so the default of false is not
                // reached here.
                return _canBeOpened.GetValueOrDefault ();
            }
        }

        /// <summary>
        /// Fügt den Hinweistext und die Datumswerte in die Textblöcke der besonderen Leistungserbringung ein.
        /// </summary>
        private void CheckRTB_BesondereLeistungserbringung ()
        {
            // Hint insertion runs before the date replacement, and each call searches the text
            // blocks afresh. Any date keywords carried by the inserted hint text are therefore
            // replaced in the second pass. Both passes work only on specialServicesRichText,
            // whichever text box triggered the call.
            InsertHintText (UIHelper.FindLogicalChildren<InlineUIContainer> (specialServicesRichText));
            ReplaceDatePlaceholders (UIHelper.FindLogicalChildren<InlineUIContainer> (specialServicesRichText));
        }

        /// <summary>
        /// Entfernt die Hinweise zum möglichen Ablauf und den MBilG-Container aus dem ersten Absatz.
        /// </summary>
        /// <param name="sRTB"></param>
        private void SetDocumentTypeWhenPrinting(SynRichTextBoxResetable sRTB)
        {
            // Acts only on the text box whose Name equals the MBilG key, and only on its first
            // block when that block is a Paragraph; other boxes and block types are left
            // unchanged.
            if (!_keepExpiryMarkers)
            {
                if (string.Equals (sRTB.Name, KeywordsKey.MBILG_RICHTEXTBOX))
                {
                    var paragraph = sRTB.Document.Blocks.FirstBlock as Paragraph;
                    if (paragraph != null)
                    {
                        var runList = new List<Run> ();
                        var inlineUICList = new List<InlineUIContainer> ();

                        // Matches are collected first and removed afterwards, because removing
                        // inlines from paragraph.Inlines while enumerating it would break the
                        // enumeration.
                        foreach (var item in paragraph.Inlines)
                        {
                            if (item is Run { } run)
                            {
                                if (!string.IsNullOrEmpty (run.Text))
                                {
                                    // A run is removed whole when its text contains either expiry
                                    // keyword anywhere; empty runs are skipped.
                                    if (run.Text.Contains (KeywordsKey.POSSIBLY_EXPIRY)
                                        || run.Text.Contains (KeywordsKey.DOUBTFUL_POSSIBLY_EXIPRY))
                                    {
                                        runList.Add (run);
                                    }
                                }
                            }
                            else if (item is InlineUIContainer { } container)
                            {
                                // Only a container whose direct child is a TextBlock with exactly
                                // the text "[MBilG]" matches; a TextBlock nested deeper, or with
                                // other text, stays.
                                if (container.Child is TextBlock { Text: "[MBilG]" })
                                {
                                    inlineUICList.Add (container);
                                }
                            }
                        }
                        if (runList.Any ())
                        {
                            foreach (var item in runList)
                            {
                                paragraph.Inlines.Remove(item);
                            }
                        }

                        if (inlineUICList.Any ())
                        {
                            foreach (var item in inlineUICList)
                            {
                                paragraph.Inlines.Remove (item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setzt den Hinweistext zwischen die Platzhalter-Markierungen der Textblöcke.
        /// </summary>
        /// <param name="inlineUIContainers"></param>
        private void InsertHintText (IEnumerable<InlineUIContainer> inlineUIContainers)
        {
            // Looks at every TextBlock inside the containers. For each block that contains the
            // insert keyword, it replaces whatever lies between the first prefix mark and the
            // first postfix mark with hintTextBlock.Text. Both marks stay in place, so a later
            // call replaces the passage again with the current hint. If the keyword lies between
            // the marks, it is overwritten, and later calls leave the block alone.
            foreach (var uiContainer in inlineUIContainers)
            {
                var textBlocks = UIHelper.FindLogicalChildren<TextBlock> (uiContainer);
                foreach (var textBlock in textBlocks)
                {
                    if (!string.IsNullOrEmpty (textBlock.Text))
                    {
                        var inputText = textBlock.Text;
                        var keywordIndex = inputText.IndexOf (KeywordsKey.HINWEIS_EINFUEGEN);
                        if (keywordIndex >= 0)
                        {
                            var textBefore = inputText.IndexOf (RegExPaceHolder.ReplacePrefix);
                            var textAfter = inputText.IndexOf (RegExPaceHolder.ReplacePostfix);
                            // Nothing changes when either mark is absent, or when the first
                            // postfix comes before the first prefix.
                            if (textBefore >= 0 && textAfter > textBefore)
                            {
                                var sb = new StringBuilder ();
                                // Keeps the text up to and including the prefix. For example, with
                                // the prefix at index 2 and its length of 6, the first 8
                                // characters stay, then the hint follows, then the rest of the
                                // text starting at the postfix.
                                sb.Append (inputText.Substring (0, textBefore + RegExPaceHolder.ReplacePrefix.Length));
                                // Read at call time: after InitForPruefung this is the
                                // type-specific text from GetHintText; otherwise it is whatever
                                // the block already holds.
                                sb.Append (hintTextBlock.Text);
                                sb.Append (inputText.Substring (textAfter));
                                textBlock.Text = sb.ToString ();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ersetzt die Datumsplatzhalter in den Textblöcken durch die Werte des aktuellen Jahresabschlusses.
        /// </summary>
        /// <param name="inlineUiContainers"></param>
        private void ReplaceDatePlaceholders (IEnumerable<InlineUIContainer> inlineUiContainers)
        {
            // Once a keyword is replaced it no longer appears in the text, so calling this again
            // through InitPage, SetTextRTB or PrePrint changes nothing further for that keyword.
            foreach (var container in inlineUiContainers)
            {
                var textBlocks = UIHelper.FindLogicalChildren<TextBlock> (container);

                foreach (var textBlock in textBlocks)
                {
                    if (!string.IsNullOrEmpty (textBlock.Text))
                    {
                        var inputText = textBlock.Text;
                        // Each call tests for the keyword in the original text but replaces in the
                        // current text. The previous-year keyword goes first, because the balance
                        // date keyword is part of it and would otherwise replace its tail.
                        ReplaceKeyword (textBlock, inputText, KeywordsKey.VORJAHRESSTICHTAG, KeywordsKey.VORJAHRESSTICHTAG_FORMAT);
                        ReplaceKeyword (textBlock, inputText, KeywordsKey.STICHTAG, KeywordsKey.STICHTAG_FORMAT);
                        ReplaceKeyword (textBlock, inputText, KeywordsKey.GESCHAEFTSJAHR, KeywordsKey.GESCHAEFTSJAHR_FORMAT);
                    }
                }
            }
        }

        /// <summary>
        /// Formats the given format string with the current year-end object as argument {0}.
        /// String.Replace then swaps every occurrence of the keyword in the block's current text,
        /// not just the first.
        /// </summary>
        private static void ReplaceKeyword (TextBlock textBlock, string inputText, string keyword, string format)
        {
            var keywordIndex = inputText.IndexOf (keyword);
            if (keywordIndex >= 0)
            {
                var value = string.Format (format, WpSingleton.Instance.CurrentJahresabschluss);
                textBlock.Text = textBlock.Text.Replace (keyword, value);
            }
        }

        /// <summary>
        /// Liest den Berichtstyp aus den Einstellungen.
        /// </summary>
        private void CheckVoa ()
        {
            // Existence is tested with a null context, while the value is read for the current
            // year-end. For example, a stored value "3" becomes (AuditReportType)3, and "abc"
            // leaves _auditReportType unchanged.
            var settingsManager = WpSettingsManager.Instance;
            if (settingsManager.ExistsJapSetting (SettingKeys.HandelsrechtDetailgrad, null))
            {
                if (int.TryParse(WpSettingsManager.Instance
                                                  .GetJapSetting(SettingKeys.HandelsrechtDetailgrad, WpSingleton.Instance.CurrentJahresabschluss)
                                                  .Value, out int context))
                {
                    _auditReportType = (AuditReportType) context;
                }
            }
        }

        /// <inheritdoc />
        public override void LoadPage ()
        {
            CheckSpaceAvailableForNextElements (this);
            // Only audits reach the title rebuild. The report type is read first because the
            // Unknown/Unset check below and BuildChapterTitle both depend on it.
            if (WpSingleton.Instance.CurrentJahresabschluss.IsPruefung)
            {
                CheckVoa ();
                if (_auditReportType != AuditReportType.Unknown
                    && _auditReportType != AuditReportType.Unset)
                {
                    var settingsManager = WpSettingsManager.Instance;
                    var value           = SettingKeys.DoubtfulPossiblyExpiry;
                    var enable          = false;
                    // enable can only become true inside this branch, which also replaces value.
                    // BuildChapterTitle therefore always receives the TextResources text, never
                    // the initial setting-key string. The prorogation group box is shown whenever
                    // the setting exists, even if the title is not rebuilt.
                    if (settingsManager.ExistsJapSetting (SettingKeys.PreProrogation, null))
                    {
                        value = TextResources.GetText (KeywordsKey.PROROGATION);
                        prorogationGroupBox.Visibility = Visibility.Visible;
                        // The stored value must parse as an integer equal to PRE_PROGORATION. For
                        // example, "0" matches, while an empty or non-numeric value leaves enable
                        // false.
                        if (int.TryParse (settingsManager.GetJapSetting (SettingKeys.PreProrogation,
                                                                      WpSingleton.Instance.CurrentJahresabschluss).Value, out var preProrogatonDays)
                            && preProrogatonDays == PappFruehsteGeschaeftsvorfaelle.PRE_PROGORATION)
                        {
                            // The title is rebuilt only when it already holds text, so an empty
                            // title stays empty.
                            if (!string.IsNullOrEmpty (chapterTitleTextBlock.Text))
                            {
                                enable = true;
                            }
                        }
                    }

                    if (enable)
                    {
                        chapterTitleTextBlock.Text = BuildChapterTitle (value);
                    }
                }
            }

            // Runs for every document type, after the audit branch, on each LoadPage call.
            AddEditTitleContextMenu (new RelayCommand (EditTitle), chapterTitleTextBlock);
        }

        /// <summary>
        /// Wählt die erste Unterschriftsoption aus, falls keine ausgewählt ist.
        /// </summary>
        private void EnsureSignatureOptionSelected ()
        {
            // Defaults to "without signature" only when neither option is checked; an existing
            // choice is kept.
            if (!withoutSignatureRadio.IsChecked && !withSignatureRadio.IsChecked)
            {
                withoutSignatureRadio.IsChecked = true;
            }
        }

        /// <inheritdoc />
        public override void InitPage ()
        {
            // Order matters here. InitForPruefung runs before InitForKleinstgesellschaft, so the
            // shared _editHeaderCommand goes to the chapter menu when both apply. The
            // type-specific texts, including hintTextBlock, are set before
            // CheckRTB_BesondereLeistungserbringung inserts the hint into the special-services
            // blocks.
            InitForPruefung ();
            InitForKleinstgesellschaft ();
            base.InitPage ();
            UpdateFontSizeOnAllComboBox (this);
            primaryInformationDisplay.Visibility = IsHintVisible ? Visibility.Visible : Visibility.Collapsed;
            secondaryInformationDisplay.Visibility = IsHintVisible ? Visibility.Visible : Visibility.Collapsed;
            CheckRTB_BesondereLeistungserbringung ();
            // Runs last, after the base initialisation, so a choice the base class has restored is
            // kept.
            EnsureSignatureOptionSelected ();
        }

        /// <inheritdoc />
        protected override void SetTextRTB (SynRichTextBoxResetable sRTB, bool onlyIfEmpty)
        {
            // The base fill comes first, so the text it sets is the text that then gets the hint,
            // the date values and the marker stripping.
            base.SetTextRTB (sRTB, onlyIfEmpty);
            CheckRTB_BesondereLeistungserbringung ();
            SetDocumentTypeWhenPrinting (sRTB);
        }

        /// <summary>
        /// Applies only to micro entities: it hides the conclusion, hint and supplement groups and
        /// shows the editable header instead. The header gets a default title only while it is
        /// empty, so a user-edited title survives later calls.
        /// </summary>
        private void InitForKleinstgesellschaft ()
        {
            if (WpSingleton.Instance.CurrentJahresabschluss.IsKleinst)
            {
                conclusionGroupBox.Visibility = Visibility.Collapsed;
                hintGroupBox.Visibility = Visibility.Collapsed;
                editHeaderGroupBox.Visibility = Visibility.Visible;
                if (string.IsNullOrEmpty (editableTitleTextBlock.Text))
                {
                    editableTitleTextBlock.Text = GetSubPageTitleString ();
                }
                supplementGroupBox.Visibility = Visibility.Collapsed;
                // The supplement box is reset because its group is hidden for micro entities.
                supplementRichText.Reset ();

                // Only enabled regions become moveable; disabled ones keep their current setting.
                foreach (var item in UIHelper.FindLogicalChildren<MoveableRegion> (this).Where (region => region.IsEnabled))
                {
                    item.IsMoveable = true;
                }

                if (_editHeaderCommand == null)
                {
                    _editHeaderCommand = new RelayCommand (EditEditableTitle);
                    editHeaderGroupBox.ContextMenu = new ContextMenu ();
                    var contextMenu = editHeaderGroupBox.ContextMenu.Items;

                    var menuItem = new MenuItem ();
                    menuItem.Header = "Überschrift bearbeiten";
                    menuItem.Command = _editHeaderCommand;
                    var index = contextMenu.Add (menuItem);
                }
            }
        }

        /// <summary>
        /// Applies only to audits. Each flag test below hides its region independently, so a
        /// combined value can hide several regions. For example, a value carrying both
        /// ReviewReportWithAppendix and ReviewReportRelated hides opinionGroupBox,
        /// furtherReportRegion and emphasisRegion.
        /// </summary>
        private void InitForPruefung ()
        {
            if (WpSingleton.Instance.CurrentJahresabschluss.IsPruefung)
            {
                if (_editHeaderCommand == null)
                {
                    _editHeaderCommand = new RelayCommand (EditChapterTitle);
                    chapterGroupBox.ContextMenu = new ContextMenu ();
                    var contextMenu = chapterGroupBox.ContextMenu.Items;

                    var menuItem = new MenuItem ();
                    menuItem.Header = "Überschrift bearbeiten";
                    menuItem.Command = _editHeaderCommand;
                    int index = contextMenu.Add (menuItem);
                }

                foreach (var item in UIHelper.FindLogicalChildren<MoveableRegion> (this).Where (region => region.IsEnabled))
                {
                    item.IsMoveable = true;
                }

                // Texts and visibility are changed only for a known report type. With Unknown or
                // Unset, the texts and regions keep their XAML or earlier values.
                if (_auditReportType != AuditReportType.Unknown
                    && _auditReportType != AuditReportType.Unset)
                {
                    // Set on every InitPage for a known type, so a title edited through the menu
                    // is overwritten by the stored or default title the next time the page is
                    // initialised.
                    editableTitleTextBlock.Text    = GetSubPageTitleString ();
                    opinionTextBlock.Text          = GetOpinionText ();
                    hintTextBlock.Text             = GetHintText ();
                    opinionHeaderTextBlock.Text    = GetOpinionHeaderText ();
                    legalRequirementsTextBlock.Text = GetLegalRequirementsHeaderText ();
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendix))
                    {
                        opinionGroupBox.Visibility = Visibility.Collapsed;
                        furtherReportRegion.Visibility = Visibility.Collapsed;
                    }
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixEAP))
                    {
                        basisRegion.Visibility = Visibility.Collapsed;
                    }
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendix))
                    {
                        responsibilityRegion.Visibility = Visibility.Collapsed;
                    }
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendixEAP))
                    {
                        auditorResponsibilityRegion.Visibility = Visibility.Collapsed;
                    }
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixRelated))
                    {
                        otherInformationRegion.Visibility = Visibility.Collapsed;
                    }
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportRelated))
                    {
                        emphasisRegion.Visibility = Visibility.Collapsed;
                    }
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendixRelated))
                    {
                        managementReportRegion.Visibility = Visibility.Collapsed;
                    }
                    var wpSettingsManager = WpSettingsManager.Instance;
                    if (_auditReportType.HasFlag (AuditReportType.PartialReportWithAppendix))
                    {
                        engagementRegion.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Liefert die den Untertitel für den BV anhand des Berichtstyp
        /// </summary>
        /// <returns>Text des Untertitels</returns>
        public string GetSubPageTitleString ()
        {
            // A stored title takes precedence: for micro entities and audits it looks up the first
            // document value of the main number document of the current year-end with this
            // chapter's persistence id and the "AuditReportTypes" context. The database context is
            // disposed when the block ends. A null year-end, or an absent or empty stored value,
            // falls back to the flag-based default.
            if (WpSingleton.Instance.CurrentJahresabschluss != null)
            {
                if (WpSingleton.Instance.CurrentJahresabschluss.IsKleinst
                    || WpSingleton.Instance.CurrentJahresabschluss.IsPruefung)
                {
                    using var context = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
                    var wpDocumentValue = context
                                         .WpDocumentValues
                                         .FirstOrDefault(i => i.WpDocument.WpDefaultDocumentId ==
                                                              WpDefaultDocumentGuid.ZahlenmodulHauptteil
                                                           && i.WpDocument.JahresabschlussId ==
                                                              WpSingleton.Instance.CurrentJahresabschluss.Id
                                                           && i.PersistenceId == WiedergabeBestaetigungsvermerkConstants.PersistenceId
                                                           && i.ContextId == "AuditReportTypes");
                    if (wpDocumentValue != null && !string.IsNullOrEmpty (wpDocumentValue.ControlValue))
                    {
                        return wpDocumentValue.ControlValue;
                    }
                }
            }

            // The fallback depends on a single flag: the with-appendix text when
            // ReviewReportWithAppendix is set, and the without-appendix text in every other case,
            // including Unknown.
            if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendix))
            {
                return WiedergabeBestaetigungsvermerkConstants.WithAppendix;
            }

            return WiedergabeBestaetigungsvermerkConstants.WithoutAppendix;
        }

        /// <summary>
        /// Liefert den Text des Prüfungsurteils anhand des Berichtstyps.
        /// </summary>
        /// <returns>Text der dargestellt wird</returns>
        private string GetOpinionText()
        {
            // The else-if chain lets the first matching flag decide, in the order
            // ReviewReportWithAppendix, ReviewReportWithAppendixEAP, ReviewReportWithoutAppendix.
            // A value carrying none of them yields an empty string. Example: a value with
            // ReviewReportWithoutAppendix and ReviewReportWithoutAppendixEAP yields only the
            // single parenthetical text.
            StringBuilder updatedString = new StringBuilder();

            if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendix))
            {
                updatedString.Append("Am 7. Oktober 2019 wurde das \"Gesetz zur Umsetzung der Zweiten Aktionärsrechterichtlinie (ARUG II)\"");
                updatedString.Append("im Bundesgesetzblatt (BGBl. I 2637) verkündet. Nach Maßgabe der §§ 134a bis 134e des Aktiengesetzes");
                updatedString.Append("(AktG), die mit dem vorgenannten Gesetz in Kraft treten, haben börsennotierte Gesellschaften");
                updatedString.Append("jährlich einen Vergütungsbericht sowie - erstmals für das nach dem 31. Dezember 2020 beginnende Geschäftsjahr - auch einen 1 schlagen. Auch wenn unsere Prüfungspflicht gemäß");
                updatedString.Append("1 § 162 Abs. 3 Satz 3 AktG faktisch erst für das nach dem 31. Dezember 2021 beginnende Geschäftsjahr eingreift, haben wir den Vergütungsbericht beider");
                updatedString.Append("2019 und 2020 weder geprüft noch mit vermerkt. ");
            }
            else if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixEAP))
            {
                updatedString.Append("§ 1 Abs. 24 EGVuBGG   ");
                // Inside the EAP branch, the related flag adds a second sentence after the fixed
                // opening.
                if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixRelated))
                {
                    updatedString.Append("Die Geschäftsführer der Gesellschaft sind verantwortlich für die Aufstellung eines Vergütungsberichts, der gemäß § 162 Absatz 4 Satz 1 AktG alle Angaben nach § 162 Absatz 1 und 2 AktG enthält.");
                }
            }
            else if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendix))
            {
                if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendixEAP)
                    || _auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendixRelated))
                {
                    updatedString.Append(" (bei Prüfungen kleiner Kapitalgesellschaften, die nicht gemäß § 316 Abs. 1 Satz 2 HGB prüfungspflichtig sind, bzw. bei prüfungspflichtigen Betrieben gewerblicher Art im Sinne des §18 Kommunalprüfungsordnung NiedersachsenIstJahresabschluss ohne Rechtsgrundlage.)");
                }
                else
                {
                    // In the plain without-appendix case, the introduction is added only for the
                    // related or partial-with-appendix flags. The fixed clause after it is always
                    // added in this case.
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportRelated)
                        || _auditReportType.HasFlag (AuditReportType.PartialReportWithAppendix))
                    {
                        updatedString.Append(WiedergabeBestaetigungsvermerkConstants.OpinionIntroduction);
                    }
                    updatedString.Append(", sofern wir eine Prüfung nach § 316 Abs. 1 HGB durchzuführen gehabt hätten");
                    // The reference passage is framed by the opening and closing constants. Inside
                    // it, the with-appendix-only flag chooses one reference; otherwise the related
                    // reference is optional and the without-appendix reference is always added.
                    if (IsSpecification (_auditReportType, AuditReportType.PartialReportWithoutAppendix))
                    {
                        updatedString.Append(WiedergabeBestaetigungsvermerkConstants.ReferenceOpening);
                        if (_auditReportType.HasFlag (AuditReportType.PartialReportWithAppendixOnly))
                        {
                            updatedString.Append(WiedergabeBestaetigungsvermerkConstants.OpinionReferenceWithAppendix);
                        }
                        else
                        {
                            if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixRelated))
                            {
                                updatedString.Append(WiedergabeBestaetigungsvermerkConstants.OpinionReferenceRelated);
                            }
                            updatedString.Append(WiedergabeBestaetigungsvermerkConstants.ReferenceWithoutAppendix);
                        }
                        updatedString.Append(WiedergabeBestaetigungsvermerkConstants.ReferenceClosing);
                    }
                }
            }

            return updatedString.ToString();
        }

        /// <summary>
        /// Liefert den Hinweistext anhand des Berichtstyps.
        /// </summary>
        /// <returns>Text der dargestellt wird</returns>
        private string GetHintText()
        {
            // Follows the same flag order as GetOpinionText, so the hint and the opinion come from
            // the same branch. A value without any of the three leading flags gives an empty hint,
            // which InsertHintText then writes between the marks.
            StringBuilder updatedString = new StringBuilder();

            if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendix))
            {
                updatedString.Append("Zu A.1 Kapitel B.1 Punkt 1) ");
            }
            else if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixEAP))
            {
                updatedString.Append("Zu A.1 Kapitel B.2 a) und b) ");
                // Inside the EAP branch, exactly one of these two continuations is added,
                // depending on the related flag.
                if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixRelated))
                {
                    updatedString.Append("und Nummer 2a) bzw. 3 (Themenspezifische IDW PS 821 nF) ");
                }
                else
                {
                    updatedString.Append("sowie zu A.2b Kapitel B.1 Punkt 1) ");
                }
            }
            else if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendix))
            {
                if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendixEAP)
                    || _auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendixRelated))
                {
                    updatedString.Append("  Zu A.1 Kapitel B.2 a) und b) ");
                }
                else
                {
                    updatedString.Append("sowie zu Anlage 2 zum Gesetz zur Verbesserung der Durchsetzung von Verantwortung in Unternehmen (Gesellschaftsrechtliche Mittelstandsrichtlinie-Umsetzungsgesetz – MiStraUG) ");
                    // The middle reference is optional, but the quality-standard reference after
                    // it is always added in this branch.
                    if (_auditReportType.HasFlag (AuditReportType.ReviewReportRelated)
                        || _auditReportType.HasFlag (AuditReportType.PartialReportWithAppendix))
                    {
                        updatedString.Append("und Nummer 3 a) bzw. 4 (Themenspezifische IDW PS 821 nF) ");
                    }
                    updatedString.Append("sowie zu § 23 Abs. 3 Satz 2 Nr. 2 IDW Qualitätssicherungsstandard: Anforderungen an die Qualitätssicherung in der Wirtschaftsprüferpraxis (IDW QS 1) ");
                    // The reference block is built as in GetOpinionText, but with hint-specific
                    // wording for the with-appendix-only case.
                    if (IsSpecification (_auditReportType, AuditReportType.PartialReportWithoutAppendix))
                    {
                        updatedString.Append(WiedergabeBestaetigungsvermerkConstants.ReferenceOpening);
                        if (_auditReportType.HasFlag (AuditReportType.PartialReportWithAppendixOnly))
                        {
                            updatedString.Append("Punkte 1) bis 6) ");
                        }
                        else
                        {
                            updatedString.Append(WiedergabeBestaetigungsvermerkConstants.HintReferenceWithoutAppendix);
                            if (_auditReportType.HasFlag (AuditReportType.ReviewReportWithAppendixRelated))
                            {
                                updatedString.Append("und Nummer 3 a) bzw. 4 (Themenspezifische IDW PS 821 nF) ");
                            }
                            updatedString.Append(WiedergabeBestaetigungsvermerkConstants.ReferenceWithoutAppendix);
                        }
                        updatedString.Append(WiedergabeBestaetigungsvermerkConstants.ReferenceClosing);
                    }
                }
            }

            return updatedString.ToString();
        }

        /// <summary>
        /// Liefert die Überschrift des Prüfungsurteils anhand des Berichtstyps.
        /// </summary>
        /// <returns>Text der dargestellt wird</returns>
        private string GetOpinionHeaderText()
        {
            // Starts from the header constant. The legal suffix is added only when
            // ReviewReportWithAppendix is set and ReviewReportWithoutAppendix is not; every other
            // combination returns the bare header.
            StringBuilder updatedString = new StringBuilder(WiedergabeBestaetigungsvermerkConstants.OpinionHeader);

            if (IsSpecification (_auditReportType, AuditReportType.ReviewReportWithAppendix))
            {
                if (!_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendix))
                {
                    updatedString.Append("gem. § 322 HGB ");
                }
            }

            return updatedString.ToString();
        }

        /// <summary>
        /// Liefert die Überschrift der sonstigen gesetzlichen Anforderungen anhand des Berichtstyps.
        /// </summary>
        /// <returns>Text der dargestellt wird</returns>
        private string GetLegalRequirementsHeaderText()
        {
            // Uses the same suffix rule as GetOpinionHeaderText, applied to the legal-requirements
            // header.
            StringBuilder updatedString = new StringBuilder(WiedergabeBestaetigungsvermerkConstants.LegalRequirementsHeader);

            if (IsSpecification (_auditReportType, AuditReportType.ReviewReportWithAppendix))
            {
                if (!_auditReportType.HasFlag (AuditReportType.ReviewReportWithoutAppendix))
                {
                    updatedString.Append("gem. § 322 HGB ");
                }
            }

            return updatedString.ToString();
        }

        /// <summary>
        /// Setzt die Kapitelüberschrift aus der Bezeichnung und dem Berichtstyp zusammen.
        /// </summary>
        /// <param name="label"></param>
        /// <returns>Text der dargestellt wird</returns>
        private string BuildChapterTitle(string label)
        {
            // Joins the prefix, then the label (skipped when null or empty), then a space, then
            // the legal suffix. Unlike the header methods, the suffix depends only on
            // ReviewReportWithAppendix and is added even when ReviewReportWithoutAppendix is also
            // set.
            StringBuilder updatedString = new StringBuilder(WiedergabeBestaetigungsvermerkConstants.ChapterTitlePrefix);
            if (!string.IsNullOrEmpty(label))
            {
                updatedString.Append(label);
            }

            updatedString.Append(" ");
            if (IsSpecification (_auditReportType, AuditReportType.ReviewReportWithAppendix))
            {
                updatedString.Append("gem. § 322 HGB ");
            }

            return updatedString.ToString();
        }

        /// <inheritdoc />
        public override void PrePrint ()
        {
            // The signature and date boxes are updated before the base pre-print step, so it works
            // with their current content.
            signatureRichText.UpdateRTB();
            dateRichText.UpdateRTB();
            base.PrePrint();
            SetOverlayForDeactivatedElements (this);
            // Audits get the hint and date values again here, so edits made since InitPage are
            // included in the print.
            if (WpSingleton.Instance.CurrentJahresabschluss.IsPruefung)
            {
                CheckRTB_BesondereLeistungserbringung();
            }
            // Only enabled rich text boxes are searched, and only runs that sit inside a Section
            // are marked. A run containing the print-A keyword directly in a paragraph of the
            // document is not changed.
            var richTextBoxRessetables = UIHelper.FindLogicalChildren<SynRichTextBoxResetable> (this)
                                                 .Where (richTextBox => richTextBox.IsEnabled);

            if (richTextBoxRessetables is not null)
            {
                foreach (var richTextBoxResetable in richTextBoxRessetables)
                {
                    if (richTextBoxResetable.Document is not null)
                    {
                        var sections = UIHelper.FindLogicalChildren<Section> (richTextBoxResetable.Document);

                        if (sections is not null)
                        {
                            foreach (var section in sections)
                            {
                                IEnumerable<Run> results = UIHelper.FindLogicalChildren<Run> (section).Where (run => run.Text.Contains (KeywordsKey.NUR_DRUCK_A));
                                foreach (var result in results)
                                {
                                    result.SetPrintType (PrintType.AsPageAOnly);
                                }
                            }
                        }
                    }
                }
            }

            // An unsigned year-end prints the signature box only on page B; a signed one leaves
            // its print type as set before.
            if (!WpSingleton.Instance.CurrentJahresabschluss.IsUnterzeichnet)
            {
                signatureRichText.SetPrintType (PrintType.AsPageBOnly);
            }
        }

        /// <inheritdoc />
        public override void SavePage ()
        {
            // For audits, every save writes "True" (bool.ToString) to the setting read with a null
            // context, then persists all settings. Other document types save nothing here.
            if (WpSingleton.Instance.CurrentJahresabschluss.IsPruefung)
            {
                var settings = WpSettingsManager.Instance.GetSetting (SettingKeys.NichtRelevanteVorgaenge, null);
                bool nichtRelevanteVorgaenge = true;
                settings.Value = nichtRelevanteVorgaenge.ToString ();
                WpSettingsManager.Instance.SaveAll ();
            }
        }

        /// <inheritdoc />
        public override bool IsQuestionPrinted (SynGroupBox sgb)
        {
            // Audits never print the questions of any group box; all other types follow the base
            // rule.
            if (WpSingleton.Instance.CurrentJahresabschluss.IsPruefung)
            {
                return false;
            }
            return base.IsQuestionPrinted (sgb);
        }

        private void EditEditableTitle ()
        {
            EditTitleText (editableTitleTextBlock);
        }

        private void EditChapterTitle ()
        {
            EditTitleText (chapterTitleTextBlock);
        }

        /// <summary>
        /// An empty or null result from the edit window, such as a cancelled edit, leaves both the
        /// title and IsHintVisible unchanged.
        /// </summary>
        private void EditTitleText (TextBlock textBlock)
        {
            var currentTitle = textBlock.Text;
            var newTitle = UserDefinedPage.EditFreeTextWindow.ShowWindow (currentTitle);
            if (string.IsNullOrEmpty (newTitle))
            {
                return;
            }
            IsHintVisible = true;
            textBlock.Text = newTitle;
        }

        /// <summary>
        /// Warns only when the value turns true; turning false shows nothing, and the OK result is
        /// not used.
        /// </summary>
        private void Unterschrift_ValueChanged (object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (e.NewValue)
            {
                var result = MinoTia.SynMessageBox.Show (
                    "Möglicherweise haben Sie die auf der Seite gelb unterlegten Änderungen nicht übernommen.",
                    "Hinweis für gelb unterlegte Änderungen",
                    SynMessageBoxButtons.OK,
                    SynMessageBoxIcons.Warning);
            }
        }

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// Whether the given report type carries the flag of the specification.
        /// </summary>
        private static bool IsSpecification(AuditReportType auditReportType, AuditReportType specification)
        {
            // HasFlag needs every bit of specification to be set in auditReportType, so a
            // specification made of several bits matches only when all of them are present.
            return auditReportType.HasFlag(specification);
        }

        /// <summary>
        /// The page breaks of this product are set when the printer lays out the pages.
        /// </summary>
        private static void CheckSpaceAvailableForNextElements(WpBasicPage page)
        {
        }

        /// <summary>
        /// This product draws no overlay over disabled elements.
        /// </summary>
        private static void SetOverlayForDeactivatedElements(WpBasicPage page)
        {
        }

        /// <summary>
        /// The combo boxes keep the font size their style gives them.
        /// </summary>
        private static void UpdateFontSizeOnAllComboBox(WpBasicPage page)
        {
        }

        #endregion
    }

    /// <summary>
    /// The start and end marks of a placeholder passage (the marks the print XML strips, see
    /// MusterberichtSubBasicPage.OnPrintingXmlCreated).
    /// </summary>
    internal static class RegExPaceHolder
    {
        /// <summary>
        /// InsertHintText keeps both marks in the text around the inserted hint, so a later pass
        /// can find the passage again. Only the prefix's length matters for where the hint starts.
        /// </summary>
        public const string ReplacePrefix = "FF0000";
        public const string ReplacePostfix = "FF0FFF";
    }

    /// <summary>
    /// Keywords of the audit opinion texts and names of its text boxes.
    /// </summary>
    internal static class KeywordsKey
    {
        /// <summary>
        /// Compared with the Name of the rich text box in SetDocumentTypeWhenPrinting.
        /// </summary>
        public const string MBILG_RICHTEXTBOX = "MBILG_RICHTEXTBOX";
        public const string HINWEIS_EINFUEGEN = "HINWEIS_EINFUEGEN";
        /// <summary>
        /// STICHTAG occurs inside VORJAHRESSTICHTAG, which is why ReplaceDatePlaceholders handles
        /// the previous-year keyword first.
        /// </summary>
        public const string STICHTAG = "STICHTAG";
        public const string STICHTAG_FORMAT = "STICHTAG_FORMAT";
        public const string VORJAHRESSTICHTAG = "VORJAHRESSTICHTAG";
        public const string VORJAHRESSTICHTAG_FORMAT = "VORJAHRESSTICHTAG_FORMAT";
        public const string GESCHAEFTSJAHR = "GESCHAEFTSJAHR";
        public const string GESCHAEFTSJAHR_FORMAT = "GESCHAEFTSJAHR_FORMAT";
        public const string PROROGATION = "PROROGATION";
        /// <summary>
        /// PrePrint marks every run inside a Section whose text contains this keyword for printing
        /// on page A only.
        /// </summary>
        public const string NUR_DRUCK_A = "NUR_DRUCK_A";
        /// <summary>
        /// A run containing either expiry keyword is removed from the first paragraph of the MBilG
        /// box while _keepExpiryMarkers is false.
        /// </summary>
        public const string POSSIBLY_EXPIRY = "POSSIBLY_EXPIRY";
        public const string DOUBTFUL_POSSIBLY_EXIPRY = "DOUBTFUL_POSSIBLY_EXIPRY";
    }

    /// <summary>
    /// Names of the year-end settings the audit opinion chapter reads and writes.
    /// </summary>
    internal static class SettingKeys
    {
        /// <summary>
        /// Read by CheckVoa; its integer value becomes the report type.
        /// </summary>
        public const string HandelsrechtDetailgrad = "HandelsrechtDetailgrad";
        /// <summary>
        /// Only the starting label in LoadPage; it is replaced before it can reach
        /// BuildChapterTitle.
        /// </summary>
        public const string DoubtfulPossiblyExpiry = "DoubtfulPossiblyExpiry";
        /// <summary>
        /// Its existence shows the prorogation group box, and its value decides whether the chapter
        /// title is rebuilt.
        /// </summary>
        public const string PreProrogation = "PreProrogation";
        /// <summary>
        /// Written as "True" by SavePage for audits.
        /// </summary>
        public const string NichtRelevanteVorgaenge = "NichtRelevanteVorgaenge";
    }

    /// <summary>
    /// The day counts the audit opinion page compares the stored prorogation setting with.
    /// </summary>
    internal static class PappFruehsteGeschaeftsvorfaelle
    {
        /// <summary>No day count of this product is known for it; nothing here stores the setting.</summary>
        public const int PRE_PROGORATION = 0;
    }

    /// <summary>
    /// The texts of the audit opinion by keyword; they are not part of this build.
    /// </summary>
    internal static class TextResources
    {
        /// <summary>
        /// LoadPage reaches this only when the PreProrogation setting exists for an audit of a
        /// known report type.
        /// </summary>
        public static string GetText(string keyword)
        {
            throw new NotSupportedException("The audit opinion texts are not part of this build.");
        }
    }

    /// <summary>
    /// The audit opinion wording (titles, introduction and reference passages); it is not part
    /// of this build, so each text fails when read.
    /// </summary>
    internal static class WiedergabeBestaetigungsvermerkConstants
    {
        /// <summary>
        /// Declared to return string so that each property below can be written as an expression
        /// body that throws when read.
        /// </summary>
        private static string Missing()
        {
            throw new NotSupportedException("The audit opinion texts are not part of this build.");
        }

        /// <summary>
        /// Used in the database filter of GetSubPageTitleString. The getter is evaluated when that
        /// query is built, before any stored title can be returned.
        /// </summary>
        public static string PersistenceId => Missing();
        public static string WithAppendix => Missing();
        public static string WithoutAppendix => Missing();
        public static string OpinionIntroduction => Missing();
        public static string ReferenceOpening => Missing();
        public static string OpinionReferenceWithAppendix => Missing();
        public static string OpinionReferenceRelated => Missing();
        public static string ReferenceWithoutAppendix => Missing();
        public static string ReferenceClosing => Missing();
        public static string HintReferenceWithoutAppendix => Missing();
        public static string OpinionHeader => Missing();
        public static string LegalRequirementsHeader => Missing();
        public static string ChapterTitlePrefix => Missing();
    }
}
