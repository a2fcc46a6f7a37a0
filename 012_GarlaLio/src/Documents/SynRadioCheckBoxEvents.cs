using Microsoft.Practices.Prism.Events;
using MinoTia;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Events a page subscribes for each of its radio check boxes (WpBasicPage_Loaded keeps the tokens on the box).
    /// </summary>
    public class SynRadioCheckBox_Valued : CompositePresentationEvent<SynRadioCheckBox> { }

    public class RequestGroupCheckBoxes : CompositePresentationEvent<SynRadioCheckBox> { }
}
