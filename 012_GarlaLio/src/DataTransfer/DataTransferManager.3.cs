using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Helpers.Query;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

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
			if (DataAccess.CheckTableExists(transfer.OldDatabase, TableNames.Documents))
			{
				if (DataAccess.CheckTableExists(transfer.NewDatabase, TableNames.Documents))
				{
					DataAccess.MoveDocumentTables(transfer.Documents, transfer.DocumentFolder);
					DataAccess.CopyDocumentType(transfer.Documents);

					// Task documents and virtual documents are kept in the list; every other
					// document is removed below and only the kept ones are copied one by one.
					var docs = transfer.Documents.Where(d => !d.IsTaskDocument && !d.IsVirtual).ToList();

					//Get all jahr doc types.
					if (docs.Any())
					{
						// The old database maps are filled with the year-end doc type, the new
						// database maps with the database type.
						FillDocumentMaps(transfer.JahrDocType, transfer.OldDatabase.Id, documentIdsByName, namesById);
						FillDocumentMaps(SettingTypes.DbType, transfer.NewDatabase.Id, idsByName, pageNamesById);
					}

					foreach (LegacyDocumentInfo doc in docs)
					{
						//Is document copied.
						bool isCopied = transfer.Documents.Contains(doc);
						// Removing while iterating is allowed here because the loop runs over the
						// separate list built above, not over transfer.Documents.
						transfer.Documents.Remove(doc);
					}

					if (base.IsStandAlone)
					{
						QueryBuilder query = WpQuery.Execute(SettingTypes.TasksDocument.Jahresabschluss);
						try
						{
							List<string> cols = new List<string>();
							cols.Add(CdeNames.WpCaption + "2");
							cols.Add(CdeNames.WpCaption + "3");
							cols.Add(CdeNames.WpCaption + "4");
							cols.Add(CdeNames.WpCaption + "5");
							// Master databases get two extra default doc root columns besides the
							// four caption columns.
							if (transfer.HasFlag(WpSoftDbType.SwMaster))
							{
								cols.Add(CdeNames.WpDefaultDocRoot + "3");
								cols.Add(CdeNames.WpDefaultDocRoot + "4");
							}

							var cols2 = ColumnValues.Create(cols.ToArray());
							ColumnValues jahrCol = ColumnValues.Create().Add(CdeNames.WpDocType, Convert.ToString(transfer.OldDatabase.Id));
							ColumnValues col = ColumnValues.Create().Add(CdeNames.WpDocType, Convert.ToString(transfer.NewDatabase.Id));
							query.Set(CdeNames.WpDefaultCaption, cols2, string.Concat(transfer.NewCompanyName, CdeNames.WpCaption), jahrCol, col);
						}
						finally
						{
							query?.Dispose();
						}
						// Runs only in stand-alone mode, after the caption update, and always
						// passes true, so useDocInfo is set to false.
						SaveYearEndStatus(transfer.NewDatabase, true);
					}

					// Index loop over the filtered list; each document is added to the transfer
					// before CopyDocument runs on it.
					for (int i = 0; i < transfer.Documents.Count; i++)
					{
						LegacyDocumentInfo doc = transfer.Documents[i];
						transfer.Add(doc);

						UpdateTransferMessage(new TransferMessage(doc.Id, $"Processing document {doc.WpName}", TransferStatus.Running));

						//Is document copied.

						bool html = CopyDocument(transfer, true);

						// One failed document makes the overall result false, but the loop keeps
						// going so every document gets a status message.
						copy &= html;

						if (html)
						{
							UpdateTransferMessage(new TransferMessage(doc.Id, $"Processed document {doc.WpName}", TransferStatus.Success));
						}
						else
						{
							UpdateTransferMessage(new TransferMessage(doc.Id, $"Processed document {doc.WpName}", TransferStatus.Error));
						}
					}

					//Attach Documents to Jahr.
					QueryBuilder update = WpQuery.Execute(SettingTypes.TasksDocument.Jahresabschluss);
					try
					{
						// Placeholder {0} is the user-defined doc type and {1} the new database
						// id.
						string sql = string.Format("UPDATE tbPerDatabaseObjects SET ClientId='{1}' WHERE WpDocType='{0}'", WpDefaultDocumentGuid.UserDefined, transfer.NewDatabase.Id);
						int x = update.ExecuteNonQuery(sql);
					}
					finally
					{
						update?.Dispose();
					}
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

			SettingTypes.Reload(SettingScope.AnnualReport);

			return copy;
		}

		public bool CorrectOrderOfPositions(DbTransferInfo transfer)
		{
			bool copy = false;

			string[] arr = new string[16];
			// Shifts positions up by one for user-defined rows of the new database whose key also
			// exists under the old database, whose captions 2 to 4 are empty and whose position is
			// above 0; for example 1, 2 become 2, 3.
			arr[0] = "UPDATE tbPerDatabaseObjects SET WpPosition=WpPosition+1 WHERE WpDocRow='";
			arr[1] = transfer.NewDatabase.Id.ToString();
			arr[2] = "' AND WpKeyGuid IN (SELECT WpKeyGuid FROM tbPerDatabaseObjects WHERE WpDocRow='";
			arr[3] = transfer.OldDatabase.Id.ToString();
			arr[4] = "' AND WpDocType='";
			arr[5] = WpDefaultDocumentGuid.UserDefined.ToString();
			arr[6] = "') AND WpDocType='";
			arr[7] = WpDefaultDocumentGuid.UserDefined.ToString();
			arr[8] = "' AND WpCaption";
			arr[9] = 2.ToString();
			arr[10] = " IS NULL AND WpCaption";
			arr[11] = 3.ToString();
			arr[12] = " IS NULL AND WpCaption";
			arr[13] = 4.ToString();
			arr[14] = " IS NULL AND WpPosition>";
			arr[15] = 0.ToString();

			string sql = arr.AsConcatenated();

			QueryBuilder update = WpQuery.Execute(SettingTypes.TasksDocument.Jahresabschluss);
			try
			{
				update.ExecuteNonQuery(sql);
				// True only when the statement runs without throwing.
				copy = true;
			}
			finally
			{
				update?.Dispose();
			}

			return copy;
		}

		private void SaveYearEndStatus(Jahresabschluss oNew, bool jahrNew)
		{
			WpSettingsManager mngrOld = SettingsFactory.GetManager();

			mngrOld.Jahresabschluss = oNew;

			if (jahrNew)
			{
				WpSetting useDocInfo = mngrOld.GetSetting("useDocInfo", SettingScope.AnnualReport);
				bool bUseDocInfo = false;
				useDocInfo.WpValue = bUseDocInfo.ToString();
			}
			else if (mngrOld.HasSetting("useDocInfo", SettingScope.AnnualReport))
			{
				// Reached only when jahrNew is false and the setting already exists.
				mngrOld.SetSetting(DomainType.Int, "useDocInfo", oNew.Id);
			}

			mngrOld.SaveSettings();
		}
	}

    #endregion
}
