/*
 * A checklist tree item carrying two commands, given at construction; the checklist tab filters
 * these items out of its displayed lists.
 */
using System.Windows.Input;
using MinoTia.Algorithm;
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
	public class ButtonViewModel : TTreeItem<WpTree, ITreeItem, ITreeItem>
	{
		/// <summary>
		/// The item joins its parent's tree, so a null parent throws when the base constructor
		/// reads parent.Tree.
		/// </summary>
		public ButtonViewModel(AuftragsPlanungRepository repository, CategoryViewModel parent, ICommand command, ICommand commandPreheader)
			: base(parent.Tree, parent)
		{
			this.Command = command;
			this.CommandCreatePreheader = commandPreheader;
		}

		public ICommand Command { get; private set; }
		public ICommand CommandCreatePreheader { get; private set; }
	}
}
