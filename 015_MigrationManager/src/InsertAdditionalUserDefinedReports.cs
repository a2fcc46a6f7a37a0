/*
 * Adds eight customizable report documents, numbers 3 to 10, each as a default-document insert
 * followed by a document created from it. It then moves two Zahlenmodul folders and their text
 * positions behind them. Two counters drive the numbering: menuOrderNumber goes into each default
 * document, and folderOrderNumber only feeds the final updates. Both grow by 4 after each report.
 * The report blocks differ only in the guid constant, the report title resource, the
 * WeitereAnlagenNr resource and the counter value.
 */
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
	[Migration("20170119124600")]
	[Description("Add additional customizable reports")]
	public class InsertAdditionalUserDefinedReports : Migration
	{
		public InsertAdditionalUserDefinedReports()
		{
		}

		public override void Up()
		{
			// 7891 is the menu order of report 3. Reports 4 to 10 get 7895, 7899, 7903, 7907,
			// 7911, 7915 and 7919.
			int menuOrderNumber = 7891;
			// This counter is not passed to any insert. After eight increments of 4 it reaches
			// 1332, the value written into both folders and both position groups at the end.
			var folderOrderNumber = 1300;

			// The Guid constant is passed as-is to the default-document insert and as a string to
			// the document insert below.
			var documentId3 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport3;

			// 'a' + Resources.NoValue is a char plus a string, which C# concatenates into a string
			// starting with the letter a. So this argument differs from the bare NoValue used in
			// the two arguments before it.
			ExecuteNativeCommand(
				DefaultConfigHelpers.GetSQLInsertDefaultDocument(
					documentId3,
					Resources.UserDefinedReport3,
					Resources.NoValue,
					Resources.NoValue,
					'a' + Resources.NoValue,
					menuOrderNumber, 
					Resources.PrüfungErstelltWeitereAnlagen,
					Resources.WeitereAnlagenNr3, 
					false, 
					false, 
					false,
					Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, 
					false, 
					string.Empty,
					true
				)
			);

			// ToString on the Guid constant yields the lower-case hyphenated form that this
			// string-based helper takes. The call follows the insert of the default row with the
			// same id.
			ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId3.ToString()));


            // Add the next report.
            menuOrderNumber += 2*2;
            // menuOrderNumber was raised on the line above from 7891 to 7895, and
            // folderOrderNumber goes from 1300 to 1304 here.
            folderOrderNumber += 2*2;

            // Report 4 block: same arguments as report 3 apart from the guid, the title resource,
            // the WeitereAnlagenNr resource and menuOrderNumber 7895.
            var documentId4 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport4;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId4,
                    Resources.UserDefinedReport4,
                    Resources.NoValue,
                    Resources.NoValue,
                    'a' + Resources.NoValue,
                    menuOrderNumber,
                    Resources.PrüfungErstelltWeitereAnlagen,
                    Resources.WeitereAnlagenNr4,
                    false,
                    false,
                    false,
                    Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    true
                )
            );

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId4.ToString()));

            // Add the next report.
            menuOrderNumber += 2*2;
            folderOrderNumber += 2*2;

            // Report 5 block, identical in shape to report 3, with menu order 7899 and its own
            // guid, title and WeitereAnlagenNr resources.
            var documentId5 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport5;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId5,
                    Resources.UserDefinedReport5,
                    Resources.NoValue,
                    Resources.NoValue,
                    'a' + Resources.NoValue,
                    menuOrderNumber,
                    Resources.PrüfungErstelltWeitereAnlagen,
                    Resources.WeitereAnlagenNr5,
                    false,
                    false,
                    false,
                    Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    true
                )
            );

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId5.ToString()));

            // Add the next report.
            menuOrderNumber += 2*2;
            folderOrderNumber += 2*2;

            // Report 6 block, identical in shape to report 3, with menu order 7903 and its own
            // guid, title and WeitereAnlagenNr resources.
            var documentId6 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport6;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId6,
                    Resources.UserDefinedReport6,
                    Resources.NoValue,
                    Resources.NoValue,
                    'a' + Resources.NoValue,
                    menuOrderNumber,
                    Resources.PrüfungErstelltWeitereAnlagen,
                    Resources.WeitereAnlagenNr6,
                    false,
                    false,
                    false,
                    Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    true
                )
            );

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId6.ToString()));

            // Add the next report.
            menuOrderNumber += 2*2;
            folderOrderNumber += 2*2;

            // Report 7 block, identical in shape to report 3, with menu order 7907 and its own
            // guid, title and WeitereAnlagenNr resources.
            var documentId7 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport7;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId7,
                    Resources.UserDefinedReport7,
                    Resources.NoValue,
                    Resources.NoValue,
                    'a' + Resources.NoValue,
                    menuOrderNumber,
                    Resources.PrüfungErstelltWeitereAnlagen,
                    Resources.WeitereAnlagenNr7,
                    false,
                    false,
                    false,
                    Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    true
                )
            );

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId7.ToString()));

            // Add the next report.
            menuOrderNumber += 2*2;
            folderOrderNumber += 2*2;

            // Report 8 block, identical in shape to report 3, with menu order 7911 and its own
            // guid, title and WeitereAnlagenNr resources.
            var documentId8 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport8;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId8,
                    Resources.UserDefinedReport8,
                    Resources.NoValue,
                    Resources.NoValue,
                    'a' + Resources.NoValue,
                    menuOrderNumber,
                    Resources.PrüfungErstelltWeitereAnlagen,
                    Resources.WeitereAnlagenNr8,
                    false,
                    false,
                    false,
                    Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    true
                )
            );

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId8.ToString()));

            // Add the next report.
            menuOrderNumber += 2*2;
            folderOrderNumber += 2*2;

            // Report 9 block, identical in shape to report 3, with menu order 7915 and its own
            // guid, title and WeitereAnlagenNr resources.
            var documentId9 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport9;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId9,
                    Resources.UserDefinedReport9,
                    Resources.NoValue,
                    Resources.NoValue,
                    'a' + Resources.NoValue,
                    menuOrderNumber,
                    Resources.PrüfungErstelltWeitereAnlagen,
                    Resources.WeitereAnlagenNr9,
                    false,
                    false,
                    false,
                    Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    true
                )
            );

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId9.ToString()));

            // Add the next report.
            menuOrderNumber += 2*2;
            folderOrderNumber += 2*2;

            // Report 10 block, identical in shape to report 3, with menu order 7919 and its own
            // guid, title and WeitereAnlagenNr resources.
            var documentId10 = Constants.WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport10;

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    documentId10,
                    Resources.UserDefinedReport10,
                    Resources.NoValue,
                    Resources.NoValue,
                    'a' + Resources.NoValue,
                    menuOrderNumber,
                    Resources.PrüfungErstelltWeitereAnlagen,
                    Resources.WeitereAnlagenNr10,
                    false,
                    false,
                    false,
                    Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen,
                    false,
                    string.Empty,
                    true
                )
            );

            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(documentId10.ToString()));

            // Add the next report.
            menuOrderNumber += 2*2;
            // After this last increment folderOrderNumber is 1332, the value that every update
            // below writes.
            folderOrderNumber += 2*2;


            // Plain format template: {0} is the table, {1} the column, {2} the new number and {3}
            // the folder id, quoted as a string. Values are inserted as text, so both folders end
            // up with the same Numbering of 1332.
            var updateFolderNumberingSql = "update {0} set {1} = {2} where id = '{3}';";

			// Gesellschaftsrechtliche Verhältnisse
			ExecuteNativeCommand(
				string.Format(
                    updateFolderNumberingSql
					,Resources.MsTableDefaultFolder
					,Resources.MsFieldNumbering
					,folderOrderNumber
					,Constants.WpDefaultFolderGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse
				)
			);

            // Auftragsbedingungen
            ExecuteNativeCommand(
                string.Format(
                    updateFolderNumberingSql
                    , Resources.MsTableDefaultFolder
                    , Resources.MsFieldNumbering
                    , folderOrderNumber
                    , Constants.WpDefaultFolderGuid.ZahlenmodulAllgemeineAuftragsbedingungen
                )
            );

          

            // Template for the positions: Numbering ({1}) and Sort ({3}) both receive
            // folderOrderNumber. It only touches rows whose DocList field holds the given document
            // guid and whose position type equals Resources.MsValueText.
            var updatePositionSql = "update {0} set {1} = {2}, {3} = {4} where {5} = '{6}' and {7} = '{8}';";

            // update Gesellschaftsrechtliche Verhältnisse
            ExecuteNativeCommand(
                string.Format(
                updatePositionSql
                ,Resources.MsTableDefaultPosition
                ,Resources.MsFieldNumbering
                ,folderOrderNumber
                , Resources.MsFieldSort 
                , folderOrderNumber
                , Resources.MsFieldDocList 
                , Constants.WpDefaultDocumentGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse 
                , Resources.MsFieldPositionType 
                , Resources.MsValueText
                )
            );

            // update AllgemeineAuftragsbedingungen
            ExecuteNativeCommand(
                string.Format(
                updatePositionSql
                , Resources.MsTableDefaultPosition
                , Resources.MsFieldNumbering
                , folderOrderNumber
                , Resources.MsFieldSort
                , folderOrderNumber
                , Resources.MsFieldDocList
                , Constants.WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen
                , Resources.MsFieldPositionType
                , Resources.MsValueText
                )
            );
        }

		/// <summary>
		/// Down has no steps, so the eight reports and the new numbers stay on downgrade.
		/// </summary>
		public override void Down()
		{
		}
	}
}
