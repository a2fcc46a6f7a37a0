/*
 * Edits the company details of the client open in the program (names, address, used hours, a set
 * of exclusive options and an other-reason text) together with the reference date of its current
 * year-end and, for a start-up year, the date of the previous year-end. InitPage fills the
 * controls from the shared client and year-end objects held by WpSingleton. After that, every text
 * or date change re-runs CheckCanBeFinished, which lists each missing input as an open task on
 * SignaturePanel and decides whether the page can be finished. SavePage writes the controls back
 * into those same objects, stops with a warning at the first failed check, and otherwise attaches
 * them to a new database context and saves. WpSettingsManager settings store the own-year-end
 * answer and can lock the date pickers.
 */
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

    protected override bool HasAttachmentBox => false;

    #endregion Properties

    #region Methods

    /// <summary>
    /// The options box is shown only in a start-up year. The client and year-end are attached to a
    /// short-lived context while the controls are filled, and that context is disposed in the
    /// finally block even if filling throws, so SavePage must attach them again to its own context.
    /// </summary>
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

      WpSoftDatabase db = new WpSoftDatabase (WpSingleton.Instance.BuildCurrentConnectionString ());

      try
      {
        db.Attach (GetMandant ());
        db.Attach (GetJahresabschluss ());
        InitMasks ();
        // The reference picker starts enabled, and the setting overrides it only when it is
        // present, non-empty and parses as a bool. For example, "False" disables both pickers.
        // "no" fails TryParse, so the reference picker stays enabled and the previous picker keeps
        // its current state.
        ReferenceDatePicker.IsEnabled = true;
        WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager ();
        WpSetting showVorjahresstichtag =
          wpSettingsManager.GetJapSetting (
            Properties.Strings.WpSetting_Key_FirmaPage_ShowVorjahresstichtag);
        if ( showVorjahresstichtag != null
             && !string.IsNullOrEmpty ( showVorjahresstichtag.Value )
             && bool.TryParse ( showVorjahresstichtag.Value, out bool isEnabled ) )
        {
          ReferenceDatePicker.IsEnabled = isEnabled;
          PreviousReferenceDatePicker.IsEnabled = isEnabled;
        }
        wpSettingsManager.SaveAll ();
        // InitMasks fills the controls while their handlers are detached, so the finish state has
        // to be recomputed explicitly here.
        UpdateFinishEnabled ();
      }
      finally
      {
        db.Dispose ();
      }
    }

    private void InitMasks ()
    {
      List<TextBox> masks = new List<TextBox> ();
      masks.Add ( TxtAuditorName );
      masks.Add ( TxtCompanyName );
      masks.Add ( TxtPostalCode );
      masks.Add ( TxtStreet );
      masks.Add ( TxtCity );
      masks.Add ( TxtOtherReason );
      masks.Add ( TxtHours );
      // Handlers are detached before filling so that each assignment does not run a finish check
      // against half-filled data. Because removing a handler that is not attached does nothing,
      // this also stops repeated InitPage calls from attaching the handlers twice.
      masks.ForEach ( x => x.TextChanged -= textBoxTextChanged );
      ReferenceDatePicker.SelectedDateChanged -= EdtStichtag_OnSelectedDateChanged;
      PreviousReferenceDatePicker.SelectedDateChanged -= EdtStichtag_OnSelectedDateChanged;

      Jahresabschluss jahresabschluss = GetJahresabschluss ();
      Mandant mandant = GetMandant ();
      WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager ();
      TxtAuditorName.Text = mandant.AuditorName;
      TxtCompanyName.Text = mandant.MandantName;
      TxtPostalCode.Text = mandant.Plz;
      TxtStreet.Text = mandant.Strasse;
      TxtCity.Text = mandant.Ort;
      TxtHours.Text = mandant.UsedHours;
      // Unset nullable option flags show as unchecked.
      RadioPrimaryOption.IsChecked = mandant.PrimaryOption.GetValueOrDefault ();
      RadioQuaternaryOption.IsChecked = mandant.QuaternaryOption.GetValueOrDefault ();
      RadioSecondaryOption.IsChecked = mandant.SecondaryOption.GetValueOrDefault ();
      RadioTertiaryOption.IsChecked = mandant.TertiaryOption.GetValueOrDefault ();
      RadioNoneOption.IsChecked = mandant.NoneOption.GetValueOrDefault ();
      TxtOtherReason.Text = mandant.OtherReason;
      ReferenceDatePicker.SelectedDate = jahresabschluss.Stichtag;

      // Without a previous year-end, the previous-date picker keeps whatever date it already had.
      if ( jahresabschluss.PreviousJahresabschluss != null )
      {
        PreviousReferenceDatePicker.SelectedDate = jahresabschluss.PreviousJahresabschluss.Stichtag;
      }

      masks.ForEach (
        x =>
        {
          x.TextChanged += textBoxTextChanged;
        } );

      ReferenceDatePicker.SelectedDateChanged += EdtStichtag_OnSelectedDateChanged;
      PreviousReferenceDatePicker.SelectedDateChanged += EdtStichtag_OnSelectedDateChanged;

      // The own-year-end setting is seeded from the Yes option only while the initialization key
      // is absent.
      if ( !wpSettingsManager.ExistsJapSetting (
             Properties.Strings.WpSetting_Key_FirmaPage_HasOwnJahresabschlussInitialized ) )
      {
        WpSetting hasOwnJahresabschluss =
          wpSettingsManager.GetJapSetting (
            Properties.Strings.WpSetting_Key_FirmaPage_HasOwnJahresabschluss);
        hasOwnJahresabschluss.Value = MandantYesOption.IsChecked.ToString ();
        wpSettingsManager.SaveAll ();
      }

      // The details panel, which holds the hours input, is visible only when Yes is checked.
      MandantDetailsPanel.Visibility = MandantYesOption.IsChecked ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Copies the controls into the shared in-memory objects. Only the settings are persisted here.
    /// The entity changes reach the database later, through SavePage's SaveChanges on the same
    /// context. Hours are trimmed, and every other text is stored exactly as typed.
    /// </summary>
    private void SaveMasks (WpSoftDatabase db)
    {
      Jahresabschluss jahresabschluss = GetJahresabschluss ();
      Mandant mandant = GetMandant ();
      WpSettingsManager wpSettingsManager = WpSettingsManager.GetWpSettingsManager ();
      mandant.AuditorName = TxtAuditorName.Text;
      mandant.MandantName = TxtCompanyName.Text;
      mandant.Plz = TxtPostalCode.Text;
      mandant.Strasse = TxtStreet.Text;
      mandant.Ort = TxtCity.Text;
      WpSetting hasOwnJahresabschluss =
        wpSettingsManager.GetJapSetting (
          Properties.Strings.WpSetting_Key_FirmaPage_HasOwnJahresabschluss);
      hasOwnJahresabschluss.Value = MandantYesOption.IsChecked.ToString ();
      wpSettingsManager.SaveAll ();
      mandant.UsedHours = TxtHours.Text.Trim ();
      mandant.PrimaryOption = RadioPrimaryOption.IsChecked;
      mandant.QuaternaryOption = RadioQuaternaryOption.IsChecked;
      mandant.SecondaryOption = RadioSecondaryOption.IsChecked;
      mandant.TertiaryOption = RadioTertiaryOption.IsChecked;
      mandant.NoneOption = RadioNoneOption.IsChecked;
      mandant.OtherReason = TxtOtherReason.Text;
      // This can set the date to null when the picker is empty. SavePage rejects that case
      // afterwards, but only after this assignment has already been made.
      jahresabschluss.Stichtag = ReferenceDatePicker.SelectedDate;
      // The previous year-end is attached to the given context only when a date is written to it,
      // so SaveChanges on that context also stores its new date.
      if ( jahresabschluss.PreviousJahresabschluss != null )
      {
        if ( PreviousReferenceDatePicker.SelectedDate.HasValue )
        {
          db.Attach ( jahresabschluss.PreviousJahresabschluss );
          jahresabschluss.PreviousJahresabschluss.Stichtag = PreviousReferenceDatePicker.SelectedDate;
        }
      }
    }

    /// <summary>
    /// Both pickers share this handler, and it always refreshes using the current reference date,
    /// whichever picker changed.
    /// </summary>
    private void EdtStichtag_OnSelectedDateChanged (object sender, SelectionChangedEventArgs e)
    {
      RefreshUsePreviousJahresabschluss (ReferenceDatePicker.SelectedDate);
      UpdateFinishEnabled ();
    }

    private void textBoxTextChanged (object sender, TextChangedEventArgs e) { UpdateFinishEnabled (); }

    private void UpdateFinishEnabled ()
    {
      SignaturePanel.CanBeFinished = CheckCanBeFinished ();
    }

    /// <summary>
    /// The open-task list is cleared and rebuilt on each call, so it always reflects the current
    /// input. The method returns true only when no rule added a task.
    /// </summary>
    public override bool CheckCanBeFinished ()
    {
      SignaturePanel.ClearOpenTasks ();
      if ( string.IsNullOrEmpty ( TxtCompanyName.Text ) )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_FirmenbezeichnungIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtCity.Text ) )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_CityIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtStreet.Text ) )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_StreetIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtPostalCode.Text ) )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_PostalCodeIsRequired );
      }

      if ( string.IsNullOrEmpty ( TxtAuditorName.Text ) )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_AuditorNameIsRequired );
      }

      // The rule passes if any of the four named options is checked, or if None is checked with a
      // non-empty other reason. For example, only None checked with an empty reason adds the task.
      if ( !RadioSecondaryOption.IsChecked
           && !RadioPrimaryOption.IsChecked
           && !RadioQuaternaryOption.IsChecked
           && !RadioTertiaryOption.IsChecked
           && ( !RadioNoneOption.IsChecked || string.IsNullOrEmpty ( TxtOtherReason.Text ) ) )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_Uses_Other_Firmenname_IsNotChecked );
      }

      if ( ReferenceDatePicker.SelectedDate == null )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_StichtagIsNotChecked );
      }

      // The previous date is required only in a start-up year. A missing date and an invalid date
      // get different messages.
      if ( IsAnlaufjahr () )
      {
        if ( PreviousReferenceDatePicker.SelectedDate == null )
        {
          SignaturePanel.AddOpenTask (
            Properties.Strings.InfoMessage_PageNotCompleted_VorjahrestichtagIsNotChecked );
        }
        else if ( !PreviousReferenceDatePicker.SelectedDateIsValid )
        {
          SignaturePanel.AddOpenTask (
            Properties.Strings.InfoMessage_PageNotCompleted_VorjahrestichtagIsNotChecked_Validation );
        }
      }

      // A task is added when neither Yes nor No is checked, or when Yes is checked and the hours
      // are empty or whitespace only, such as "  ".
      if ( ( !MandantYesOption.IsChecked && !MandantNoOption.IsChecked )
           || MandantYesOption.IsChecked && string.IsNullOrWhiteSpace ( TxtHours.Text ) )
      {
        SignaturePanel.AddOpenTask (
          Properties.Strings.InfoMessage_PageNotCompleted_HasOwnJahresabschlussIsNotChecked );
      }

      return !SignaturePanel.HasOpenTasks;
    }

    /// <summary>
    /// SaveMasks runs first, so the shared objects and the settings are already changed even when a
    /// later check stops the save. The checks run in a fixed order, and the first one that fails
    /// shows its warning and returns. The finally block still disposes the context, but the
    /// main-window refresh at the end is skipped.
    /// </summary>
    public override void SavePage ()
    {
      WpSoftDatabase db = new WpSoftDatabase (WpSingleton.Instance.BuildCurrentConnectionString ());
      try
      {
        SaveMasks ( db );
        if ( string.IsNullOrEmpty ( GetMandant ().MandantName ) )
        {
          SynMessageBoxResult result = SynMessageBox.Show (
            Properties.Strings.InfoMessage_Missing_MandantLabel,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButton.OK, SynMessageBoxIcons.Exclamation );
          return;
        }

        // A true result from Exists stops the save with the invalid-label warning.
        if ( db.Exists ( GetMandant () ) )
        {
          SynMessageBoxResult result = SynMessageBox.Show (
            Properties.Strings.InfoMessage_Invalid_MandantLabel,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButton.OK, SynMessageBoxIcons.Exclamation );
          return;
        }

        if ( !ReferenceDatePicker.SelectedDate.HasValue )
        {
          SynMessageBoxResult result = SynMessageBox.Show (
            Properties.Strings.InfoMessage_DateStichtagIsInvalid,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButton.OK, SynMessageBoxIcons.Exclamation );
          return;
        }

        if ( IsAnlaufjahr () )
        {
          if ( !PreviousReferenceDatePicker.SelectedDate.HasValue )
          {
            SynMessageBoxResult result = SynMessageBox.Show (
              Properties.Strings.InfoMessage_DateVorjahrstichtagIsInvalid,
              Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
              MessageBoxButton.OK, SynMessageBoxIcons.Exclamation );
            return;
          }
        }

        // An overlap of this year-end's date range with the client's other year-ends, as reported
        // by the database, stops the save.
        if ( db.HasDateRangeIntersections ( GetMandant (), GetJahresabschluss () ) )
        {
          SynMessageBoxResult result = SynMessageBox.Show (
            Properties.Strings.InfoMessage_Invalid_DateRange_Intersected,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButton.OK, SynMessageBoxIcons.Exclamation );
          return;
        }

        if ( MandantYesOption.IsChecked
             && string.IsNullOrEmpty ( TxtHours.Text ) )
        {
          SynMessageBox.Show (
            Properties.Strings.InfoMessage_MissingMandantIncome,
            Properties.Strings.MessageBoxWrapper_Title_WarningCaption,
            MessageBoxButton.OK, SynMessageBoxIcons.Exclamation );
          return;
        }

        // Both objects are attached to this context only after every check has passed.
        db.Attach ( GetMandant () );
        db.Attach ( GetJahresabschluss () );
        try
        {
          // The edit date is stamped before SaveChanges, so it is stored in the same save.
          UpdateChangeInformation ();
          db.SaveChanges ();
          // The saved event is raised only when SaveChanges did not throw.
          RaisePageSavedEvent ();
        }
        catch ( Exception exception )
        {
          // A database error is only reported. Execution then continues below, so the date
          // reassignment and the main-window refresh still run.
          SynMessageBoxResult result = SynMessageBox.Show (
            string.Format ( Properties.Strings.InfoMessage_DatabaseErrorFormat, exception.Message ),
            Properties.Strings.MessageBoxWrapper_Title_ErrorCaption,
            MessageBoxButton.OK, SynMessageBoxIcons.Exclamation );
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

      // This is reached after any save attempt, successful or not, but not after a validation
      // return.
      MainWindow.Instance?.RefreshAll ();
    }

    // The client and year-end the page edits are the ones open in the program.
    private Mandant GetMandant () => WpSingleton.Instance.CurrentMandant;

    private Jahresabschluss GetJahresabschluss () => WpSingleton.Instance.CurrentJahresabschluss;

    // The start-up year (opening balance) of the company.
    private bool IsAnlaufjahr () => GetJahresabschluss ().IsStartup == true;

    // The value these would set (Uses_Other_Firmenname_When_First_Jahresabschluss) exists in no
    // entity of this program, and no file shows what they do: they change nothing.
    private void InitUsePreviousJahresabschluss () { }

    private void RefreshUsePreviousJahresabschluss (DateTime? stichtag) { }

    // No file shows what an option click does to the used-hours input: it changes nothing.
    private void CheckUncheckUsedHoursInput (SynRadioCheckBox synRadioCheckBox) { }

    // The client's edit date is the change information it holds.
    private void UpdateChangeInformation () { GetMandant ().BearbeitetAm = DateTime.Now; }

    #endregion Methods

    #region EventHandlers

    /// <summary>
    /// Makes the boxes in RadioPanel behave like a radio group: every other box in its logical tree
    /// with the same GroupName is unchecked, and the clicked box is left as it is. An empty
    /// previous date is then filled from the previous year-end before the finish state is
    /// rechecked.
    /// </summary>
    private void SynRadioCheckBox_MouseDown (object sender, MouseButtonEventArgs e)
    {
      if ( sender is SynRadioCheckBox synRadioCheckBox )
      {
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

        if ( GetJahresabschluss ().PreviousJahresabschluss != null )
        {
          if ( PreviousReferenceDatePicker.SelectedDate == null )
          {
            PreviousReferenceDatePicker.SelectedDate = GetJahresabschluss ().PreviousJahresabschluss.Stichtag;
          }
        }

        UpdateFinishEnabled ();
      }
    }

    /// <summary>
    /// When a setting has disabled the reference picker, the click is marked handled so the picker
    /// does not react, and a lock message explains why.
    /// </summary>
    private void Stichtag_OnPreviewMouseDown (object sender, MouseButtonEventArgs e)
    {
      if ( !ReferenceDatePicker.IsEnabled )
      {
        e.Handled = true;
        SynMessageBox.Show (
          Properties.Strings.MessageBoxWrapper_WarningMessage_StichtagIsLocked,
          Properties.Strings.MessageBoxWrapper_Title_StichtagIsLockedCaption, MessageBoxButton.OK,
          SynMessageBoxIcons.Exclamation );
      }
    }

    /// <summary>
    /// For a year-end without SourceId that has a previous year-end, a click resets the picker to
    /// the stored previous date and swallows the click, so no other date can be picked. With a
    /// SourceId, the click goes through normally.
    /// </summary>
    private void Vorjahresstichtag_PreviewMouseDown (object sender, MouseButtonEventArgs e)
    {
      if ( !GetJahresabschluss ().SourceId.HasValue )
      {
        if ( GetJahresabschluss ().PreviousJahresabschluss != null )
        {
          PreviousReferenceDatePicker.SelectedDate = GetJahresabschluss ().PreviousJahresabschluss.Stichtag;
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Panel visibility follows the Yes state as it is when this handler runs.
    /// </summary>
    private void MandantJa_MouseDown (object sender, MouseButtonEventArgs e)
    {
      MandantDetailsPanel.Visibility = MandantYesOption.IsChecked ? Visibility.Visible : Visibility.Collapsed;
      UpdateFinishEnabled ();
    }

    /// <summary>
    /// The No option can only collapse the details panel, never show it.
    /// </summary>
    private void MandantNein_MouseDown (object sender, MouseButtonEventArgs e)
    {
      if ( MandantNoOption.IsChecked )
      {
        MandantDetailsPanel.Visibility = Visibility.Collapsed;
      }

      UpdateFinishEnabled ();
    }

    #endregion EventHandlers
  }
}
