using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MinoTia;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents
{
	public partial class AuftragsplanungPage
	{
		private bool isLoading;

		public void StartLoading()
		{
			Loader.Visibility = Visibility.Visible;
			isLoading = true;
		}

		public void EndLoading()
		{
			// Only the first EndLoading after StartLoading does anything. Repeated calls are
			// ignored.
			if (isLoading)
			{
				NotifyPropertyChanging();
				isLoading = false;
				Loader.Visibility = Visibility.Collapsed;
				foreach (var page in ActivePages())
				{
					var vm = (page as WpBasicPage).WpDataContext as WpTabViewModel;
					if (vm != null)
					{
						vm.ReloadView();
					}
				}
				// These are raised after the tabs reload so the bindings read the refreshed state.
				DelayedNotifyPropertyChanged(() => IsMainPageFinished);
				DelayedNotifyPropertyChanged(() => IsMainPageApproved);
			}
		}
	}
}
