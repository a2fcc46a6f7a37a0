using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Services;

namespace GarlaLio.Accounting.Documents {
    public partial class GrundsatzfragenPage : FirmaBasicPage {
        
        /// <summary>
        /// Returns true when nothing was written and false once any shareholder text or calculated
        /// value changed. Nothing runs in read mode or when the balance sheet is not calculated.
        /// </summary>
        private bool ProcessShareholderTransfers(WpSettingsManager parSettings) {
            bool result = true;
            if (!this.IsInReadMode()) {
                bool? isBalanceSheetCalculated = ViewModelContext.Current.CurrentJahresabschluss?.IsBalanceSheetCalculated();
                // A missing current Jahresabschluss gives null here, which counts the same as not
                // calculated.
                if (isBalanceSheetCalculated == true) {
                    using (var context = WpSoftDatabase.GetGarlaLioDB(BaseViewModel.Instance.Dbms)) {
                        // Attaching lets the calculated values set further down be saved by the
                        // SaveChanges call at the end.
                        context.Attach(ViewModelContext.Current.CurrentJahresabschluss);
                        string neueGeschaeftsfuehrerText = string.Empty, alteGeschaeftsfuehrerText = string.Empty;
                        if (parSettings.Contains(Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, SettingScope.AnnualReport)) {
                            alteGeschaeftsfuehrerText = parSettings.Get(Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, SettingScope.AnnualReport).Value;
                        }
                        string neueInhaberText = string.Empty, alteInhaberText = string.Empty;
                        if (parSettings.Contains(Setting.GrundsatzfragenInhaberText20200116Rtf, SettingScope.AnnualReport)) {
                            alteInhaberText = parSettings.Get(Setting.GrundsatzfragenInhaberText20200116Rtf, SettingScope.AnnualReport).Value;
                        }
                        // Null totals mean "no value". They stay null unless both shareholder
                        // lists have entries, and that null is then compared with and stored
                        // against the calculated values.
                        double? totalBezuege = null, totalGewinnentnahmen = null;
                        CalculatedValue jahresueberschussCalculatedValue = ViewModelContext.Current.CurrentJahresabschluss.GetCalculatedValue(15);
                        double? jahresueberschuss = null;
                        if (jahresueberschussCalculatedValue != null) {
                            jahresueberschuss = jahresueberschussCalculatedValue.ToDouble();
                        }
                        CalculatedValue entnahmenCalculatedValue = ViewModelContext.Current.CurrentJahresabschluss.GetCalculatedValue(19);
                        double? entnahmen = null;
                        if (entnahmenCalculatedValue != null) {
                            entnahmen = entnahmenCalculatedValue.ToDouble();
                        }
                        StringBuilder stringBuilder = new StringBuilder();
                        // Both lists must be non-empty for any total to be built. A single empty
                        // list leaves both totals null.
                        if (FirstShareHolders.Count > 0 && SecondShareHolders.Count > 0) {
                            foreach (ShareHolder shareHolder in SecondShareHolders) {
                                // Once a list has a holder, its total starts at 0. Holders whose
                                // amount is null or negative are skipped. For example, amounts
                                // 100, null, -20 and 50 give 150, and a list with no usable amount
                                // gives 0 rather than null.
                                if (!totalBezuege.HasValue) {
                                    totalBezuege = 0;
                                }
                                double? bezugeTeam = shareHolder.BetragEntnahmen;
                                if (bezugeTeam.HasValue) {
                                    bezugeTeam = shareHolder.BetragEntnahmen;
                                    if (bezugeTeam.GetValueOrDefault() >= 0) {
                                        bezugeTeam = totalBezuege;
                                        double? amount3 = shareHolder.BetragEntnahmen;
                                        // Both operands are non-null at this point, so this always
                                        // yields the sum.
                                        totalBezuege = bezugeTeam != null & amount3 != null
                                            ? new double?(bezugeTeam.GetValueOrDefault() + amount3.GetValueOrDefault())
                                            : null;
                                    }
                                }
                            }
                            foreach (ShareHolder shareHolder in FirstShareHolders) {
                                if (!totalGewinnentnahmen.HasValue) {
                                    totalGewinnentnahmen = 0;
                                }
                                double? betragEntnahmen = shareHolder.BetragEntnahmen;
                                if (betragEntnahmen.HasValue) {
                                    betragEntnahmen = shareHolder.BetragEntnahmen;
                                    if (betragEntnahmen.GetValueOrDefault() >= 0) {
                                        betragEntnahmen = totalGewinnentnahmen;
                                        double? amount3 = shareHolder.BetragEntnahmen;
                                        totalGewinnentnahmen = betragEntnahmen != null & amount3 != null
                                            ? new double?(betragEntnahmen.GetValueOrDefault() + amount3.GetValueOrDefault())
                                            : null;
                                    }
                                }
                            }
                            RecalculateUnderestimatedAmount();
                            if (!IsInReadMode()) {
                                stringBuilder.Append(NACHGEORDNET_INHABER);
                            }
                        }
                        // The warning therefore appears whenever both lists are non-empty. It is
                        // shown before anything is written or saved.
                        if (stringBuilder.Length > 0) {
                            SynMessageBox.Show(stringBuilder.ToString(), Str.Warning, Application.Current.MainWindow, SynMessageBoxIcons.Warning);
                        }
                        // Texts and totals count only while the option panel is visible and the
                        // box is ticked. Otherwise the texts stay empty and the totals are null,
                        // so stored texts are removed and stored values are overwritten with null
                        // below.
                        if (OptionPanel.Visibility == Visibility.Visible && CheckBox17.IsChecked == true) {
                            neueGeschaeftsfuehrerText = GetShareHolderText(SecondShareHolders);
                            neueInhaberText = GetShareHolderText(FirstShareHolders);
                        } else {
                            totalGewinnentnahmen = null; totalBezuege = null;
                        }
                        // RiskLevel 1 forces entry into this block, but each write inside still
                        // depends on its own comparison.
                        if (neueInhaberText != alteInhaberText || neueGeschaeftsfuehrerText != alteGeschaeftsfuehrerText || totalGewinnentnahmen != entnahmen || totalBezuege != jahresueberschuss || ViewModelContext.Current.CurrentJahresabschluss.RiskLevel == 1) {
                            if (neueGeschaeftsfuehrerText != alteGeschaeftsfuehrerText) {
                                // An empty text removes the stored setting instead of storing an
                                // empty string.
                                if (!string.IsNullOrEmpty(neueGeschaeftsfuehrerText)) {
                                    parSettings.Get(Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, SettingScope.AnnualReport).Value = neueGeschaeftsfuehrerText;
                                } else {
                                    parSettings.Remove(DomainType.Firm, Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, ViewModelContext.Current.CurrentJahresabschluss.UID);
                                }
                                // Runs once per changed text, so it may run twice in one call.
                                FillCapitalDocumentIds(context, false);
                                result = false;
                            }
                            if (neueInhaberText != alteInhaberText) {
                                if (!string.IsNullOrEmpty(neueInhaberText)) {
                                    parSettings.Get(Setting.GrundsatzfragenInhaberText20200116Rtf, SettingScope.AnnualReport).Value = neueInhaberText;
                                } else {
                                    parSettings.Remove(DomainType.Firm, Setting.GrundsatzfragenInhaberText20200116Rtf, ViewModelContext.Current.CurrentJahresabschluss.UID);
                                }
                                FillCapitalDocumentIds(context, false);
                                result = false;
                            }
                            if (jahresueberschuss != totalBezuege) {
                                Jahresabschluss jahresabschluss = ViewModelContext.Current.CurrentJahresabschluss;
                                bool b = jahresabschluss.AddSetCalculatedValue(23, totalBezuege, null);
                                result = false;
                            }
                            if (entnahmen != totalGewinnentnahmen) {
                                Jahresabschluss jahresabschluss = ViewModelContext.Current.CurrentJahresabschluss;
                                bool b = jahresabschluss.AddSetCalculatedValue(25, totalGewinnentnahmen, null);
                                result = false;
                            }
                        }
                        // Saves even when nothing above changed.
                        context.SaveChanges();
                    }
                }
            }
            return result;
        }
    }
}
