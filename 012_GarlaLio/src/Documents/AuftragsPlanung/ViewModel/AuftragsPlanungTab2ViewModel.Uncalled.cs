using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using GarlaLio.Documents.AuftragsPlanung.View;
using GarlaLio.Models;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    // Members nothing calls (grep src/, XAML too); they need names that exist nowhere. Kept out of the build.
    public partial class AuftragsPlanungTab2ViewModel
    {
		protected void OnStartCanBeFinished(bool startChecking)
		{
			if (ParentView.IsLagerOrRolle)
			{
				CanBeFinishedChanged?.Invoke(startChecking);
			}
		}

    }
}
