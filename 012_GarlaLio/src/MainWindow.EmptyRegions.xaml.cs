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
