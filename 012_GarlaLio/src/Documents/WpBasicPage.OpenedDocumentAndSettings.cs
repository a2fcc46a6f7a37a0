namespace GarlaLio.Documents
{
	using GarlaLio.Models.Entities;

	public partial class WpBasicPage
	{
		/// <summary>A document opened inside the page; nothing sets it, so it stays null.</summary>
		public WpDocument OpenedDocument { get; set; }

		/// <summary>Nothing sets this flag, so it stays false.</summary>
		public bool IsInteractiveDocumentPage { get; set; }

		/// <summary>The list view control of the page; nothing sets it, so it stays null.</summary>
		public System.Windows.DependencyObject ucListViewControl { get; set; }

		/// <summary>Settings the attachment services set on the page.</summary>
		public WpBasicPageGenericSettings GenericSettings { get; } = new WpBasicPageGenericSettings();
	}

	public class WpBasicPageGenericSettings
	{
		/// <summary>Set when the user agreed to close the page's open attachments.</summary>
		public bool CloseAttachments { get; set; }
	}
}
