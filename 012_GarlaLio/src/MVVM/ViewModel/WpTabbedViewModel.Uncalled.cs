using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio.Commands;
using GarlaLio.Models.Entities;
using MinoTia;
using System.Collections.Specialized;

namespace GarlaLio.MVVM.ViewModel
{

	/// <summary>
	/// Tab view model whose finished and approved states are aggregated from its tabs; tab events
	/// are wired through the Tabs collection.
	/// </summary>
	public abstract partial class WpTabbedViewModel : WpViewModel
	{

		private DelegateCommand _nextPageCommand;
		public DelegateCommand NextPage
		{
			get
			{
				if (_nextPageCommand == null)
				{
					_nextPageCommand = new DelegateCommand(() =>
					{
						if (IsValid())
						{
							// Defaults to Yes so navigation proceeds when there is nothing to
							// save.
							SynMessageBoxResult result = SynMessageBoxResult.Yes;
							if (Tabs != null && SelectedIndex < Tabs.Count && SelectedIndex >= 0)
							{
								WpTabViewModel vm = Tabs[SelectedIndex];
								if (vm.CanBeSaved())
								{
									var errors = new List<String>();
									errors.Add(vm.GetErrorMessage());
									result = SynMessageBox.Show(errors);
									if (result == SynMessageBoxResult.Yes)
									{
										vm.SavePage();
									}
								}
							}
							// No still advances without saving; only Cancel stays on the current
							// tab.
							if (result != SynMessageBoxResult.Cancel)
							{
								SelectedIndex++;
							}
						}
					});
				}
				return _nextPageCommand;
			}
		}
	}
}
