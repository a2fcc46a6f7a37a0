/*
 * Drives a page of yes/no check boxes, where each answer shows or hides its section and the page
 * can only be finished once every required answer is given. InitPage copies the current Mandant's
 * Rechtsform flags and the SHORT_TERM setting of the current Jahresabschluss into the controls,
 * then hooks every SynRadioCheckBox to CheckBox_ValueChanged. Each change runs UpdateVisibility,
 * which also recomputes CanBeFinished through CheckCanBeFinished. SavePage writes IsInitialImport,
 * SalutationType and the SHORT_TERM text back only when one of them differs from the stored value.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.WpSettings;
using GarlaLio.Windows;

namespace GarlaLio.Documents.AccountingImport
{
  public partial class GrundsatzfragenPage : FirmaBasicPage
  {
    public string SelectedExceeding { get; set; }

    /// <summary>
    /// SHORT_TERM as loaded in InitPage; SavePage compares tbKurz.Text against it to decide whether
    /// the setting is written.
    /// </summary>
    private string shortTermDb;

    public GrundsatzfragenPage()
      : base()
    {
      this.InitializeComponent();
    }

    public override void InitPage()
    {
      base.InitPage();

      // add value changed events
      this.FindLogicalChildren<SynRadioCheckBox>().ToList().ForEach(cb => cb.ValueChanged += CheckBox_ValueChanged);

        // A null flag counts as unchecked: RechtsformGmbH == null gives HasValue false, so
        // GmbhCheck starts cleared.
        GmbhCheck.IsChecked = WpSingleton.Instance.CurrentMandant.RechtsformGmbH.HasValue && WpSingleton.Instance.CurrentMandant.RechtsformGmbH.Value;
        GmbhKgCheck.IsChecked = WpSingleton.Instance.CurrentMandant.RechtsformGmbhCoKg.HasValue && WpSingleton.Instance.CurrentMandant.RechtsformGmbhCoKg.Value;
        AgCheck.IsChecked = WpSingleton.Instance.CurrentMandant.RechtsformAg.HasValue && WpSingleton.Instance.CurrentMandant.RechtsformAg.Value;
        SonstigeCheck.IsChecked = WpSingleton.Instance.CurrentMandant.RechtsformSonstige.HasValue && WpSingleton.Instance.CurrentMandant.RechtsformSonstige.Value;
        SonstigeName.Text = WpSingleton.Instance.CurrentMandant.RechtsformSonstigeName;
      WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager();
      wpSettingsManager.LoadJAPSettings(WpSingleton.Instance.CurrentJahresabschluss);
      shortTermDb = wpSettingsManager.GetJapSetting("SHORT_TERM").Value;
      this.tbKurz.Text = shortTermDb;

      UpdateVisibility();
    }

    private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
    {
      SynRadioCheckBox stb = sender as SynRadioCheckBox;

      // Only checking cbInitialJa leads to the check below; unchecking it or changing any other
      // box goes straight to UpdateVisibility.
      if (stb != null && ((FrameworkElement)stb).Name.Equals("cbInitialJa") && stb.IsChecked == true)
      {
        // Without a previous Jahresabschluss the user is asked to create one. If the dialog
        // returns false, the Ja box is cleared again, while a null result leaves it checked.
        if (!WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId.HasValue)
        {
          SynMessageBox.Show("Bitte legen Sie den Vorjahresstichtag fest", "Vorjahresstichtag festlegen", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
          var win = new CreateJahresabschlussWindow(WpSingleton.Instance.CurrentMandant, true);
          bool? result = win.ShowDialog();

          if (result.HasValue && result.Value == false)
            stb.IsChecked = false;
        }
      }
      UpdateVisibility();
    }

    /// <summary>
    /// Refuses SonstigeCheck while SonstigeName is empty. It then clears every other box inside
    /// GroupRechtsform that has the same GroupName, so no other box in that group stays checked.
    /// </summary>
    private void SynRadioCheckBox_MouseUp(object sender, MouseButtonEventArgs e)
    {
      SynRadioCheckBox changedRadioCheckBox = sender as SynRadioCheckBox;

      // if the user doesn't specified an precise name for the sonstig rechtsform show a message
      if (changedRadioCheckBox != null)
      {
        if (((FrameworkElement)changedRadioCheckBox).Name.Equals("SonstigeCheck") && SonstigeName.Text.Length <= 0)
        {
          SynMessageBox.Show("Es muss zuerst eine Bezeichnung für die Rechtsform festgelegt werden", "Fehlende Bezeichnung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
          changedRadioCheckBox.IsChecked = false;
        }

      var radioBoxes = GroupRechtsform.FindLogicalChildren<SynRadioCheckBox>().Where(rcb => rcb.GroupName == changedRadioCheckBox.GroupName);

        foreach (SynRadioCheckBox item in radioBoxes)
      {
        if (item != changedRadioCheckBox)
           item.IsChecked = false;
           }
        }

      UpdateVisibility();
    }

    private void UpdateVisibility()
    {
      // A Mandant that already has a Rechtsform string forces the Ja answer on every call,
      // whatever the user chose.
      if (WpSingleton.Instance.CurrentMandant != null && !String.IsNullOrEmpty(WpSingleton.Instance.CurrentMandant.GetRechtsformAsString()))
      {
        cbRechtsformJa.IsChecked = true;
        cbRechtsformNein.IsChecked = false;
        gbRechtsform.CheckHasValue(); // refreshes the content properties
      }

      rbInitialNein.Visibility = cbInitialNein.IsChecked.ToVisibility();
      rbInitialJa.Visibility = cbInitialJa.IsChecked.ToVisibility();
      GroupRechtsform.Visibility = cbRechtsformJa.IsChecked.ToVisibility();
      rbRechtsformNein.Visibility = cbRechtsformNein.IsChecked.ToVisibility();
      GroupAnrede.Visibility = cbAnredeJa.IsChecked.ToVisibility();
      rbAnredeNein.Visibility = cbAnredeNein.IsChecked.ToVisibility();
      DocumentSignature.CanBeFinished = CheckCanBeFinished();
    }

    public override void SavePage()
    {
      // An answer counts only when its box is both visible and checked. Singular becomes 1 and
      // plural 2; if neither box qualifies, the value stays null and is stored as null.
      bool? isInitial = null;
      int? salutationType = null;
      if (((FrameworkElement)cbInitialJa).IsVisible && cbInitialJa.IsChecked)
      {
        isInitial = true;
      }
      else if (((FrameworkElement)cbInitialNein).IsVisible && cbInitialNein.IsChecked)
      {
        isInitial = false;
      }

      if (((FrameworkElement)cbAnredeSingular).IsVisible && cbAnredeSingular.IsChecked)
      {
        salutationType = 1;
      }
      else if (((FrameworkElement)cbAnredePlural).IsVisible && cbAnredePlural.IsChecked)
      {
        salutationType = 2;
      }

      // No database context is opened when nothing changed. For example, a stored IsInitialImport
      // of true, a matching SalutationType and an unchanged tbKurz text mean no write at all.
      if (isInitial != WpSingleton.Instance.CurrentJahresabschluss.IsInitialImport || 
          salutationType != WpSingleton.Instance.CurrentJahresabschluss.SalutationType ||
          shortTermDb != this.tbKurz.Text)
      {
        using (WpSoftDatabase context = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
        {
          if (isInitial != WpSingleton.Instance.CurrentJahresabschluss.IsInitialImport ||
            salutationType != WpSingleton.Instance.CurrentJahresabschluss.SalutationType ||
            shortTermDb != this.tbKurz.Text ||
            WpSingleton.Instance.CurrentJahresabschluss.EntityState == GarlaLio.DataAccess.DataModels.Utils.EntityState.New)
          {
            // The Jahresabschluss is attached to this context before its properties are set, and
            // SaveChanges below runs on the same context.
            context.Attach(WpSingleton.Instance.CurrentJahresabschluss);
            WpSingleton.Instance.CurrentJahresabschluss.IsInitialImport = isInitial;
            WpSingleton.Instance.CurrentJahresabschluss.SalutationType = salutationType;

            WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager();
            wpSettingsManager.LoadJAPSettings(WpSingleton.Instance.CurrentJahresabschluss);
            // SHORT_TERM goes through the settings manager and SaveAll, separately from the
            // context's SaveChanges.
            wpSettingsManager.GetJapSetting("SHORT_TERM").Value = tbKurz.Text;
            wpSettingsManager.SaveAll();
          }

          context.SaveChanges();
        }
      }

      base.SavePage();
    }

    /// <summary>
    /// Returns true only if every rule holds: all ratings are evaluated, a Rechtsform is picked
    /// while GroupRechtsform is visible, a salutation is picked while rbAnredeNein is hidden,
    /// tbKurz has text while cbKurzJa is checked, and finally IsNeedsConfirmationFree passes.
    /// </summary>
    public override bool CheckCanBeFinished()
    {
      bool result = AllRatingsEvaluated(this);
      if (result == false)
        return false;

      if (GroupRechtsform.Visibility == Visibility.Visible && GmbhCheck.IsChecked == false && GmbhKgCheck.IsChecked == false && AgCheck.IsChecked == false && SonstigeCheck.IsChecked == false)
        return false;

      if (rbAnredeNein.Visibility != Visibility.Visible && cbAnredeSingular.IsChecked == false && cbAnredePlural.IsChecked == false)
        return false;

      if (cbKurzJa.IsChecked && String.IsNullOrEmpty(tbKurz.Text))
        return false;

      return IsNeedsConfirmationFree();
    }

    /// <summary>
    /// Typing changes no check box, so CanBeFinished is recomputed here directly and the page is
    /// flagged dirty.
    /// </summary>
    private void tbKurz_TextChanged(object sender, TextChangedEventArgs e)
    {
      this.DocumentSignature.CanBeFinished = CheckCanBeFinished();
      this.IsPageDirty = true;
    }
  }
}
