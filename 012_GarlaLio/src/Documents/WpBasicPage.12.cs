using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.DataAccess;
using SoftMessageBox = MinoTia.Wpf.SoftMessageBox;

namespace GarlaLio.Documents
{
	#region WpBasicPage

	public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
	{
		#region enum BeforeClosingAnswer

		/// <summary>
		/// Answers a user can give before a page closes.
		/// </summary>
		public enum BeforeClosingAnswer
		{
			/// <summary>
			/// Listed first, so it has value zero: an unset field of this type reads as NoAnswer
			/// until a choice is stored.
			/// </summary>
			NoAnswer,
			Save,
			DontSave,
			Cancel
		}

		#endregion




	}

	#endregion
}
