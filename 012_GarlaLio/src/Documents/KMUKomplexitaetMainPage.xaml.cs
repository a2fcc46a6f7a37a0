using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents
{
    public partial class KMUKomplexitaetMainPage : WpBasicPage
    {
        public KMUKomplexitaetMainPage()
        {
            InitializeComponent();
            SaveInTemplateManually = true;
            SubPagesContainer = MainTabControl;
            Loaded += (sender, args) => PageChanges.Add(this, 0, 0);
        }

        public override bool HasCollapsibleAttachments
        {
            get { return false; }
        }

        public override void InitPage()
        {
            // The tab pages are created by CreatePageForTabsheet below; there is no list of page definitions to fill first:
            // this.PopulateWithPageDefinitions();
            // In group mode only the IT tab is registered and focused. The KMU criteria tab is not
            // enabled here.
            bool isKmuKonzernmodus = WpSingleton.Instance.IsKonzernModusActive;
            if (isKmuKonzernmodus)
            {
                KomplexitaetItTab.IsEnabled = true;
                // No page class KomplexitaetITPage exists in the program, so this tab stays empty:
                // this.RegisterPage(KomplexitaetItTab, typeof(KomplexitaetITPage), KomplexitaetItPage_ResultChanged);
                KomplexitaetItTab.Focus();
            }
            else
            {
                KmuKriterienTab.IsEnabled = true;
                KomplexitaetItTab.IsEnabled = false;

                this.CreatePageForTabsheet(KmuKriterienTab, typeof(KMUKriterienPage), KMUKriterienPage_ResultChanged);

                // Outside group mode the IT tab is not registered with a result handler. Only its
                // form entry is loaded, and the KMU result decides when the tab becomes usable.
                // No page class KomplexitaetITPage exists in the program, so this tab stays empty:
                // this.PopulateFormulareintrag(KomplexitaetItTab, typeof(KomplexitaetITPage));
            }
        }

        public override void SavePage()
        {
            bool settingChanged = false;
            WpSettingsManager settings = WpSettingsManager.Instance;
            if (GetActivePage() is KMUKriterienPage)
            {
                KMUKriterienPage page = GetActivePage() as KMUKriterienPage;
                if (page != null)
                {
                    bool? setting = null;
                    try
                    {
                        if (!string.IsNullOrEmpty(settings.GetJapSetting(Constants.WpSettingsManager.AnzahlBeschaeftigte).Value))
                            setting = Convert.ToBoolean(settings.GetJapSetting(Constants.WpSettingsManager.AnzahlBeschaeftigte).Value);
                    }
                    catch (FormatException)
                    {
                    }
                    int? setting2 = null;
                    try
                    {
                        // The value is parsed as a double and truncated, so "3.7" becomes 3. A
                        // FormatException leaves setting2 null.
                        if (!string.IsNullOrEmpty(settings.GetJapSetting(Constants.WpSettingsManager.MaximalerJahresumsatz).Value))
                            setting2 = (int)Convert.ToDouble(settings.GetJapSetting(Constants.WpSettingsManager.MaximalerJahresumsatz).Value);
                    }
                    catch (FormatException)
                    {
                    }

                    // A stored value that is empty or can't be parsed leaves setting null, so the
                    // first save always counts as a change.
                    if (page.AnzahlBeschaeftigte != setting)
                    {
                        settingChanged = true;
                        var settingAnzahlBeschaeftigte = settings.GetJapSetting(Constants.WpSettingsManager.AnzahlBeschaeftigte);
                        bool anzahlBeschaeftigte = page.AnzahlBeschaeftigte;
                        settingAnzahlBeschaeftigte.Value = anzahlBeschaeftigte.ToString();
                    }
                    // When AnzahlBeschaeftigte is false but the turnover limit is exceeded, the
                    // stored flag is set to true and MaximalerJahresumsatz to 1. This is saved at
                    // once, whether or not settingChanged is set.
                    if (!page.AnzahlBeschaeftigte && page.IoJahresumsatzUeberschritten)
                    {
                        var settingAnzahlBeschaeftigte = settings.GetJapSetting(Constants.WpSettingsManager.AnzahlBeschaeftigte);
                        bool anzahlBeschaeftigte = !page.AnzahlBeschaeftigte;
                        settingAnzahlBeschaeftigte.Value = anzahlBeschaeftigte.ToString();
                        var settingMaximalerJahresumsatz = settings.GetJapSetting(Constants.WpSettingsManager.MaximalerJahresumsatz);
                        int settingIoJahresumsatzUeberschritten = 1;
                        settingMaximalerJahresumsatz.Value = settingIoJahresumsatzUeberschritten.ToString();
                        settings.SaveAll();
                    }
                }
            }
            // No page class KomplexitaetITPage exists in the program, so its tab stays empty and is never the
            // selected page; the branch that saves its answers waits for that page:
            // else if (SelectedPage is KomplexitaetITPage)
            // {
            //     KomplexitaetITPage page = SelectedPage as KomplexitaetITPage;
            //     if (WpSingleton.Instance.CurrentJahresabschluss.IsKonzernabschluss)
            //     {
            //         // In group mode a true AnzahlBeschaeftigte is copied into the Risiken domain
            //         // for the current Jahresabschluss. That alone forces the save and reopening
            //         // below.
            //         if (settings.GetBoolByKey(Constants.WpSettingsManager.AnzahlBeschaeftigte))
            //         {
            //             settings.SetDomainValueByKey(DomainType.Risiken, Constants.WpSettingsManager.AnzahlBeschaeftigte, WpSingleton.Instance.CurrentJahresabschluss.Id);
            //             settingChanged = true;
            //         }
            //     }
            //     if (page != null)
            //     {
            //         int? setting = null;
            //         try
            //         {
            //             if (!string.IsNullOrEmpty(settings.GetByKey(Constants.WpSettingsManager.MaximalerJahresumsatz).Value))
            //                 setting = (int)Convert.ToDouble(settings.GetByKey(Constants.WpSettingsManager.MaximalerJahresumsatz).Value);
            //         }
            //         catch (FormatException)
            //         {
            //         }
            //         // The IT criteria count is kept under the MaximalerJahresumsatz key, the same
            //         // key the KMU branch writes. Null or a different number marks a change.
            //         if (page.ItKriterienCount != setting)
            //         {
            //             settingChanged = true;
            //             var setting2 = settings.GetByKey(Constants.WpSettingsManager.MaximalerJahresumsatz);
            //             int itKriterienCount = page.ItKriterienCount;
            //             setting2.Value = itKriterienCount.ToString();
            //         }
            //     }
            // }

            // Settings are written and the form field is reopened only when a stored answer
            // actually differed.
            if (settingChanged)
            {
                settings.SaveAll();
                using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    string documentClassName = typeof(KMUKomplexitaetMainPage).Name;
                    // Select this page's document for the current Jahresabschluss. In group mode
                    // only the Konzern-mapped document matches; otherwise any non-Konzern one
                    // does, and the first match is taken.
                    var document = (from d in db.WpDocuments where d.WpDefaultDocument.ClassName == documentClassName && d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && (WpSingleton.Instance.IsKonzernModusActive && d.Mapping == MappingType.Konzern || !WpSingleton.Instance.IsKonzernModusActive && d.Mapping != MappingType.Konzern) select d).FirstOrDefault();
                    if (document != null)
                    {
                        // Reopen the first finished form field so the entry has to be confirmed
                        // again after the answers change. Only one field is reset per save.
                        var formalFeld = (from d in db.WpFormalfelders where d.WpDocumentId == document.Id && d.IsFinished select d).FirstOrDefault();
                        if (formalFeld != null)
                        {
                            formalFeld.IsFinished = false;
                            db.Save(formalFeld);
                        }
                    }
                }
            }

            // The form entry is saved on every call, changed or not.
            base.SavePage();
        }

        private void KMUKriterienPage_ResultChanged(object sender, RoutedEventArgs e)
        {
            KMUKriterienPage page = sender as KMUKriterienPage;
            if (page != null)
            {
                KmuKriterienTab.IsEnabled = true;
                // This runs through polling rather than directly, so the IT page may not exist
                // yet. The loop keeps asking until GetPage returns it.
                Action action = () =>
                {
                    var kriterienPage = (KMUKriterienPage)sender;
                    // No page class KomplexitaetITPage exists in the program, so the IT tab stays empty and
                    // there is no IT page to wait for:
                    // KomplexitaetITPage itPage = null;
                    // while (itPage == null)
                    // {
                    //     itPage = (KomplexitaetITPage)this.GetPage(KomplexitaetItTab);
                    //     System.Threading.Tasks.Task.Delay(100);
                    // }

                    // Selecting the turnover limit opens the IT tab and resets it as unfinished
                    // and inactive. Otherwise the tab stays locked, but it is still marked
                    // unfinished.
                    if (kriterienPage.UmsatzlimiteIsSelected)
                    {
                        KomplexitaetItTab.IsEnabled = true;
                        // itPage.IsFinished = false;
                        // itPage.IsActive = false;
                    }
                    else
                    {
                        KomplexitaetItTab.IsEnabled = false;
                        // itPage.IsFinished = false;
                    }
                    // Re-evaluate open requirements after the tab states change, not before.
                    this.CheckForUnfinishedRequirements();
                };
                this.Dispatcher.BeginInvoke(action);
            }
        }

    }
}
