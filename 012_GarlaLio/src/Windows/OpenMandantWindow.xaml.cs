/*
 * Lets the user pick a client and one of its annual statements, with the mode deciding which
 * clients are loaded and which statements are offered. Construction sets the mode, titles the
 * window and fills the selector with clients. Picking a client refills the statement list. OK
 * copies both choices into SelectedMandant and SelectedJahresabschluss and closes with a true
 * dialog result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using LinqToDB;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows {
  /// <summary>
  /// Interaction logic for OpenMandantWindow.xaml
  /// </summary>
  public partial class OpenMandantWindow : Window {
    private Mandant _mandant;
    private Jahresabschluss _jahresabschluss;
    /// <summary>
    /// Stays Regular, the first member, when the parameterless constructor is used, because it is
    /// never assigned there; being readonly, the mode is fixed for the window's lifetime.
    /// </summary>
    private readonly OpenMandantMode _openMode;

    public OpenMandantWindow() {
      InitializeComponent();
      initialize();
    }

    public OpenMandantWindow(OpenMandantMode openMode) {
      InitializeComponent();
      // Must be set before initialize runs, because both the title and the client query branch on
      // the mode.
      _openMode = openMode;
      initialize();
    }

    public enum OpenMandantMode {
      Regular,
      Template,
      Buchungsdaten,
      Previous,
      // The modes below list the active clients with their visible statements, as Regular does.
      FrozenMandant,
      NoSelection,
      Mandantenauswahl,
      SelectJahresabschluss
    }

    /// <summary>
    /// Reset to null by initialize and filled only by Ok_Click, so after a cancelled dialog it
    /// stays null unless a caller assigned it.
    /// </summary>
    public Mandant SelectedMandant {
      get => _mandant;
      set => _mandant = value;
    }

    public Jahresabschluss SelectedJahresabschluss {
      get => _jahresabschluss;
      set => _jahresabschluss = value;
    }

    private void initialize() {
      setWindowTitleAccordingToMode();
      SelectedMandant = null;
      SelectedJahresabschluss = null;
      // Every client change in the selector recomputes the statement list through selectMandant.
      mandantSelector.MandantChangedEventHandler += (_, args) => selectMandant(args.Value);
      // The context is disposed at the end of this block, so statements are loaded eagerly with
      // LoadWith; selectMandant reads mandant.Jahresabschluesse after the connection is gone.
      using (var dbContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString())) {
        IEnumerable<Mandant> allMandants;
        if (OpenMandantMode.Template == _openMode) {
          allMandants = dbContext.Mandants.LoadWith(m => m.Jahresabschluesse);
        } else if (OpenMandantMode.Previous == _openMode) {
          // The previous years are those of the open client, so only that client is listed.
          var previousMandants = new List<Mandant>();
          previousMandants.AddRange(dbContext.Mandants.LoadWith(m => m.Jahresabschluesse).Where(m => m.Id == WpSingleton.Instance.CurrentMandant.Id));
          allMandants = previousMandants;
        } else {
          // The active clients of the current mode, without the preset client.
          allMandants = dbContext.AllMandants(true);
        }
        // ToList runs any still-deferred query, such as the Template one, while the connection is
        // open.
        mandantSelector.MandantItems = allMandants.ToList();
        // In Buchungsdaten mode the clients are still loaded, but their combo box is hidden.
        if (OpenMandantMode.Buchungsdaten == _openMode) 
          mandantSelector.MandantComboBox.Visibility = Visibility.Collapsed;
      }
    }

    private void selectMandant(Mandant mandant) {
      IEnumerable<Jahresabschluss> possibleJaps = mandant.Jahresabschluesse;
      // Template mode offers only invisible statements, Previous mode only those whose
      // balance-sheet date lies before the open year-end (of the open client), and all other modes only visible ones.
      if (OpenMandantMode.Template == _openMode) possibleJaps = possibleJaps.Where(Jahresabschluss.IsJapInvisible);
      else if (OpenMandantMode.Previous == _openMode) possibleJaps = possibleJaps.Where(jap => jap.Stichtag != null && jap.Stichtag < WpSingleton.Instance.CurrentJahresabschluss.Stichtag);
      else possibleJaps = possibleJaps.Where(Jahresabschluss.IsJapVisible);
      // Puts the statement with the latest balance-sheet date first.
      mandantSelector.JahresabschlussItems = possibleJaps
                                                                  .OrderByDescending(jap => jap.Stichtag)
                                                                  .ToList();
    }

    private void setWindowTitleAccordingToMode() {
      // Regular and every mode without its own header text keep this default title.
      var title = "WpSoft - " + StringLocalizer.Instance["OpenMandant.Title"];
      if (OpenMandantMode.Template == _openMode) title = "WpSoft - " + StringLocalizer.Instance["OpenMandant.BoxHeaderText_Template"];
      else if (OpenMandantMode.Buchungsdaten == _openMode) title = "WpSoft - " + StringLocalizer.Instance["OpenMandant.BoxHeaderText_Buchungsdaten"];
      else if (OpenMandantMode.Previous == _openMode) title = "WpSoft - " + StringLocalizer.Instance["OpenMandant.BoxHeaderText_Previous"];
      WindowHelper.SetTitle(this, title);
    }

    private void Ok_Click(object sender, RoutedEventArgs e) {
      var mandant = mandantSelector.SelectedMandant;
      var jahresabschluss = mandantSelector.SelectedJahresabschluss;

      // The client is checked before the statement. If either is missing, a warning appears and
      // the window stays open with nothing stored.
      if (mandant == null) {
        SynMessageBox.Show(StringLocalizer.Instance["FormFields.Mandant.NotSelectedWarning.Text"], StringLocalizer.Instance["FormFields.Mandant.Label"], MessageBoxButton.OK, SynMessageBoxIcons.Warning);
        return;
      }

      if (jahresabschluss == null) {
        SynMessageBox.Show(StringLocalizer.Instance["FormFields.Jahresabschluss.NotSelectedWarning.Text"], StringLocalizer.Instance["FormFields.Mandant.Label"], MessageBoxButton.OK, SynMessageBoxIcons.Warning);
        return;
      }

      // Reached only when both choices are present, so the two properties are always set together.
      _mandant = mandant;
      _jahresabschluss = jahresabschluss;
      DialogResult = true;
      Close();
    }
  }
}
