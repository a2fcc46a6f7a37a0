namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
	/// <summary>
	/// Tree node for a text entry in the checklist; like ButtonViewModel, the checklist tab filters
	/// it out of the displayed items. Nothing creates one in this build.
	/// </summary>
	public class TextViewModel
	{
	}
}
