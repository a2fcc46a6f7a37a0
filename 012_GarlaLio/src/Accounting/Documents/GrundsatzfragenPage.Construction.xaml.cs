/*
 * Sets up the line-height choices and shared static data for the Grundsatzfragen page. The static
 * constructor fills the logger, the three involved group names and the list of invalid file-name
 * characters. The instance constructor builds ten line-height options and then loads the XAML.
 * SelectedLineHeight raises a change notification only when the selection really changes.
 */
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;
using GarlaLio.Documents;
using ShareHolder = GarlaLio.Models.Entities.ShareHolder;

namespace GarlaLio.Accounting.Documents
{
  /// <summary>
  /// Interaktionslogik für GrundsatzfragenPage.xaml
  /// </summary>
  public partial class GrundsatzfragenPage : FirmaBasicPage
  {
    /// <summary>
    /// Runs once per type before first use, so every page instance shares these values.
    /// </summary>
    static GrundsatzfragenPage()
    {
      Logger = LogManager.GetLogger(typeof(GrundsatzfragenPage));
      InvolvedGroupNames = new[]
      {
        "Wp1Group", "WpPkgPlanungGroup", "WpSchichtenGroup"
      };
      // Each invalid character is stored as a one-character string rather than a char.
      InvalidFileNameChars = Path.GetInvalidFileNameChars().Select(c => c.ToString()).ToArray();
    }

    public ComboBoxItem SelectedLineHeight
    {
      get
      {
        return selectedLineHeight;
      }
      set
      {
        // Reference comparison of ComboBoxItem objects: re-selecting the same item raises no
        // change event.
        if (selectedLineHeight == value)
          return;

        selectedLineHeight = value;
        NotifyPropertyChanged(nameof(SelectedLineHeight));
      }
    }

    public GrundsatzfragenPage()
    {
      // The audit-protocol date (CurrentContext.WpDocument.WpProtokoll.PrüfungVom) has no record in
      // this data model, and the field is read nowhere: it keeps its default.
      fixedDate = null;
      // Ten options with tags rising by 10, from 10 for the first to 100 for the last. The list is
      // filled before InitializeComponent, so it already exists when the XAML loads.
      LineHeightOptions = new System.Collections.ObjectModel.ObservableCollection<ComboBoxItem>()
      {
        new ComboBoxItem{Tag = 10,Content = Strings.Instance._1Linehalf},
        new ComboBoxItem{Tag = 20,Content = Strings.Instance._2Line},
        new ComboBoxItem{Tag = 30,Content = Strings.Instance._2Linehalf},
        new ComboBoxItem{Tag = 40,Content = Strings.Instance._3Line},
        new ComboBoxItem{Tag = 50,Content = Strings.Instance._3Linehalf},
        new ComboBoxItem{Tag = 60,Content = Strings.Instance._4Line},
        new ComboBoxItem{Tag = 70,Content = Strings.Instance._4Linehalf},
        new ComboBoxItem{Tag = 80,Content = Strings.Instance._5Line},
        new ComboBoxItem{Tag = 90,Content = Strings.Instance._5Linehalf},
        new ComboBoxItem{Tag = 100,Content = Strings.Instance._6Line}
      };
      this.InitializeComponent();
    }
  }
}
