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
    static GrundsatzfragenPage()
    {
      Logger = LogManager.GetLogger(typeof(GrundsatzfragenPage));
      InvolvedGroupNames = new[]
      {
        "Wp1Group", "WpPkgPlanungGroup", "WpSchichtenGroup"
      };
      InvalidFileNameChars = Path.GetInvalidFileNameChars().Select(c => c.ToString()).ToArray();
    }

    public bool IsMusterbericht => CurrentContext.IsMusterbericht;

    public bool IsStartup => (_DocumentModel?.IsStartup ?? false);

    public bool IsNotStartup => !(_DocumentModel?.IsStartup ?? false);

    public bool IsDatev => CurrentContext.IsDatev;

    public bool IsGmbhCoKg => _DocumentModel?.IsGmbhCoKg ?? false;

    /// <summary>
    /// The setting is read only when the key exists; a missing key or no document model gives
    /// false.
    /// </summary>
    private bool _printLogoZm => _DocumentModel?.Settings.Keys.Contains("PrintLogoZm") == true 
                               && (bool) _DocumentModel.Settings["PrintLogoZm"];

    public System.Collections.ObjectModel.ObservableCollection<ShareHolder> Komplementaere
    {
      get
      {
        // The list is built from the XML once, on first read, and reused afterwards; later changes
        // to the XML are not reread.
        if (FirstShareHolders == null)
        {
          FirstShareHolders = new System.Collections.ObjectModel.ObservableCollection<ShareHolder>();
          // Element returns null when there is no "Komplementaere" node, so SafeSelectNodes is
          // called on a possibly null element.
          foreach (var nodeAsT in _DocumentModel.EstValues.Holder.Element(XName.Get("Komplementaere"))
            .SafeSelectNodes("./ShareHolder"))
          {
            FirstShareHolders.Add(nodeAsT);
          }
          // Raised inside the getter so views bound before the list existed pick up the new
          // collection.
          OnChange(nameof(Komplementaere));
        }
        return FirstShareHolders;
      }
    }

    public System.Collections.ObjectModel.ObservableCollection<ShareHolder> Kommanditisten
    {
      get
      {
        if (SecondShareHolders == null)
        {
          SecondShareHolders = new System.Collections.ObjectModel.ObservableCollection<ShareHolder>();
          foreach (var nodeAsT in _DocumentModel.EstValues.Holder.Element(XName.Get("Kommanditisten"))
            .SafeSelectNodes("./ShareHolder"))
          {
            SecondShareHolders.Add(nodeAsT);
          }
          OnChange(nameof(Kommanditisten));
        }
        return SecondShareHolders;
      }
    }

    public double Percentage
    {
      get
      {
        return percentageValue;
      }
      set
      {
        percentageValue = value;
        // IsPercentageValid is raised along with Percentage so bindings on the validity flag
        // refresh when the value changes.
        OnChange(nameof(Percentage));
        OnChange(nameof(IsPercentageValid));
      }
    }

    /// <summary>
    /// Only a GmbH &amp; Co. KG is checked; other company types always count as valid. The limited
    /// partners' shares must sum to 100 within 100 * double.Epsilon, so a total like 99.999 is
    /// invalid.
    /// </summary>
    public bool IsPercentageValid => IsGmbhCoKg ? (Math.Abs(Kommanditisten.Sum(kommanditist => kommanditist.Percentage) - 100) < 100 * double.Epsilon) : true;

    public string SelectedExceeding
    {
      get
      {
        return label;
      }
      set
      {
        label = value;
      }
    }

    public ComboBoxItem SelectedLineHeight
    {
      get
      {
        return selectedLineHeight;
      }
      set
      {
        // Assigning the same item again raises no change notification.
        if (selectedLineHeight == value)
          return;

        selectedLineHeight = value;
        OnChange(nameof(SelectedLineHeight));
      }
    }

    /// <summary>
    /// Requires both republishing and a due date on or after 14 December 2018.
    /// </summary>
    public bool DueDate20181214OrLater => 
      CurrentContext.WillBeRepublished && LogicalDueDate >= new DateTime(2018, 12, 14);

    public GrundsatzfragenPage()
    {
      fixedDate = CurrentContext.WpDocument.WpProtokoll.PrüfungVom;
      // Each Tag is the spacing in steps of 10, from 10 for one and a half lines up to 100 for six
      // lines.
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
