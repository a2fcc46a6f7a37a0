/*
 * Holds one document row of the attachment listing: its document, a title and a children flag.
 */
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente;

internal class DefaultElementViewModel : ViewModelBase
{
    public WpDocument WpDocument { get; set; }
    public string Title { get; set; }
    public bool HasChildren { get; set; }
}
