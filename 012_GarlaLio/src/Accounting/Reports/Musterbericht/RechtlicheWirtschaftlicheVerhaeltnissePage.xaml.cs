/*
 * Drives one chapter page of a report form, where radio-style check boxes show, hide, enable or
 * prefill rich text boxes, and some choices also write or remove year-end settings and
 * attachments. InitPage replays the saved check states to restore the listing, prior-year,
 * condition and print-portion views, then LoadPage brings the tabular-overview choice into line
 * with whether an attachment exists. Change handlers pass through shared helpers
 * (cbPanelDaten_ValueChanged, VorjahrPanelUpdate) that reset texts with SetTextRTB. The static
 * classes below hold the setting names and the print language, and give WpSettingsManager
 * extension methods scoped to the current year-end plus removal of an attachment by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using GarlaLio.WpSettings;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaktionslogik für RechtlicheWirtschaftlicheVerhaeltnissePage.xaml
    /// </summary>
    public partial class RechtlicheWirtschaftlicheVerhaeltnissePage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// Passes the chapter name and 3 to the base page, then shows the one listing text box that
        /// matches the print language; any other value, including null, leaves all three as the
        /// XAML sets them.
        /// </summary>
        public RechtlicheWirtschaftlicheVerhaeltnissePage()
            : base("RechtlicheWirtschaftlicheVerhaeltnisse", 3)
        {
            InitializeComponent();
            // Points the XAML bindings at the page's own properties.
            DataContext = this;
            var mod = WpScriptManager.PrintLanguage;
            switch (mod)
            {
                case WpScriptManager.ENGLISH:
                    ListingTextBox.Visibility = Visibility.Visible;
                    break;
                case WpScriptManager.FRENCH:
                    ListingAltTextBox.Visibility = Visibility.Visible;
                    break;
                case WpScriptManager.ITALIAN:
                    ListingDetailTextBox.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Base setup runs first so the controls hold their saved states before the update methods
        /// read IsChecked from them.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            GesetzlicheVertreterZahlBestimmenUpdate();
            VorjahrUpdate();
            BedingungUpdate();
            PortionsUpdate();
        }

        public override void LoadPage()
        {
            base.LoadPage();
            // The tabular-overview check runs on load, after InitPage, so it sees the restored
            // check boxes and the current attachment list.
            InitTitle(new DelegateCommand(EditTitle), Title);
            TabellarischeUebersichtUpdate();
        }

        /// <summary>
        /// Keeps the tabular-overview choice in step with the attachment. With an attachment
        /// present, Yes checked and a PrintTitle setting with an id, nothing changes and nothing is
        /// saved. If any of those three is missing, Yes is forced and PrintTitle set to "True".
        /// With no attachment but Yes checked, No is forced and the setting removed.
        /// </summary>
        private void TabellarischeUebersichtUpdate()
        {
            string name = WpIds.RechtlicheWirtschaftlicheVerhaeltnisse;
            WpSettingsManager settingsManager = WpSettingsManager.Instance;
            bool bUpdate = false;
            if (MainWindow.FindAttachment(name) != null)
            {
                if (!(TabularOverviewYesCheckBox.IsChecked
                    && settingsManager.ExistsJapSetting(WpIds.PrintTitle)
                    && settingsManager.GetSettingId(WpIds.PrintTitle).HasValue))
                {
                    TabularOverviewYesCheckBox.IsChecked = true;
                    settingsManager.GetJapSetting(WpIds.PrintTitle);
                    settingsManager.GetJapSetting(WpIds.PrintTitle).Value = true.ToString();
                    // Runs a layout pass so the group box reflects the check change made in code.
                    CheckListGroupBox.UpdateLayout();
                    bUpdate = true;
                }
            }
            else if (TabularOverviewYesCheckBox.IsChecked)
            {
                TabularOverviewNoCheckBox.IsChecked = true;
                settingsManager.RemoveSetting(WpIds.PrintTitle);
                CheckListGroupBox.UpdateLayout();
                bUpdate = true;
            }
            // Saves only when one of the branches above changed something.
            if (bUpdate)
            {
                settingsManager.Update();
                settingsManager.SaveAll();
            }
        }

        /// <summary>
        /// Yes stores PrintTitle as "True". Any other state deletes the chapter's attachment from
        /// the database and removes the setting. Every call then saves, rebuilds the menu and
        /// resets the overview text.
        /// </summary>
        private void TabellarischeUebersicht_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            string strSettingName = WpIds.RechtlicheWirtschaftlicheVerhaeltnisse;
            WpSettingsManager settingsManager = WpSettingsManager.Instance;
            if (TabularOverviewYesCheckBox.IsChecked)
            {
                // The attachment is only looked up; no attachment is created here.
                MainWindow.FindAttachment(strSettingName);
                settingsManager.GetJapSetting(WpIds.PrintTitle);
                settingsManager.GetJapSetting(WpIds.PrintTitle).Value = true.ToString();
            }
            else
            {
                GenericAttachmentManager genericAttachment = AttachmentDialogHelper.GenericAttachmentManager;
                genericAttachment.RemoveAttachment(strSettingName);
                settingsManager.RemoveSetting(WpIds.PrintTitle);
            }
            settingsManager.Update();
            settingsManager.SaveAll();
            MainWindow.Instance.RefreshMenu();
            SetTextRTB(TabularOverviewTextBox, true);
        }

        private void cbAenderungenImBerichtsjahrJa_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            ListInfoUpdate(ChangesInYearYesCheckBox, ChangesInYearYesTextBox);
        }

        private void cbAenderungenImBerichtsjahrNein_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            ListInfoUpdate(ChangesInYearNoCheckBox, ChangesInYearNoTextBox);
        }

        /// <summary>
        /// Acts only on the box that became checked, so unchecking leaves the text as typed.
        /// </summary>
        private void ListInfoUpdate(SynRadioCheckBox synCheckBox, SynRichTextBoxResetable textBox)
        {
            if (synCheckBox.IsChecked)
            {
                SetTextRTB(textBox, true);
            }
        }


        #region Auflistung

        /// <summary>
        /// Replays the listing choice when the page opens: each checked box in the options group
        /// goes through cbPanelDaten_ValueChanged. If any was checked, the first text box is then
        /// enabled and shown even when StackPanelsUpdate had collapsed it. With No checked, for
        /// example, both listing boxes end up visible.
        /// </summary>
        private void GesetzlicheVertreterZahlBestimmenUpdate()
        {
            IEnumerable<SynRadioCheckBox> enumSynCheckBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(ListingOptionsGroupBox);
            if (enumSynCheckBox != null)
            {
                bool bShowSame = false;
                foreach (SynRadioCheckBox synCheckBox in enumSynCheckBox)
                {
                    if (synCheckBox.IsChecked)
                    {
                        bShowSame = true;
                        cbPanelDaten_ValueChanged(synCheckBox);
                    }
                }

                if (bShowSame)
                {
                    ListingFirstTextBox.IsEnabled = true;
                    ListingFirstTextBox.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Applies the panel state for the clicked box, then keeps the AVersionTitelListViewUsed
        /// setting present exactly while No is checked. The setting is removed when No is cleared
        /// and requested when No is checked. Only such a change saves, refreshes the menu and
        /// resets both listing texts. Marking the event handled stops it from reaching parent
        /// handlers.
        /// </summary>
        private void cbAuflistung_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            cbPanelDaten_ValueChanged(sender);
            WpSettingsManager settingsManager = WpSettingsManager.Instance;
            bool bAVersionTitelListViewUsed = settingsManager.ExistsJapSetting(WpIds.AVersionTitelListViewUsed);
            bool bUpdate = false;
            if (bAVersionTitelListViewUsed)
            {
                if (!ListingNoCheckBox.IsChecked)
                {
                    settingsManager.RemoveSetting(WpIds.AVersionTitelListViewUsed);
                    bUpdate = true;
                }
            }
            else if (ListingNoCheckBox.IsChecked)
            {
                MainWindow.FindAttachment(WpIds.BerichtArtGeleichesGliederungsschema);
                settingsManager.GetJapSetting(WpIds.AVersionTitelListViewUsed);
                bUpdate = true;
            }
            if (bUpdate)
            {
                settingsManager.SaveAll();
                MainWindow.Instance.RefreshMenu();
                SetTextRTB(ListingFirstTextBox, true);
                SetTextRTB(ListingSecondTextBox, true);
            }
            PortionsUpdate();
            UpdateLayout();
            e.Handled = true;
        }

        private void PortionsUpdate()
        {
            // && binds before ||, so this reads: Not-applicable checked, or none of the three
            // checked. With Yes or No checked alone, the region gets Portion.
            if (ListingNotApplicableCheckBox.IsChecked || !ListingNoCheckBox.IsChecked && !ListingYesCheckBox.IsChecked && !ListingNotApplicableCheckBox.IsChecked)
            {
                WpProperties.SetPrintType(PrintTypeRegion, PrintType.SelectPortion);
            }
            else
            {
                WpProperties.SetPrintType(PrintTypeRegion, PrintType.Portion);
            }
        }

        /// <summary>
        /// The sender must be a SynRadioCheckBox, since the cast result is used without a null
        /// check. A checked Not-applicable box initialises both listing texts, any other checked
        /// box applies their defaults, and an unchecked box disables both.
        /// </summary>
        private void cbPanelDaten_ValueChanged(object sender)
        {
            SynRadioCheckBox cb = sender as SynRadioCheckBox;
            StackPanelsUpdate(cb);
            if (cb.IsChecked)
            {
                if (cb.IsEqual(ListingNotApplicableCheckBox))
                {
                    InitializeRichTextBox(ListingFirstTextBox);
                    InitializeRichTextBox(ListingSecondTextBox);
                }
                else
                {
                    ApplyRichTextBoxDefaults(ListingFirstTextBox);
                    ApplyRichTextBoxDefaults(ListingSecondTextBox);
                }
            }
            else
            {
                ListingFirstTextBox.IsEnabled = false;
                ListingSecondTextBox.IsEnabled = false;
            }
        }

        /// <summary>
        /// Visibility follows which box this is, not whether it is checked. Yes shows only the
        /// first text box, No only the second, and any other box collapses both unless it is a
        /// checked Not-applicable box, which shows both.
        /// </summary>
        private void StackPanelsUpdate(SynRadioCheckBox synRadioCheckBox)
        {
            ListingFirstTextBox.Visibility = synRadioCheckBox.IsEqual(ListingYesCheckBox)
                ? Visibility.Visible : Visibility.Collapsed;
            ListingSecondTextBox.Visibility = synRadioCheckBox.IsEqual(ListingNoCheckBox)
                ? Visibility.Visible : Visibility.Collapsed;
            if (synRadioCheckBox.IsEqual(ListingNotApplicableCheckBox) && synRadioCheckBox.IsChecked)
            {
                ListingFirstTextBox.Visibility = Visibility.Visible;
                ListingSecondTextBox.Visibility = Visibility.Visible;
            }
        }
        #endregion Auflistung

        #region Vorjahr

        /// <summary>
        /// Same replay as for the listing group. Afterwards the reviewed and follow-up boxes follow
        /// their own check state, while the not-reviewed box keeps what VorjahrTextBoxenUpdate set
        /// for it.
        /// </summary>
        private void VorjahrUpdate()
        {
            IEnumerable<SynRadioCheckBox> enumSynCheckBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(PriorYearCheckGroupBox);
            if (enumSynCheckBox != null)
            {
                bool bShowSame = false;
                foreach (SynRadioCheckBox synCheckBox in enumSynCheckBox)
                {
                    if (synCheckBox.IsChecked)
                    {
                        bShowSame = true;
                        VorjahrPanelUpdate(synCheckBox);
                    }
                }

                if (bShowSame)
                {
                    PriorYearReviewedTextBox.Visibility = PriorYearReviewedCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    FollowUpTextBox.Visibility = FollowUpCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        private void cbVorjahrNichtGeprueft_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            VorjahrPanelUpdate(sender);
            e.Handled = true;
        }

        private void cbVorjahrGeprueft_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            VorjahrPanelUpdate(sender);
            e.Handled = true;
        }

        private void cbFolgepruefung_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            VorjahrPanelUpdate(sender);
            e.Handled = true;
        }

        /// <summary>
        /// Only a checked box changes anything. Its text box is shown and the other two collapsed,
        /// then only its own text box is filled, and only if empty. The layout pass runs on every
        /// call.
        /// </summary>
        private void VorjahrPanelUpdate(object sender)
        {
            SynRadioCheckBox cb = sender as SynRadioCheckBox;
            if (cb.IsChecked)
            {
                VorjahrTextBoxenUpdate(cb);
                TextboxUpdate(cb, PriorYearNotReviewedCheckBox, PriorYearNotReviewedTextBox);
                TextboxUpdate(cb, PriorYearReviewedCheckBox, PriorYearReviewedTextBox);
                TextboxUpdate(cb, FollowUpCheckBox, FollowUpTextBox);
            }
            UpdateLayout();
        }

        private void TextboxUpdate(SynRadioCheckBox synRadioCheckBox, SynRadioCheckBox synRadioCheckBoxGroup
            , SynRichTextBoxResetable synRichTextBox)
        {
            // Filling only an empty box of the matching group keeps text the user already typed.
            if (synRadioCheckBox.IsEqual(synRadioCheckBoxGroup))
            {
                if (synRichTextBox.IsEmpty())
                {
                    SetTextRTB(synRichTextBox, true);
                }
            }
        }

        private void VorjahrTextBoxenUpdate(SynRadioCheckBox synRadioCheckBox)
        {
            PriorYearNotReviewedTextBox.Visibility = synRadioCheckBox.IsEqual(PriorYearNotReviewedCheckBox)
                ? Visibility.Visible : Visibility.Collapsed;
            PriorYearReviewedTextBox.Visibility = synRadioCheckBox.IsEqual(PriorYearReviewedCheckBox)
                ? Visibility.Visible : Visibility.Collapsed;
            FollowUpTextBox.Visibility = synRadioCheckBox.IsEqual(FollowUpCheckBox)
                ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion Vorjahr

        private void BedingungUpdate()
        {
            // Compared with true because the property is nullable; null and false both collapse
            // the condition lines.
            if (ShowCondition == true)
            {
                ConditionHeaderTextBlock.Visibility = Visibility.Visible;
                ConditionValueTextBlock.Visibility = Visibility.Visible;
                return;
            }
            ConditionHeaderTextBlock.Visibility = Visibility.Collapsed;
            ConditionValueTextBlock.Visibility = Visibility.Collapsed;
        }

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// Whether the report shows the condition of the engagement; nothing in this product sets it.
        /// </summary>
        private bool? ShowCondition { get; set; }

        #endregion
    }

    /// <summary>
    /// The print language of the report, which picks the listing text box; nothing in this
    /// product sets a language, so none of the three is shown.
    /// </summary>
    internal static class WpScriptManager
    {
        /// <summary>
        /// Compared against PrintLanguage in the page constructor to pick the listing text box.
        /// </summary>
        public const string ENGLISH = "en";
        public const string FRENCH = "fr";
        public const string ITALIAN = "it";

        public static string PrintLanguage { get; set; }
    }

    /// <summary>
    /// Names of the settings and attachments the chapter keeps.
    /// </summary>
    internal static class WpIds
    {
        /// <summary>
        /// Serves both as the attachment name looked up and removed by the page and as the base
        /// page's name.
        /// </summary>
        public const string RechtlicheWirtschaftlicheVerhaeltnisse = "RechtlicheWirtschaftlicheVerhaeltnisse";
        public const string PrintTitle = "PrintTitle";
        public const string AVersionTitelListViewUsed = "AVersionTitelListViewUsed";
        public const string BerichtArtGeleichesGliederungsschema = "BerichtArtGeleichesGliederungsschema";
    }

    /// <summary>
    /// The year-end settings under the calls the chapter makes.
    /// </summary>
    internal static class MusterberichtSettingsExtensions
    {
        /// <summary>
        /// Returns the id of the first setting in the Jahresabschluss domain whose DomainId is the
        /// current year-end's id and whose name matches, or null when none matches.
        /// </summary>
        public static Guid? GetSettingId(this WpSettingsManager settingsManager, string name)
        {
            return settingsManager.Settings.FirstOrDefault(k => k.DomainType == DomainType.Jahresabschluss && k.DomainId == settingsManager.CurrentJahresabschluss?.Id && k.Name == name)?.Id;
        }

        public static void RemoveSetting(this WpSettingsManager settingsManager, string name)
        {
            // Requires a current year-end; its Id is read without a null check.
            settingsManager.RemoveSetting(DomainType.Jahresabschluss, name, settingsManager.CurrentJahresabschluss.Id);
        }

        /// <summary>
        /// The changed settings are already in the manager's list, which SaveAll writes.
        /// </summary>
        public static void Update(this WpSettingsManager settingsManager)
        {
        }
    }

    internal static class AttachmentDialogHelper
    {
        /// <summary>
        /// One manager instance, created with the class and shared by every caller.
        /// </summary>
        public static GenericAttachmentManager GenericAttachmentManager { get; } = new GenericAttachmentManager();
    }

    /// <summary>
    /// Removes attachments of the open year-end by file name.
    /// </summary>
    internal sealed class GenericAttachmentManager
    {
        /// <summary>
        /// Looks the attachment up through MainWindow and returns quietly when there is none.
        /// Otherwise it deletes it through a connection built for the current database, which the
        /// using block disposes afterwards.
        /// </summary>
        public void RemoveAttachment(string name)
        {
            Attachment attachment = MainWindow.FindAttachment(name);
            if (attachment == null)
                return;
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                db.Delete(attachment);
            }
        }
    }
}
