/*
 * Runs a data-transfer flow when a radio/checkbox control on the page fires, and keeps three
 * format checkboxes consistent. ExecuteDocumentAction reads the current Mandant from WpSingleton
 * and may link it to another Mandant chosen in a dialog, saving that link through a new database
 * context. Otherwise it opens the transfer window. CbFormat_OnValueChanged clears CheckBox75 and
 * CheckBox76 whenever CheckBox74 is checked.
 */
using System;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;
using MinoTia;
using System.Windows;

namespace GarlaLio.Accounting.Documents 
{
    /// <summary>
    /// Grundsatzfragenseite (Interaktive allgemeine Fragestellungen)
    /// </summary>
    public partial class GrundsatzfragenPage : GarlaLio.Documents.FirmaBasicPage
    {
        private void ExecuteDocumentAction(SynRadioCheckBox rcb)
        {
            if (rcb != null)
            {
                if (WpSingleton.Instance.CurrentMandant != null)
                {
                    Guid? foerderung = WpSingleton.Instance.CurrentMandant.ServiceMandant;
                    // A Mandant that already has a ServiceMandant skips the whole flow, so neither
                    // dialog opens.
                    if (foerderung.HasValue)
                    {
                        return;
                    }
                    // Stays false when no closing falls in the current year, the user does not
                    // pick option Three, or the selection is cancelled; in each of those cases the
                    // transfer window opens below.
                    bool flag = false;
                    if (WpSingleton.Instance.CurrentMandant.Jahresabschluesse != null)
                    {
                        // A Jahresabschluss with a null Stichtag yields a null year, which never
                        // equals the current year, so it does not count.
                        if (WpSingleton.Instance.CurrentMandant.Jahresabschluesse.Any((Jahresabschluss ja) => ja.Stichtag?.Year == DateTime.Now.Year))
                        {
                            SynMessageBoxResult synMessageBoxResult = SynMessageBox.Show("Mandantendaten automatisch laden oder einen anderen Mandanten auswählen?", "Datenrücklauf", Window.GetWindow(this), SynMessageBoxIcons.Question);
                            // Only answer Three leads to choosing another Mandant; any other
                            // answer falls through to the transfer window.
                            if (synMessageBoxResult == SynMessageBoxResult.Three)
                            {
                                OpenMandantWindow openMandantWindow = new OpenMandantWindow(OpenMandantWindow.OpenMandantMode.Mandantenauswahl);
                                bool? result = openMandantWindow.ShowDialog();
                                if (result.HasValue && result.GetValueOrDefault() && openMandantWindow.SelectedMandant != null)
                                {
                                    using (WpSoftDatabase garlaLioDB = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                                    {
                                        // The Mandant is attached before ServiceMandant is
                                        // assigned, so the change is made while this context holds
                                        // the entity and SaveChanges can write it.
                                        garlaLioDB.Attach(WpSingleton.Instance.CurrentMandant);
                                        WpSingleton.Instance.CurrentMandant.ServiceMandant = openMandantWindow.SelectedMandant.Id;
                                        flag = true;
                                        garlaLioDB.SaveChanges();
                                    }
                                }
                            }
                        }
                    }
                    if (!flag)
                    {
                        DatentransferWindow datentransferWindow = new DatentransferWindow(DatentransferWindow.TransferSource.Betriebsdaten, null, false, true);
                        bool? flag2 = datentransferWindow.ShowDialog();
                        // Only an explicit false result re-checks rcb; true or null leaves it as
                        // it is.
                        if (flag2.HasValue && !flag2.GetValueOrDefault())
                        {
                            rcb.IsChecked = true;
                        }
                    }
                }
            }
        }

        private void CbFormat_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (CheckBox74.IsChecked)
            {
                CheckBox75.IsChecked = false;
                CheckBox76.IsChecked = false;
            }
        }
    }
}
