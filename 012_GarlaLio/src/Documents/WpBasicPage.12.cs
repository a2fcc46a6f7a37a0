using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using MinoTia.Primitives.Extensions;
using MinoTia.Wpf;
using MinoTia.Wpf.Extensions;
using MinoTia.Wpf.Primitives;
using GarlaLio.DataAccess;
using GarlaLio.DataAccess.ADO;
using GarlaLio.DataAccess.BusinessLayer;
using GarlaLio.DataAccess.CommandsAndValues;
using GarlaLio.DataAccess.DataTables;
using GarlaLio.DataAccess.Distribution;
using GarlaLio.DataAccess.Enums;
using GarlaLio.DataAccess.Interface.Delegates;
using WpSoft.Controls_;
using GarlaLio.DataAccess.Interface;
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
