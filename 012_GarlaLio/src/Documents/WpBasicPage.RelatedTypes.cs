using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.DataAccess;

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
			Cancel,
			/// <summary>Set by the main window's closing handler once it has dealt with the page.</summary>
			Closed
		}

		#endregion




	}

	#endregion

	#region DocumentDataManager

	/// <summary>
	/// Saves the form data of the page it was created for; WpBasicPage.IsPageDirty finds it
	/// through the page's ContextId. Pages set their ContextId after construction, so the lookup
	/// reads it when asked.
	/// </summary>
	public class DocumentDataManager
	{
		private static readonly System.Collections.Generic.List<WeakReference> managers = new System.Collections.Generic.List<WeakReference>();

		private readonly WpBasicPage page;

		public DocumentDataManager(WpBasicPage page)
		{
			this.page = page;
			lock (managers)
			{
				managers.RemoveAll(m => !m.IsAlive);
				managers.Add(new WeakReference(this));
			}
		}

		public static DocumentDataManager GetBy(string context)
		{
			lock (managers)
			{
				foreach (WeakReference reference in managers)
				{
					if (reference.Target is DocumentDataManager manager && manager.page.ContextId == context)
						return manager;
				}
			}
			return null;
		}

		public bool SaveDocumentFormData(WpBasicPage dataPage)
		{
			dataPage.SavePage();
			return true;
		}

		/// <summary>
		/// Ends the registration, so GetBy no longer finds the disposed page.
		/// </summary>
		public void Dispose()
		{
			lock (managers)
			{
				managers.RemoveAll(m => !m.IsAlive || m.Target == this);
			}
		}
	}

	#endregion

	#region FirmaBasicPage

	/// <summary>
	/// Base of the company pages (FirmaPage, GrundsatzfragenPage).
	/// </summary>
	public class FirmaBasicPage : WpBasicPage
	{
	}

	#endregion
}

namespace GarlaLio.Documents.GesamtU
{
	/// <summary>
	/// Base of the overall-assessment pages (GesamtU); pages show or hide their parts in
	/// UpdateVisibility.
	/// </summary>
	public partial class WpGesamtUBasicPage : WpBasicPage
	{
		protected virtual void UpdateVisibility()
		{
		}
	}
}

namespace GarlaLio.Documents.Helpers
{
	/// <summary>
	/// Printing of a page through the WpPrinter (print, preview, save as PDF). While printing is
	/// stopped, IsPrintingStopped is true.
	/// </summary>
	public static class PrintSignatures
	{
		private static int stopCount;

		public static bool IsPrintingStopped => stopCount > 0;

		public static void StopPrinting()
		{
			System.Threading.Interlocked.Increment(ref stopCount);
		}

		public static void ContinuePrinting()
		{
			if (System.Threading.Interlocked.Decrement(ref stopCount) < 0)
			{
				System.Threading.Interlocked.Exchange(ref stopCount, 0);
			}
		}

		public static GarlaLio.Reports.WpPrinter GetSelectedPrinter()
		{
			return new GarlaLio.Reports.WpPrinter();
		}

		public static void PrintDirectly(GarlaLio.Reports.WpPrinter printer, WpBasicPage page)
		{
			printer.PrintDirectly(page);
		}

		public static void PrintWithOptions(GarlaLio.Reports.WpPrinter printer, WpBasicPage page)
		{
			printer.PrintPreview(page);
		}

		/// <summary>
		/// Prints the page into a PDF file and gives its path (empty when nothing was printed).
		/// </summary>
		public static string SaveAs(GarlaLio.Reports.WpPrinter printer, WpBasicPage page, bool onlyFinishedDocuments)
		{
			return printer.PrintToPdf(page, onlyFinishedDocuments);
		}

		/// <summary>
		/// Puts the printed PDF at the file name the user chose; errors go to the caller.
		/// </summary>
		public static void PrintToPDFFileWithoutErrorMessages(string printedPdf, string fileName, bool overwrite)
		{
			System.IO.File.Copy(printedPdf, fileName, overwrite);
		}
	}
}
