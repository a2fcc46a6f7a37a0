using GarlaLio.Commands;
using GarlaLio.Converters;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;

namespace GarlaLio.MVVM.ViewModel
{
	/// <summary>
	/// Base for a single tab in a WpTabbedViewModel.
	/// </summary>
	public abstract partial class WpTabViewModel : WpViewModel
	{
		/// <summary>
		/// Abstract so each tab decides its own enabled state.
		/// </summary>
		public abstract bool IsEnabled { get; }

		/// <summary>
		/// A tab is shown unless its page hides it; hidden tabs are skipped by the tabbed view
		/// model's finished/approved state and page navigation.
		/// </summary>
		public bool IsVisible { get; set; } = true;

		/// <summary>
		/// Export and print options are created once per tab and live as long as it.
		/// </summary>
		private readonly SynXMLDocumentParams _exportOptions = new SynXMLDocumentParams();
		public SynXMLDocumentParams ExportOptions { get { return _exportOptions; } }

		private readonly WpPrintOptions _printOptions = new WpPrintOptions();
		public WpPrintOptions PrintOptions { get { return _printOptions; } }

		public WpTabViewModel(WpDocument document, WpFormalfeld formalfeld) : base(document, formalfeld)
		{ }
	}
}
