using log4net;
using Unity;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaLio.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents
{
  /// <summary>
  /// Interaction logic for FirmaPage.xaml
  /// </summary>
  public partial class FirmaPage : FirmaBasicPage
  {
    #region Constructors

    public FirmaPage ()
    {
      InitializeComponent ();
    }

    #endregion Constructors

    #region Properties

    public new string Title =>
      Mdi.GetMdi ().UsesAlternativeTitle
        ? Properties.Strings.FirmaPage_AlternativeTitle
        : Properties.Strings.FirmaPage_Title;

    protected override bool HasAttachmentBox => false;

    /// <summary>
    /// Any value other than false, including null, counts as using the previous annual report when
    /// the year is an Anlaufjahr or a shortened fiscal period.
    /// </summary>
    protected bool UsePreviousJahresabschluss =>
      (IsAnlaufjahr () || IsAbgekuerzterFiskalzeitraum ())
      && GetJahresabschluss ().Uses_Other_Firmenname_When_First_Jahresabschluss != false;

    #endregion Properties

    #region Methods

    public override void InitPage ()
    {
      InitUsePreviousJahresabschluss ();

      if ( IsAnlaufjahr () )
      {
        OptionsGroupBox.Visibility = Visibility.Visible;
        RefreshUsePreviousJahresabschluss (GetJahresabschluss ().Stichtag);
      }
      else
      {
        OptionsGroupBox.Visibility = Visibility.Collapsed;
      }

      WpSoftDatabase db = new WpSoftDatabase (MigrationHandler.GetConnectionStringBuilder ());

      try
      {
        db.LoadEntity (GetMandant ());
        db.LoadEntity (GetJahresabschluss ());
        InitMasks ();
        ReferenceDatePicker.IsEnabled = true;
        WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager ();
        WpSetting showVorjahresstichtag =
          wpSettingsManager.GetSettingFromDatabase (
            Properties.Strings.WpSetting_Key_FirmaPage_ShowVorjahresstichtag, HierarchyLevels.AnnualReport);
        // The setting narrows the date pickers only when it exists and parses as a bool; otherwise
        // the reference date stays enabled as set just above.
        if ( showVorjahresstichtag != null
             && !string.IsNullOrEmpty ( showVorjahresstichtag.Value )
             && bool.TryParse ( showVorjahresstichtag.Value, out bool isEnabled ) )
        {
          ReferenceDatePicker.IsEnabled = isEnabled;
          PreviousReferenceDatePicker.IsEnabled = isEnabled;
        }
        wpSettingsManager.SaveSettings ();
        UpdateFinishEnabled ();
      }
      finally
      {
        // The database is disposed in finally so a failed load or settings read does not leave the
        // connection open.
        db.Dispose ();
      }
    }

    private void InitMasks ()
    {
      List<TextBox> masks = new List<TextBox> ();
      // Handlers are detached before the fields are filled so that loading stored values does not
      // fire textBoxTextChanged or the date handler for each field; they are attached again once
      // loading is done.
      masks.Add ( TxtAuditorName );
      masks.Add ( TxtCompanyName );
      masks.Add ( TxtPostalCode );
      masks.Add ( TxtStreet );
      masks.Add ( TxtCity );
      masks.Add ( TxtOtherReason );
      masks.Add ( TxtHours );
      masks.ForEach ( x => x.TextChanged -= textBoxTextChanged );
      ReferenceDatePicker.SelectedDateChanged -= EdtStichtag_OnSelectedDateChanged;
      PreviousReferenceDatePicker.SelectedDateChanged -= EdtStichtag_OnSelectedDateChanged;

      Jahresabschluss jahresabschluss = GetJahresabschluss ();
      Mandant mandant = GetMandant ();
      WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager ();
      TxtAuditorName.Text = mandant.AuditorName;
      TxtCompanyName.Text = mandant.CompanyName;
      TxtPostalCode.Text = mandant.PostalCode;
      TxtStreet.Text = mandant.Street;
      TxtCity.Text = mandant.City;
      TxtHours.Text = mandant.UsedHours;
      RadioPrimaryOption.IsChecked = mandant.PrimaryOption.GetValueOrDefault ();
      RadioQuaternaryOption.IsChecked = mandant.QuaternaryOption.GetValueOrDefault ();
      RadioSecondaryOption.IsChecked = mandant.SecondaryOption.GetValueOrDefault ();
      RadioTertiaryOption.IsChecked = mandant.TertiaryOption.GetValueOrDefault ();
      RadioNoneOption.IsChecked = mandant.NoneOption.GetValueOrDefault ();
      TxtOtherReason.Text = mandant.OtherReason;
      ReferenceDatePicker.SelectedDate = jahresabschluss.Stichtag;

      if ( jahresabschluss.Vorjahresabschluss != null )
      {
        PreviousReferenceDatePicker.SelectedDate = jahresabschluss.Vorjahresabschluss.Stichtag;
      }

      masks.ForEach (
        x =>
        {
          x.TextChanged += textBoxTextChanged;
        } );

      ReferenceDatePicker.SelectedDateChanged += EdtStichtag_OnSelectedDateChanged;
      PreviousReferenceDatePicker.SelectedDateChanged += EdtStichtag_OnSelectedDateChanged;

      // The own-accounts setting is written only once per annual report, guarded by the
      // Initialized key; later loads keep whatever SaveMasks stored.
      if ( !wpSettingsManager.HasSetting (
             Properties.Strings.WpSetting_Key_FirmaPage_HasOwnJahresabschlussInitialized, HierarchyLevels.AnnualReport ) )
      {
        WpSetting hasOwnJahresabschluss =
          wpSettingsManager.GetSettingFromDatabase (
            Properties.Strings.WpSetting_Key_FirmaPage_HasOwnJahresabschluss, HierarchyLevels.AnnualReport);
        hasOwnJahresabschluss.Value = MandantYesOption.IsChecked.ToString ();
        wpSettingsManager.SaveSettings ();
      }

      MandantDetailsPanel.Visibility = MandantYesOption.IsChecked ? Visibility.Visible : Visibility.Collapsed;
    }

    private void SaveMasks (WpSoftDatabase db)
    {
      Jahresabschluss jahresabschluss = GetJahresabschluss ();
      Mandant mandant = GetMandant ();
      WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager ();
      mandant.AuditorName = TxtAuditorName.Text;
      mandant.CompanyName = TxtCompanyName.Text;
      mandant.PostalCode = TxtPostalCode.Text;
      mandant.Street = TxtStreet.Text;
      mandant.City = TxtCity.Text;
      WpSetting hasOwnJahresabschluss =
        wpSettingsManager.GetSettingFromDatabase (
          Properties.Strings.WpSetting_Key_FirmaPage_HasOwnJahresabschluss, HierarchyLevels.AnnualReport);
      hasOwnJahresabschluss.Value = MandantYesOption.IsChecked.ToString ();
      wpSettingsManager.SaveSettings ();
      // Hours are trimmed on save, so a value of "  12 " is stored as "12".
      mandant.UsedHours = TxtHours.Text.Trim ();
      mandant.PrimaryOption = RadioPrimaryOption.IsChecked;
      mandant.QuaternaryOption = RadioQuaternaryOption.IsChecked;
      mandant.SecondaryOption = RadioSecondaryOption.IsChecked;
      mandant.TertiaryOption = RadioTertiaryOption.IsChecked;
      mandant.NoneOption = RadioNoneOption.IsChecked;
      mandant.OtherReason = TxtOtherReason.Text;
      jahresabschluss.Stichtag = ReferenceDatePicker.SelectedDate;
      if ( jahresabschluss.Vorjahresabschluss != null )
      {
        if ( PreviousReferenceDatePicker.SelectedDate.HasValue )
        {
          // The previous-year entity is loaded into this context only when a date is picked, so
          // that only then its Stichtag change is tracked for saving.
          db.LoadEntity ( jahresabschluss.Vorjahresabschluss );
          jahresabschluss.Vorjahresabschluss.Stichtag = PreviousReferenceDatePicker.SelectedDate;
        }
      }
    }

    private void EdtStichtag_OnSelectedDateChanged (object sender, SelectionChangedEventArgs e)
    {
      RefreshUsePreviousJahresabschluss (ReferenceDatePicker.SelectedDate);
      UpdateFinishEnabled ();
    }

    private void textBoxTextChanged (object sender, TextChangedEventArgs e) { UpdateFinishEnabled (); }

    private void UpdateFinishEnabled ()
    {
      SignaturePanel.CanSign = CheckCanBeFinished ();
    }

    public override bool CheckCanBeFinished ()
    {
      SignaturePanel.CancelInfoMessageCollection ();
      if ( string.IsNullOrEmpty ( TxtCompanyName.Text ) )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_FirmenbezeichnungIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtCity.Text ) )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_CityIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtStreet.Text ) )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_StreetIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtPostalCode.Text ) )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_PostalCodeIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtAuditorName.Text ) )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_AuditorNameIsRequired );
      }

      // The reason check passes when any of the first four options is checked, or when the none
      // option is checked and TxtOtherReason has text; the none option alone with an empty reason
      // still adds the message.
      if ( !RadioSecondaryOption.IsChecked
           && !RadioPrimaryOption.IsChecked
           && !RadioQuaternaryOption.IsChecked
           && !RadioTertiaryOption.IsChecked
           && ( !RadioNoneOption.IsChecked || string.IsNullOrEmpty ( TxtOtherReason.Text ) ) )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_Uses_Other_Firmenname_IsNotChecked );
      }

      if ( ReferenceDatePicker.SelectedDate == null )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_StichtagIsNotChecked );
      }

      if ( IsAnlaufjahr () )
      {
        // The previous-year date is required only in an Anlaufjahr, which matches the group box
        // being visible only in that case in InitPage.
        if ( PreviousReferenceDatePicker.SelectedDate == null )
        {
          SignaturePanel.AddInfoMessageToCollection (
            Properties.Strings.InfoMessage_PageNotCompleted_VorjahrestichtagIsNotChecked );
        }
        else if ( !PreviousReferenceDatePicker.IsValid() )
        {
          SignaturePanel.AddInfoMessageToCollection (
            Properties.Strings.InfoMessage_PageNotCompleted_VorjahrestichtagIsNotChecked_Validation );
        }
      }

      // Own accounts needs one of yes or no; with yes, hours must also hold non-whitespace text.
      // With no, the hours field is not checked.
      if ( ( !MandantYesOption.IsChecked && !MandantNoOption.IsChecked )
           || MandantYesOption.IsChecked && string.IsNullOrWhiteSpace ( TxtHours.Text ) )
      {
        SignaturePanel.AddInfoMessageToCollection (
          Properties.Strings.InfoMessage_PageNotCompleted_HasOwnJahresabschlussIsNotChecked );
      }

      return CheckFinishElementVisibility ( SignaturePanel, true );
    }

    public override void SavePage ()
    {
      WpSoftDatabase db = new WpSoftDatabase (MigrationHandler.GetConnectionStringBuilder ());
      try
      {
        // SaveMasks copies the form into the loaded entities before the checks below run, so the
        // entities keep the edited values even when a check returns early without saving.
        SaveMasks ( db );
        // The checks run in order and each one stops the save at its first failure, so only one
        // message box is shown per attempt.
        if ( string.IsNullOrEmpty ( GetMandant ().CompanyName ) )
        {
          SynMessageBoxResult result = MessageBoxWrapper.ShowMessageBox (
            Properties.Strings.InfoMessage_Missing_MandantLabel,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButtonEnum.OKButton, SynMessageBoxIcons.Exclamation );
          return;
        }

        if ( db.MandantNameAlreadyExists ( GetMandant () ) )
        {
          SynMessageBoxResult result = MessageBoxWrapper.ShowMessageBox (
            Properties.Strings.InfoMessage_Invalid_MandantLabel,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButtonEnum.OKButton, SynMessageBoxIcons.Exclamation );
          return;
        }

        if ( !ReferenceDatePicker.SelectedDate.HasValue )
        {
          SynMessageBoxResult result = MessageBoxWrapper.ShowMessageBox (
            Properties.Strings.InfoMessage_DateStichtagIsInvalid,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButtonEnum.OKButton, SynMessageBoxIcons.Exclamation );
          return;
        }

        if ( IsAnlaufjahr () )
        {
          if ( !PreviousReferenceDatePicker.SelectedDate.HasValue )
          {
            SynMessageBoxResult result = MessageBoxWrapper.ShowMessageBox (
              Properties.Strings.InfoMessage_DateVorjahrstichtagIsInvalid,
              Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
              MessageBoxButtonEnum.OKButton, SynMessageBoxIcons.Exclamation );
            return;
          }
        }

        if ( db.HasDateRangeIntersections ( GetMandant (), GetJahresabschluss () ) )
        {
          SynMessageBoxResult result = MessageBoxWrapper.ShowMessageBox (
            Properties.Strings.InfoMessage_Invalid_DateRange_Intersected,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButtonEnum.OKButton, SynMessageBoxIcons.Exclamation );
          return;
        }

        // Here the hours check uses IsNullOrEmpty, so hours made only of spaces pass, while
        // CheckCanBeFinished rejects them with IsNullOrWhiteSpace.
        if ( MandantYesOption.IsChecked
             && string.IsNullOrEmpty ( TxtHours.Text ) )
        {
          MessageBoxWrapper.ShowMessageBox (
            Properties.Strings.InfoMessage_MissingMandantIncome,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButtonEnum.OKButton, SynMessageBoxIcons.Exclamation );
          return;
        }

        db.LoadEntity ( GetMandant () );
        db.LoadEntity ( GetJahresabschluss () );
        try
        {
          UpdateChangeInformation ();
          db.SaveChanges ();
          Mdi.GetMdi ().CentralEventHandler.On_Data_Has_Been_Saved ();
        }
        catch ( Exception exception )
        {
          SynMessageBoxResult result = MessageBoxWrapper.ShowMessageBox (
            string.Format ( Properties.Strings.InfoMessage_DatabaseErrorFormat, exception.Message ),
            Properties.Strings.MessageBoxWrapper_Title_ErrorCaption,
            MessageBoxButtonEnum.OKButton, SynMessageBoxIcons.Exclamation );
        }

        DateTime? stichtag = ReferenceDatePicker.SelectedDate;
        if ( stichtag.HasValue )
        {
          GetJahresabschluss ().Stichtag = ReferenceDatePicker.SelectedDate;
        }
      }
      finally
      {
        if ( db != null ) { db.Dispose (); }
      }

      // This runs only when no check returned early; the returns inside the try skip it, although
      // the finally block still disposes the database.
      Mdi.GetMdi ().AggregateAllChanges ();
      Mdi.GetMdi ().CentralEventHandler.On_Versionized_Data_Has_Been_Changed ();
    }

    #endregion Methods

    #region EventHandlers

    private void SynRadioCheckBox_MouseDown (object sender, MouseButtonEventArgs e)
    {
      if ( sender is SynRadioCheckBox synRadioCheckBox )
      {
        // Checked options are made exclusive within the same GroupName inside RadioPanel; options
        // outside the panel or in another group are left as they are.
        IEnumerable<SynRadioCheckBox> childCheckBoxes =
          UIHelper.FindLogicalChildren<SynRadioCheckBox> ( RadioPanel )
            .Where ( checkBox => checkBox.GroupName == synRadioCheckBox.GroupName );
        foreach ( SynRadioCheckBox childCheckBox in childCheckBoxes )
        {
          if ( childCheckBox != synRadioCheckBox )
          {
            childCheckBox.IsChecked = false;
          }
        }

        CheckUncheckUsedHoursInput ( synRadioCheckBox );

        // If the previous-year date was cleared, any option click puts the stored previous-year
        // Stichtag back into the picker.
        if ( GetJahresabschluss ().Vorjahresabschluss != null )
        {
          if ( PreviousReferenceDatePicker.SelectedDate == null )
          {
            PreviousReferenceDatePicker.SelectedDate = GetJahresabschluss ().Vorjahresabschluss.Stichtag;
          }
        }

        UpdateFinishEnabled ();
      }
    }

    /// <summary>
    /// The Border catches the preview event so that a click on a disabled picker still reaches this
    /// handler and can show the locked message.
    /// </summary>
    private void Stichtag_OnPreviewMouseDown (object sender, MouseButtonEventArgs e)
    {
      if ( !ReferenceDatePicker.IsEnabled )
      {
        e.Handled = true;
        MessageBoxWrapper.ShowMessageBox (
          Properties.Strings.MessageBoxWrapper_WarningMessage_StichtagIsLocked,
          Properties.Strings.MessageBoxWrapper_Title_StichtagIsLockedCaption, MessageBoxButtonEnum.OKButton,
          SynMessageBoxIcons.Exclamation );
      }
    }

    private void Vorjahresstichtag_PreviewMouseDown (object sender, MouseButtonEventArgs e)
    {
      // When there is no SourceId but a previous annual report exists, the click is swallowed and
      // the picker is reset to that report's Stichtag, so the date cannot be edited by hand.
      if ( !GetJahresabschluss ().SourceId.HasValue )
      {
        if ( GetJahresabschluss ().Vorjahresabschluss != null )
        {
          PreviousReferenceDatePicker.SelectedDate = GetJahresabschluss ().Vorjahresabschluss.Stichtag;
          e.Handled = true;
        }
      }
    }

    private void MandantJa_MouseDown (object sender, MouseButtonEventArgs e)
    {
      // Visibility follows the yes option's current state; whether MouseDown sees the state before
      // or after the toggle depends on SynRadioCheckBox.
      MandantDetailsPanel.Visibility = MandantYesOption.IsChecked ? Visibility.Visible : Visibility.Collapsed;
      UpdateFinishEnabled ();
    }

    private void MandantNein_MouseDown (object sender, MouseButtonEventArgs e)
    {
      // Choosing no only hides the details panel; the hours text stays and is still saved by
      // SaveMasks.
      if ( MandantNoOption.IsChecked )
      {
        MandantDetailsPanel.Visibility = Visibility.Collapsed;
      }

      UpdateFinishEnabled ();
    }

    #endregion EventHandlers
  }
}
