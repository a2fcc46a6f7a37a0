/*
 * Closes document pages in the main window. SaveAllPages saves or discards every open page when
 * the workspace is reset, DockManagerDocumentClosing closes a single docked tab, and LoadDocument
 * opens a document by its default-document id. DockManagerDocumentClosing decides from the page's
 * stored BeforeClosing answer, or from a new prompt, whether to save, discard or cancel. Once the
 * tab closes, it detaches the handlers, releases the document session and reinitializes the
 * window. The save-all and close paths stop keyboard interception while they run and resume it in
 * a finally block.
 */
using AvalonDock;
using LinqToDB;
using MinoTia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

using Holders;

namespace GarlaLio
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>

	partial class MainWindow
	{
		/// <summary>
		/// With reloadWpBasicPage true, dirty pages are closed without a prompt. With false, the
		/// user is asked about the dirty pages, and only a Yes answer closes them. When the
		/// application is already closing, no prompt is shown and the locks are released straight
		/// away.
		/// </summary>
		private void SaveAllPages(bool reloadWpBasicPage)
		{
			try
			{
				KeyboardHooks.StopIntercepting();

				bool releaseLocks = true;

				List<WpBasicPage> locked = GetOpenPages();

				if (!WpSingleton.Instance.IsClosing)
				{
					if (locked.Any(x => x.IsPageDirty))
					{
						SynMessageBoxResult unlock = SynMessageBoxResult.NoAnswer;

						if (!reloadWpBasicPage)
						{
							// Interception is resumed only while the save dialog is open, then
							// stopped again.
							KeyboardHooks.ResumeIntercepting();

							List<WpBasicPage> dirtyPages = locked.Where(x => x.IsPageDirty).ToList();
							unlock = WpMessages.ShowSaveChangesDialog(dirtyPages);

							KeyboardHooks.StopIntercepting();
						}

						// For example, with two dirty pages and the answer No, releaseLocks
						// becomes false: no session is closed and the window keeps its current
						// mandant. RunScheduledCleanup still runs.
						if (reloadWpBasicPage || unlock == SynMessageBoxResult.Yes)
							CloseAllPages();
						else
							releaseLocks = false;
					}
				}

				// releaseLocks also stays true when no page is dirty.
				if (releaseLocks)
				{
					foreach (WpBasicPage page in locked)
					{
						// A page's lock is its document session, released here.
						if (page.WpDocument != null)
							DocumentSessionHelper.CloseDocumentSession(page.WpDocument.Id);
					}

					// Tabs and the current mandant and Jahresabschluss are cleared before
					// InitializeWindow rebuilds the window from the reset state.
					wpCustomerDocuments.Items.Clear();
					WpSingleton.Instance.CurrentMandant = null;
					WpSingleton.Instance.CurrentJahresabschluss = null;
					WpSingleton.Instance.RefreshAccountingState();
					WpSingleton.Instance.ResetNullableFlags();
					InitializeWindow();
				}

				RunScheduledCleanup();
			}
			finally
			{
				KeyboardHooks.ResumeIntercepting();
			}
		}

		/// <summary>
		/// Returns the dialog's HasPermission whatever ShowDialog returned.
		/// </summary>
		private bool ConfirmPassword()
		{
			PasswordWindow dlg = new PasswordWindow();
			bool? dlgResult = dlg.ShowDialog();
			return dlg.HasPermission;
		}

		/// <summary>
		/// Looks up the document for this default-document id in the current Jahresabschluss, with
		/// WpDefaultDocument loaded. If no row matches, null is passed on to the other LoadDocument
		/// overload. The query reads CurrentJahresabschluss.Id, so a Jahresabschluss must be
		/// selected.
		/// </summary>
		private void LoadDocument(Guid guid)
		{
			using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
			{
				WpDocument wpDocument = db.WpDocuments
					.LoadWith(x => x.WpDefaultDocument)
					.FirstOrDefault(x => guid == x.WpDefaultDocumentId && WpSingleton.Instance.CurrentJahresabschluss.Id == x.JahresabschlussId);
				LoadDocument(wpDocument);
			}
		}
		/// <summary>
		/// Each save on a page rebuilds the window; the handler is removed when the page closes.
		/// </summary>
		private void PagePageSaved(object sender, RoutedEventArgs e)
		{
			InitializeWindow();
		}

		/// <summary>
		/// Raised by a document tab before it closes (subscribed in LoadDocument): asks to save the
		/// page's changes, or takes the answer CloseWpDocuments stored, then releases the page.
		/// </summary>
		private void DockManagerDocumentClosing(object sender, CancelEventArgs e)
		{
			WpBasicPage currentOpenedPage = null;

			try
			{
				KeyboardHooks.StopIntercepting();
				RunScheduledCleanup();

				if (sender is DocumentContent document)
				{
					currentOpenedPage = document.Content as WpBasicPage;

					if (currentOpenedPage != null)
					{
						currentOpenedPage.IsPageClosing = true;

						// A page already marked Closed closes without asking again.
						if (currentOpenedPage.BeforeClosing == WpBasicPage.BeforeClosingAnswer.Closed)
						{
							e.Cancel = false;
						}
						else
						{
							e.Cancel = false;

							// Pages with no save step, or none to perform, close without a prompt.
							if (currentOpenedPage.HasSaveAttachmentMethodAndShouldPerform)
							{
								if (currentOpenedPage.ShouldAskForSave)
								{
									SynMessageBoxResult result = SynMessageBoxResult.Yes;

									// A stored answer replaces the prompt. For example, Save maps
									// to Yes, so the page is saved if CanSaveOnClose allows it.
									if (currentOpenedPage.BeforeClosing == WpBasicPage.BeforeClosingAnswer.NoAnswer)
									{
										result = currentOpenedPage.AskSaveChanges();
									}
									else
									{
										switch (currentOpenedPage.BeforeClosing)
										{
											case WpBasicPage.BeforeClosingAnswer.Cancel:
												result = SynMessageBoxResult.Cancel;
												break;
											case WpBasicPage.BeforeClosingAnswer.Save:
												result = SynMessageBoxResult.Yes;
												break;
											case WpBasicPage.BeforeClosingAnswer.DontSave:
												result = SynMessageBoxResult.No;
												break;
										}
									}

									switch (result)
									{
										case SynMessageBoxResult.Cancel:
											e.Cancel = true;
											return;
										case SynMessageBoxResult.Yes:
											// If the page refuses to be saved on close, the close is
											// cancelled so unsaved changes stay open and locked.
											if (currentOpenedPage.CanSaveOnClose())
											{
												currentOpenedPage.SaveAll();
												e.Cancel = false;
											}
											else
											{
												e.Cancel = true;
											}
											break;
										case SynMessageBoxResult.No:
											e.Cancel = false;
											break;
										// Any other result, such as a dismissed dialog, cancels
										// the close.
										default:
											e.Cancel = true;
											break;
									}
								}
							}
						}
					}

					if (currentOpenedPage != null)
					{
						// The page is marked Closed only when it closes; a cancelled close clears the
						// answer, so the next closing attempt asks to save again.
						currentOpenedPage.BeforeClosing = e.Cancel ? WpBasicPage.BeforeClosingAnswer.NoAnswer : WpBasicPage.BeforeClosingAnswer.Closed;

						if (!e.Cancel)
						{
							// The handler is detached first so that the Close call below does not
							// run it again for this tab.
							document.Closing -= DockManagerDocumentClosing;
							document.Close();

							wpCustomerDocuments.Items.Remove(document);
							document.Content = null;

							Frame frame = document.Tag as Frame;
							document.DataContext = null;

							if (frame != null)
							{
								frame.DataContext = null;
								frame = null;
							}

							currentOpenedPage.ClosePage();
							currentOpenedPage.PageSaved -= PagePageSaved;

							// Releasing the session frees the document's lock for other sessions.
							DocumentSessionHelper.CloseDocumentSession(currentOpenedPage.WpDocument.Id);

							RunScheduledCleanup();
							InitializeWindow();
						}
					}
				}
			}
			finally
			{
				// IsPageClosing is reset even after an early return or an exception, so the page is
				// not left marked as closing when it stays open.
				if (currentOpenedPage != null)
				{
					currentOpenedPage.IsPageClosing = false;
				}

				KeyboardHooks.ResumeIntercepting();
			}
		}

		/// <summary>
		/// CloseWpDocumentExecuted
		/// </summary>
		public void CloseWpDocumentExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			try
			{
				KeyboardHooks.StopIntercepting();
				// Closing the active tab goes through its Closing handler; the window is then
				// refreshed as if the active document had changed.
				DocumentContent document = (DocumentContent)wpCustomerDocuments.Manager.ActiveDocument;

				if (document != null)
				{
					document.Close();
					DockManager_ActiveDocumentChanged(null, EventArgs.Empty);
				}
			}
			finally
			{
				KeyboardHooks.ResumeIntercepting();
			}
		}
	}
}
