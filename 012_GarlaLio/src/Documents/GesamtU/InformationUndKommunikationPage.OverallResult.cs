using System.ComponentModel;

namespace GarlaLio.Documents.GesamtU;

public partial class InformationUndKommunikationPage
{
    /// <summary>
    /// The overall assessment the page reads. The main page that fills it exists nowhere in this
    /// build, so the page holds its own and nothing sets its values.
    /// </summary>
    private readonly GesamtUMainPageViewModel wpMainPageVM = new GesamtUMainPageViewModel();

    /// <summary>
    /// Enables the result panel; no live code shows which panel or rule, so nothing changes.
    /// </summary>
    private void EnableResultPanel()
    {
    }

    /// <summary>
    /// Works out the overall result from the ticked risks; no live code shows the rule, so the
    /// result stays as it is.
    /// </summary>
    private void CreateResult()
    {
    }
}

/// <summary>
/// View model of the overall-assessment main page, with the members the page reads.
/// </summary>
internal sealed class GesamtUMainPageViewModel
{
    public GesamtUResult Result { get; } = new GesamtUResult();
}

internal sealed class GesamtUResult : INotifyPropertyChanged
{
    public int OverAllDangerLevelId { get; set; }

    public bool FremdeBetriebsstaetten { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
