/*
 * Holds the status flags of a page: its closing state and its dirty flag, plus the finished,
 * approved and redundant flags read from the WpFormalfeld row matching this page's document and
 * ContextId. Each database-backed property opens a new WpSoftDatabase from the current connection
 * string, runs one query and disposes it in a finally block, so every read costs a round trip. The
 * IsMain properties resolve the parent page and combine the flags of its Pages with its own.
 * Setting IsPageDirty to true saves form data through DocumentDataManager.
 */
using System;
using System.Collections.Specialized;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using GarlaLio.DataAccess.DataModels.Utils;
using MinoTia;
using GalaSoft.MvvmLight.Messaging;
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using System.ComponentModel;
using System.Windows;
using GarlaLio.Helpers.Query;
using log4net;
using GarlaLio.Helpers;
using LinqToDB;

namespace GarlaLio.Documents
{
	public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
	{
		public BeforeClosingAnswer  BeforeClosing
		{
			get
			{
				return beforeClosingAnswer;
			}
			set
			{
				beforeClosingAnswer = value;
			}
		}


		/// <summary>
		/// Only reads and writes the isClosingConfirmed field, with no change notification or other
		/// side effect.
		/// </summary>
		public bool         IsPageClosing
		{
			get
			{
				return isClosingConfirmed;
			}
			set
			{
				isClosingConfirmed   = value;
			}
		}


		/// <summary>
		/// With no matching row this gives true, so a page with no record counts as finished.
		/// Otherwise it is true only when IsFinished equals true.
		/// </summary>
		public virtual bool IsPageFinished
		{
			get
			{
				WpFormalfeld formalfeld = null;
				WpSoftDatabase dataBase = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

				try
				{
					WpDocument document  = this.WpDocument;
					formalfeld           = dataBase.WpFormalfelders.FirstOrDefault(x => x.WpDocumentId == document.Id && x.ContextId == ContextId);
				}
				finally
				{
					dataBase?.Dispose();
				}

				return (formalfeld == null || formalfeld.IsFinished == true) ? true : false;
			}
		}

		/// <summary>
		/// The default is the opposite of IsPageFinished: with no matching row this gives false. A
		/// row gives true unless IsApproved is false.
		/// </summary>
		public virtual bool IsPageApproved
		{
			get
			{
				WpFormalfeld formalfeld = null;
				WpSoftDatabase dataBase = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

				try
				{
					WpDocument document  = this.WpDocument;
					formalfeld           = dataBase.WpFormalfelders.FirstOrDefault(x => x.WpDocumentId == document.Id && x.ContextId == ContextId);
				}
				finally
				{
					dataBase?.Dispose();
				}

				return (formalfeld == null || formalfeld.IsApproved == false) ? false : true;
			}
		}


		/// <summary>
		/// Gives false when no matching row exists.
		/// </summary>
		public bool                IsPageRedundant
		{
			get
			{
				bool isRedundant = false;

				WpSoftDatabase dataBase = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

				try
				{
					WpDocument document  = this.WpDocument;

					WpFormalfeld wpFormalfeld = dataBase.WpFormalfelders.FirstOrDefault(x => x.WpDocumentId == document.Id && x.ContextId == ContextId);
					if (wpFormalfeld != null)
					{
						isRedundant = wpFormalfeld.IsRedundant;
					}
				}
				finally
				{
					dataBase?.Dispose();
				}

				return isRedundant;
			}
			// No row is created when none matches, so the value is dropped. Setting the value the
			// row already holds costs one read and no write.
			set
			{
				WpSoftDatabase dataBase = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

				try
				{
					WpDocument document  = this.WpDocument;

					WpFormalfeld wpFormalfeld = dataBase.WpFormalfelders.FirstOrDefault(x => x.WpDocumentId == document.Id && x.ContextId == ContextId);
					if (wpFormalfeld != null)
					{
						if (wpFormalfeld.IsRedundant != value)
						{
							wpFormalfeld.IsRedundant = value;
							// A row read from the database is not tracked, so Save writes it only
							// when it is marked as changed.
							wpFormalfeld.EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.Modified;

							dataBase.Save(wpFormalfeld);
						}
					}
				}
				finally
				{
					dataBase?.Dispose();
				}
			}
		}


		/// <summary>
		/// Asked before a page is shown; pages that must not open (missing data, failed checks)
		/// override it and return false.
		/// </summary>
		public virtual bool CanPageBeOpened()
		{
			return true;
		}

		/// <summary>
		/// The getter only returns the field. Setting true saves this page's form data through the
		/// manager for ContextId, even if the flag was already true. The save result is not
		/// checked, so the flag stays true either way.
		/// </summary>
		public virtual bool        IsPageDirty
		{
			get
			{
				return isPageDirty;
			}
			set
			{
				if (value == true)
				{
					isPageDirty = true;

					DocumentDataManager docManager = DocumentDataManager.GetBy(context: ContextId);
					if (docManager != null)
					{
						bool result = docManager.SaveDocumentFormData(dataPage: this);
					}
				}
				else
				{
					// Before the flag is cleared, every radio check box in the group
					// "RadioCheckBoxUnterseite" among this page's logical children is unchecked.
					UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
						              .Where(rb => rb.GroupName == "RadioCheckBoxUnterseite").ToList()
									  .ForEach(rb => { rb.IsChecked = false; });

					isPageDirty = false;
				}
			}
		}


		/// <summary>
		/// The lookup moves up one level to the parent page, so a child page reports notes on the
		/// whole document, not only on its own context.
		/// </summary>
		public bool HasMainPageNote // Stammdatenseite, nur zu Informationszwecken und Verfügbarkeit von Befehlen in der Notes-Ribbon
		{
			get
			{
				bool hasNote = false;

				WpSoftDatabase builder = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

				try
				{
					WpBasicPage page = this;

					if (page.ParentPage != null)               // Die Bediengungen gelten für die Erfassungseiten, Vergleichsdaten und Musterdaten
					{
						page = page.ParentPage;
					}

					// Without a document no note lookup runs and the result stays false.
					if (page.WpDocument != null)
					{
						var documentId = page.WpDocument.Id;
						hasNote = builder.Notes.Any(uh => uh.WpDocumentValue.WpDocumentId == documentId);
					}
				}
				finally
				{
					builder?.Dispose();
				}

				return hasNote;
			}
		}

		public bool HasNote
		{
			get
			{
				bool hasNote = false;

				WpSoftDatabase builder = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

				try
				{
					// Matches notes on values of this document that belong to this page's context.
					var documentId = this.WpDocument?.Id;
					var contextId = this.ValueContextId;
					hasNote
						= builder.Notes.Any(uh => uh.WpDocumentValue.WpDocumentId == documentId && uh.WpDocumentValue.ContextId == contextId);
				}
				finally
				{
					builder?.Dispose();
				}

				return hasNote;
			}
		}


		/// <summary>
		/// The loop walks the non-redundant child pages and stops at the first one that is not
		/// finished. A root that is not redundant and is finished then forces true. Example:
		/// children A finished and B unfinished give false after the loop, but a finished root
		/// returns true. Every child check runs at least one query.
		/// </summary>
		public virtual bool        IsMainPageFinished                       // Die Sektionsseiten sind nicht im Zugriff, mit "Geprüft" wird nur Stammdaten freigegeben.
		{
			get
			{
				WpBasicPage page = this;

				if ((page.ParentPage) != null)
				{
					page = page.ParentPage;
				}

				bool isPageFinished = false;
				foreach (WpBasicPage pTemp in page.Pages)
				{
					if (pTemp.IsPageRedundant == false)
					{
						isPageFinished = pTemp.IsPageFinished;
						if (isPageFinished == false)
							break;
					}
				}

				// A redundant root leaves the loop result unchanged. That result is false if the
				// root has no non-redundant children.
				if (page.IsPageRedundant == false)
				{
					if (page.IsPageFinished == true)
					{
						isPageFinished = true;
					}
				}

				return isPageFinished;
			}
		}


		/// <summary>
		/// Same walk as IsMainPageFinished, applied to IsPageApproved. A child with no matching row
		/// stops the loop with false.
		/// </summary>
		public virtual bool        IsMainPageApproved                       // Gegenstück zu IsMainPageFinished für "Freigegeben"
		{
			get
			{
				WpBasicPage page = this;

				if ((page.ParentPage) != null)
				{
					page = page.ParentPage;
				}

				bool isPageApproved = false;
				foreach (WpBasicPage pTemp in page.Pages)
				{
					if (pTemp.IsPageRedundant == false)
					{
						isPageApproved = pTemp.IsPageApproved;
						if (isPageApproved == false)
							break;
					}
				}

				if (page.IsPageRedundant == false)
				{
					if (page.IsPageApproved == true)
					{
						isPageApproved = true;
					}
				}

				return isPageApproved;
			}
		}


		/// <summary>
		/// Any add, remove or reset in the pages collection reruns OnConfiguredAllPages.
		/// </summary>
		private void pages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			OnConfiguredAllPages();
		}
	}
}
