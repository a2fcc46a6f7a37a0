using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Helpers.Query;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Models;
using LinqToDB;

namespace GarlaLio.DataTransfer
{
	public partial class DataTransferManager : DataTransferBase
	{
		#region Documents.

		/// <summary>
		/// Returns true when the old database has no document table or the new one lacks it;
		/// otherwise true only if every remaining document copied.
		/// </summary>
		public bool CopyDocuments(DbTransferInfo transfer)
		{
			bool copy = true;
			if (CheckTableExists(WpSingleton.CreateDbContext(transfer.SourceDbName), transfer.SourceJAP))
			{
				if (CheckTableExists(new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()), transfer.TargetJAP))
				{
					// The document tables and types of the other layout are not moved here: the documents
					// of every year-end are rows of one table (see DataTransferManager.Uncalled.cs).

					// Task documents and virtual documents are kept in the list; every other
					// document is removed below and only the kept ones are copied one by one.
					var docs = transfer.SourceDocs.Where(d => !d.IsTaskDocument && !d.IsVirtual).ToList();

					//Get all jahr doc types.
					if (docs.Any())
					{
						// The old database maps are filled with the year-end doc type, the new
						// database maps with the database type.
						FillDocumentMaps(transfer.SourceDbType, transfer.SourceJAP.Id, documentIdsByName, namesById);
						FillDocumentMaps(WpSingleton.Instance.ClientDbType, transfer.TargetJAP.Id, idsByName, pageNamesById);
					}

					foreach (LegacyDocumentInfo doc in docs)
					{
						//Is document copied.
						bool isCopied = transfer.SourceDocs.Contains(doc);
						// Removing while iterating is allowed here because the loop runs over the
						// separate list built above, not over transfer.Documents.
						transfer.SourceDocs.Remove(doc);
					}

					// The stand-alone mode of the other layout (caption columns of its per-database object
					// table) has no counterpart here (see DataTransferManager.Uncalled.cs).

					// Index loop over the filtered list; each document is added to the transfer
					// before CopyDocument runs on it.
					for (int i = 0; i < transfer.SourceDocs.Count; i++)
					{
						LegacyDocumentInfo doc = transfer.SourceDocs[i];
						transfer.CurrentTarget = doc;

						RaiseTransferStatusChanged(new TransferStatusEventArgs(doc.TargetWpDoc, $"Processing document {doc.Name}", TransferStatus.Information, null));

						//Is document copied.

						bool html = CopyDocument(transfer, true);

						// One failed document makes the overall result false, but the loop keeps
						// going so every document gets a status message.
						copy &= html;

						if (html)
						{
							RaiseTransferStatusChanged(new TransferStatusEventArgs(doc.TargetWpDoc, $"Processed document {doc.Name}", TransferStatus.Success, null));
						}
						else
						{
							RaiseTransferStatusChanged(new TransferStatusEventArgs(doc.TargetWpDoc, $"Processed document {doc.Name}", TransferStatus.Failed, null));
						}
					}

					// The copied documents belong to the target year-end through their JahresabschlussId; the
					// other layout's per-database object table is not updated here (see DataTransferManager.Uncalled.cs).
				}
				else
				{
					copy = true;
				}
			}
			else
			{
				//Nothing to copy.
				copy = true;
			}

			WpSettingsManager.Instance.LoadJAPSettings(transfer.TargetJAP);

			return copy;
		}

		/// <summary>
		/// The position shift of the other layout's per-database object table (tbPerDatabaseObjects), which this
		/// schema lacks, is in DataTransferManager.Uncalled.cs; nothing is reordered here.
		/// </summary>
		public bool CorrectOrderOfPositions(DbTransferInfo transfer)
		{
			return true;
		}

		/// <summary>
		/// Whether the year-end has documents in the database (the document table of the other layout); the
		/// connection is closed afterwards.
		/// </summary>
		private static bool CheckTableExists(WpSoftDatabase db, Jahresabschluss jahresabschluss)
		{
			using (db)
			{
				return db.WpDocuments.Any(d => d.JahresabschlussId == jahresabschluss.Id);
			}
		}

		/// <summary>
		/// Copies the transfer's current document (CurrentTarget) from the source year-end into the target
		/// year-end: a document the target lacks is created from the source document under its parent's target
		/// document, then it takes the source document's values. False when the source document is missing or
		/// the copy fails.
		/// </summary>
		private bool CopyDocument(DbTransferInfo transfer, bool html)
		{
			try
			{
				using (WpSoftDatabase source = WpSingleton.CreateDbContext(transfer.SourceDbName))
				using (WpSoftDatabase target = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
				{
					WpDocument sourceDocument = source.WpDocuments.FirstOrDefault(d => d.Id == transfer.CurrentTarget.Id);
					if (sourceDocument == null)
					{
						return false;
					}
					if (transfer.CurrentWpDocument == null)
					{
						transfer.CurrentTarget.TargetWpDoc = new WpDocument(sourceDocument, false) { Id = Guid.NewGuid(), JahresabschlussId = transfer.TargetJAP.Id, Position = sourceDocument.Position, ParentWpDocumentId = transfer.CurrentTarget.Parent?.TargetWpDoc?.Id };
						target.Insert(transfer.CurrentWpDocument);
					}
					target.WpDocumentValues.Delete(v => v.WpDocumentId == transfer.CurrentWpDocument.Id);
					foreach (WpDocumentValue value in source.WpDocumentValues.Where(v => v.WpDocumentId == sourceDocument.Id).ToList())
					{
						target.Insert(new WpDocumentValue(value) { WpDocumentId = transfer.CurrentWpDocument.Id });
					}
					return true;
				}
			}
			catch (Exception ex)
			{
				if (log.IsErrorEnabled)
				{
					log.Error(ex);
				}
				return false;
			}
		}
	}

    #endregion
}
