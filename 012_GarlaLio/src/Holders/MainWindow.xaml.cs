using System;
using System.Media;
using System.Windows;
using System.Windows.Input;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.DataBackup.Services;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;
using GarlaLio.Windows.FreezingWindow;
using GarlaLio.WpSettings;

using Holders;

namespace GarlaLio
{

	/// <summary>
	/// Interaktionslogik für MainWindow.xaml
	/// </summary>
	internal partial class MainWindow : Window
	{


		public void ShowWarning(string text)
		{
			// The warning is shown only while more than 256 MB (268435456 bytes) of working set is
			// available.
			if (Helper.GetAvailableWorkingSet() > 268435456)
			{
				var result = SynMessageBox.ShowCancel(text);
			}
		}
		#region Datenbank
		#region Mandanten
		#endregion
		#region Mandanten DataBackup
		#endregion
		#region Remote-staff
		#endregion
		#region Jahresabschlüsse

		#endregion
		#endregion
	}
}
