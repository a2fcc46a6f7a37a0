/*
 * Tears down a page and provides its printing and PDF-export hooks. Dispose first disposes
 * sub-pages, then detaches handlers from the entity, attachment box, event aggregator, rich text
 * boxes and tab container. It then clears data contexts and command bindings. PropertyChanged
 * keeps its handlers in one delegate field, which is updated without locks and read by both the
 * immediate and the delayed notification paths. Printing methods wrap the PrintSignatures helper
 * calls between StopPrinting and ContinuePrinting, and SaveAsPdf offers to retry when PDF creation
 * throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;

using Microsoft.Win32;

using MinoTia;

using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Events;
using GarlaLio.Events.Attachments;
using GarlaLio.Models;
using GarlaLio.Models.Attachments;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;


using GarlaLio.Converters;
using GarlaLio.Documents.Helpers.WpDocumentSignature;


namespace GarlaLio.Documents
{
	public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, MinoTia.IHasEventAggregator
	{
		#region Dispose
		#region IDisposible-Members
		/// <summary>
		/// Dispose-Methode
		/// </summary>
		public virtual void Dispose()
		{
			// Sub-pages are disposed before anything else because HasSubPages depends on
			// subPagesContainer, which is set to null further down; after that, the check would
			// report no sub-pages.
			if (HasSubPages)
				foreach (WpBasicPage page in Pages)
				{
					page.Dispose();
				}

			ParentPage = null;

			// Only the first signature control found in the logical tree is detached.
			var signature = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();
			if (signature != null)
				signature.DataContext = null;

			if (DocumentEntity != null)
			{
				// The handler is removed before `DocumentEntity` is cleared; after the reset, the old
				// entity can no longer be reached to unsubscribe.
				DocumentEntity.EntityStateChanged -= WpBasicPage_EntityStateChanged;
				DocumentEntity = null;
			}

			// Only the first attachment box is handled; its list source is cleared and the two
			// handlers this page attached are removed so the box no longer references the page.
			var attachment = UIHelper.FindLogicalChildren<SynAttachmentBox>(this).FirstOrDefault();
			if (attachment != null)
			{
				attachment.AttachmentList.ItemsSource = null;
				attachment.AttachmentActionChanged -= AttachmentBox_AttachmentActionChanged;
				attachment.FilesDropped -= AddDroppedFiles;
			}

			var eventAggregatorAtt1 = this.EventAggregator;
			if (eventAggregatorAtt1 != null)
			{
				eventAggregatorAtt1.GetEvent<AttachmentRemovedEvent>()
					.Unsubscribe(OnAttachmentRemoved);
			}

			var eventAggregatorAtt2 = this.EventAggregator;
			if (eventAggregatorAtt2 != null)
			{
				eventAggregatorAtt2.GetEvent<AttachmentRenamedEvent>()
					.Unsubscribe(OnAttachmentRenamed);
			}

			this.EventAggregator.GetEvent<EditNoteEvent>()
				.Unsubscribe(OnEditNoteRequested);

			var eventAggregatorAttNote = this.EventAggregator;
			if (eventAggregatorAttNote != null)
			{
				eventAggregatorAttNote.GetEvent<NoteChangedEvent>()
					.Unsubscribe(OnNoteChanged);
			}

			var eventAggregatorAttNoteDelete = this.EventAggregator;
			if (eventAggregatorAttNoteDelete != null)
			{
				eventAggregatorAttNoteDelete.GetEvent<DeleteNoteEvent>()
					.Unsubscribe(OnDeleteNoteRequested);
			}

			if (DocumentDataManager != null)
			{
				DocumentDataManager.Dispose();
				DocumentDataManager = null;
			}

			// Only selectors with IsSynchronizedWithCurrentItem set to true are cleaned here;
			// other elements keep their data context until the page's own cleanup at the end.
			IEnumerable<UIElement> dataBindingUIElements = UIHelper.FindLogicalChildren<UIElement>(this).Where(ui => (ui as Selector)?.IsSynchronizedWithCurrentItem == true);
			foreach (UIElement ui in dataBindingUIElements)
			{
				DependencyObjectHelper.CleanUpDataContext(ui);
				ui.CommandBindings.Clear();
			}
			IEnumerable<SynRichTextBox> richTextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(this);
			foreach (SynRichTextBox richTextBox in richTextBoxes)
			{
				// The handler is removed before the box is disposed so that no notification from
				// the disposed box can reach this page.
				richTextBox.PropertyChanged -= SynRichTextBoxPropertyChanged;

				DependencyObjectHelper.CleanUpDataContext(richTextBox);
				richTextBox.CommandBindings.Clear();

				richTextBox.Dispose();
			}

			if (subPagesContainer is object)
			{
				subPagesContainer.Items.Clear();
				// A handler added through a DependencyPropertyDescriptor stays registered until it
				// is removed explicitly, so the same descriptor is used here to undo the
				// registration made in the SubPagesContainer setter.
				DependencyPropertyDescriptor prop = DependencyPropertyDescriptor.FromProperty(Selector.SelectedIndexProperty, typeof(TabControl));
				prop.RemoveValueChanged(SubPagesContainer, SubPagesContainer_SelectedItemChanged);
				subPagesContainer.PreviewMouseLeftButtonDown -= subPagesContainer_PreviewMouseLeftButtonDown;
				subPagesContainer = null;
			}

			// The page's own data context and command bindings are cleared last, after every child
			// has been handled.
			DependencyObjectHelper.CleanUpDataContext(this);
			CommandBindings.Clear();
		}
		#endregion IDisposible-Members
		#endregion Dispose

		#region PropertyChanged (INotifyPropertyChanged)
		/// <summary>PropertyChanged-Delegate</summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler original;
				PropertyChangedEventHandler newHandler;

				// Delegates are immutable, so the combined list is built from a snapshot and
				// swapped in only if the field still holds that snapshot; if another thread
				// changed it in between, the loop retries with the new value.
				do
				{
					original = this.propertyChangedHandler;
					newHandler = (PropertyChangedEventHandler)Delegate.Combine(original, value);
				}
				while (original != System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
					ref this.propertyChangedHandler, newHandler, original));
			}
			remove
			{
				PropertyChangedEventHandler original;
				PropertyChangedEventHandler newHandler;

				do
				{
					original = this.propertyChangedHandler;
					// Same compare-and-swap retry as in add; removing a handler that is not
					// present leaves the list unchanged.
					newHandler = (PropertyChangedEventHandler)Delegate.Remove(original, value);
				}
				while (original != System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
					ref this.propertyChangedHandler, newHandler, original));
			}
		}

		/// <summary>
		/// PropertyChanged mitteilen
		/// </summary>
		/// <param name="info"></param>
		protected void NotifyPropertyChanged(String info)
		{
			// Copying the field into a local means a concurrent remove cannot turn it null between
			// the check and the call.
			PropertyChangedEventHandler handler = propertyChangedHandler;
			if (handler == null)
			{
				return;
			}

			handler(this, new PropertyChangedEventArgs(info));

		}
		#endregion

		/// <summary>
		/// Raises PropertyChanged for the given property after the auto-save interval, on a pool thread
		/// (RecordPageTimestamp).
		/// </summary>
		public void DelayedNotifyPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> property)
		{
			// The lambda body must be a member access: for example, () => Title yields "Title".
			// Any other body fails the cast with an InvalidCastException.
			string name = ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name;
			// The page and the property name travel together as the work item's state.
			System.Threading.ThreadPool.QueueUserWorkItem(RecordPageTimestamp, new KeyValuePair<WpBasicPage, string>(this, name));
		}

		/// <summary>The entity whose state changes the page follows (set once the document is loaded).</summary>
		public Entity DocumentEntity { get; set; }

		/// <summary>
		/// Runs on a thread-pool thread: it stores the current time under the property name, blocks
		/// that thread for autoSaveInterval, and then raises PropertyChanged from the same thread,
		/// not the UI thread.
		/// </summary>
		private void RecordPageTimestamp(object state)
		{
			// Any state that is not a page/name pair is ignored.
			if (state is KeyValuePair<WpBasicPage, string> kvp1)
			{
				string key = kvp1.Value;
				WpBasicPage wpBasicPage1 = kvp1.Key;

				printTimestamps[key] = DateTime.Now;
				System.Threading.Thread.Sleep(autoSaveInterval);
				wpBasicPage1.NotifyPropertyChanged(key);
			}
		}

		#region virtual Methods PrintDocument
		public virtual bool CanBePrinted()
		{
			return false;
		}

		public GarlaLio.Converters.SynXMLDocumentParams ExportOptions { get => exportOptions; protected set => exportOptions = value; }

		public GarlaLio.Reports.WpPrintOptions PrintOptions { get => printOptions; protected set => printOptions = value; }

		/// <summary>
		/// Table name added to the print name; nothing sets it.
		/// </summary>
		protected string DocumentTableName { get; set; }

		/// <summary>
		/// Builds the name from the type name, then the table name unless it equals the type name,
		/// then the document Id. For example, type OrderPage with table Orders and document Id 42
		/// gives OrderPage_Orders_42. That result is then passed through SyncFileName.
		/// </summary>
		public virtual string GetUniquePrintName()
		{
			var type = GetType();
			string name = type.Name;

			if (!StringHelper.IsNullOrEmpty(DocumentTableName))
			{
				if (!string.Equals(type.Name, DocumentTableName))
					name += "_" + DocumentTableName;
			}

			if (WpDocument != null)
			{
				name += "_" + WpDocument.Id.ToString();
			}
			else if (DocumentContext.Current.SelectedDocument != null)
			{
				name += "_" + DocumentContext.Current.SelectedDocument.Id.ToString();
			}

			if (!string.IsNullOrWhiteSpace(name))
			{
				name = StringHelper.SyncFileName(name.Trim());
			}

			return name;
		}

		public virtual bool HasOptimizedPrinting()
		{
			return false;
		}

		public virtual bool HasCustomPrinting()
		{
			return false;
		}

		public virtual void PrePrint()
		{ }
		public virtual void PostPrint()
		{ }

		/// <summary>
		/// Print using default printer with default options
		/// </summary>
		public void PrintDirectly()
		{
			PrintDirectly(null);
		}

		/// <summary>
		/// Print using the given printer with default options
		/// </summary>
		public virtual void PrintDirectly(GarlaLio.Reports.WpPrinter printer)
		{
			try
			{
				// Pausing the helper and resuming it in finally ensures printing continues even if
				// printer lookup or printing throws.
				Helpers.PrintSignatures.StopPrinting();
				// A null printer means the printer currently selected in the helper.
				if (printer == null)
				{
					printer = Helpers.PrintSignatures.GetSelectedPrinter();
				}

				Helpers.PrintSignatures.PrintDirectly(printer, this);
			}
			finally
			{
				Helpers.PrintSignatures.ContinuePrinting();
			}
		}
		/// <summary>
		/// Print using document default options
		/// </summary>
		public virtual void PrintPreview()
		{
			try
			{
				Helpers.PrintSignatures.StopPrinting();
				GarlaLio.Reports.WpPrinter printer = Helpers.PrintSignatures.GetSelectedPrinter();
				Helpers.PrintSignatures.PrintWithOptions(printer, this);
			}
			finally
			{
				Helpers.PrintSignatures.ContinuePrinting();
			}
		}

		/// <summary>
		/// Print a single page without changing and restoring the PrintOptions
		/// </summary>
		public virtual void PrintPage()
		{
			// Identical to printing directly to the selected printer.
			PrintDirectly();
		}

		/// <summary>
		/// Virtual Method, dass im DocumentPage überschrieben wird.
		/// Druckt den Content des DocumentPages in eine pdf Datei
		/// </summary>
		/// <param name="fileName"></param>
		public virtual void SaveAsPdf(string fileName = null, bool onlyFinishedDocuments = true)
		{
			try
			{
				Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
				sfd.Filter = Res.Documents_SaveAsPdf_Filename_Filter;

				// With no file name given, the default name in the dialog comes from
				// GetUniquePrintName.
				if (StringHelper.IsNullOrEmpty(fileName))
				{
					fileName = GetUniquePrintName();
				}
				sfd.FileName = fileName;

				sfd.Title = Res.Documents_SaveAsPdf_Title;
				sfd.DefaultExt = @"pdf";
				bool? rr = sfd.ShowDialog();
				if (rr == true)
				{
					Helpers.PrintSignatures.StopPrinting();
					WpPrinter printer = Helpers.PrintSignatures.GetSelectedPrinter();
					// SaveAs returns the printer options string; an empty result means no PDF is
					// written.
					string printerOptions = Helpers.PrintSignatures.SaveAs(printer, this, onlyFinishedDocuments);
					Helpers.PrintSignatures.ContinuePrinting();

					if (!StringHelper.IsNullOrEmpty(printerOptions))
					{
						bool retryOnError = true;
						string lastErrorMessage = string.Empty;
						// Each pass tries to write the PDF. On success the loop ends; on an
						// exception the user is asked whether to retry, and a Yes reopens the file
						// dialog. The loop repeats only while the user confirms that dialog.
						do
						{
							try
							{
								Helpers.PrintSignatures.PrintToPDFFileWithoutErrorMessages(printerOptions, sfd.FileName, true);
								retryOnError = false;
							}
							catch (Exception ex)
							{
								lastErrorMessage = Res.Documents_SaveAsPdf_Error + ex.Message;
							}

							if (retryOnError == false)
								break;

							if (SynMessageBox.Show(StringHelper.CombineWithNewLine(Res.Documents_SaveAsPdf_Retry, lastErrorMessage), Res.Documents_SaveAsPdf_Title, SynMessageBoxButtons.YesNo) != SynMessageBoxResult.Yes)
								break;

							// Reopening the dialog lets the user pick a different target file
							// before the next attempt.
							rr = sfd.ShowDialog();
						} while (rr == true);
					}
				}
			}
			finally
			{
				// ContinuePrinting also runs here, so printing resumes when the dialog is
				// cancelled or an exception escapes.
				Helpers.PrintSignatures.ContinuePrinting();
			}
		}

		/// <summary>
		/// Default implementation, does nothing
		/// </summary>
		public virtual void OnPrintingXmlCreated(System.Xml.XmlNode documentRoot)
		{ }
		#endregion

		#region Sub-Pages
		/// <summary>
		/// True wenn <see cref="DocumentBaseMultipleUpdatePage"/> mit TabCOntrolbasierter Navigation, sprich <see cref="SubPagesContainer"/> != null && <see cref="Pages"/> hat entries
		/// </summary>
		public bool HasSubPages
		{
			get
			{
				// Both the container and the page list must exist; an empty list also counts as
				// having no sub-pages.
				if (SubPagesContainer != null && Pages != null)
				{
					return Pages.Any();
				}

				return false;
			}
		}

		/// <summary>
		/// Only sets the event-handler for SubPagesContainer
		/// </summary>
		public TabControl SubPagesContainer
		{
			get
			{
				return subPagesContainer;
			}
			set
			{
				// The setter dereferences value, so it expects a non-null control; the two
				// handlers attached here are the ones Dispose removes.
				subPagesContainer = value;
				subPagesContainer.PreviewMouseLeftButtonDown += subPagesContainer_PreviewMouseLeftButtonDown;
				DependencyPropertyDescriptor.FromProperty(Selector.SelectedIndexProperty, typeof(TabControl)).AddValueChanged(subPagesContainer, SubPagesContainer_SelectedItemChanged);
			}
		}
		#endregion Sub-Pages
	}
}
