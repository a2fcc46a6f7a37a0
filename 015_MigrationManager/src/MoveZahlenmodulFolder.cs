/*
 * Rebuilds the Zahlenmodul default folders into a 5.2 to 5.9 sequence. Two existing folders swap
 * numbers, one new folder is inserted, two are renamed and renumbered, three are deleted, and
 * three unnamed placeholders are added at the end. Each renumbered default folder is paired with
 * an update of its WpFolders rows, filtered on the old number so that other numberings stay. The
 * steps run top to bottom as separate raw SQL commands.
 */
using System;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager
{
	/// <summary>
	/// MoveZahlenmodulFolder.cs
	/// MigrationID: 20140401101300
	/// </summary>
	[Description("MoveZahlenmodulFolder")]
	[Migration("20140401101300")]
	public class MoveZahlenmodulFolder : Migration
	{
		
		public override void Up()
		{

			// Also points this folder at default document 56C1A811, the one
			// UpdateZugeordneteKonten set to ZugeordneteKontenMainPage.
			var sql = "UPDATE WpDefaultFolders SET FolderName = 'Kontennachweis Initialwerte', Position = 200, FolderNumbering = '5.2', WpDefaultDocumentId = '56C1A811-E4A6-4410-BE3F-C13527EF21D4', Comment = FolderName WHERE Id = '194FD5BD-1FAA-4C20-9938-C0F75B96C477'";
			this.ExecuteNativeCommand(sql);

			// 194FD5BD goes from 5.3 to 5.2 while 93FEB123 goes from 5.2 to 5.3; the
			// WpDefaultFolderId filter keeps the two swaps from catching each other's rows.
			sql = "UPDATE WpFolders SET FolderNumbering = '5.2' WHERE WpDefaultFolderId = '194FD5BD-1FAA-4C20-9938-C0F75B96C477' AND FolderNumbering = '5.3'";
			this.ExecuteNativeCommand(sql);

			sql = "UPDATE WpDefaultFolders SET Position = 300, FolderNumbering = '5.3' WHERE Id = '93FEB123-753C-4FE9-B057-3B656A4D6ED8'";
			this.ExecuteNativeCommand(sql);

			sql = "UPDATE WpFolders SET FolderNumbering = '5.3' WHERE WpDefaultFolderId = '93FEB123-753C-4FE9-B057-3B656A4D6ED8' AND FolderNumbering = '5.2'";
			this.ExecuteNativeCommand(sql);

			// The new folder at 5.4 shows default document 4A251BED, which
			// UpdateZugeordneteKontenEndgueltig set up;
			// AddNichtNachvollzogeneBuchungenInOrdnerinhalte moves this folder to 5.5.
			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("45706C18-B9D1-494B-9AFB-4F90022053FD"), "Kontennachweis inkl. Umbuchungen", 400, "5.4", false, true, false, false, new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"), new Guid("4A251BED-2AB0-4970-883F-3B26C5CE0DA5"), "Kontennachweis inkl. Umbuchungen");
			this.ExecuteNativeCommand(sql);


			sql = "UPDATE WpDefaultFolders SET FolderName = 'Jahresabschluss (Bilanz, GuV, Anhang, Anlagenspiegel, Lagebericht)', Position = 500, FolderNumbering = '5.5', Comment = FolderName WHERE Id = '015416CF-A37E-463C-9115-78FF2E18A4F6'";
			this.ExecuteNativeCommand(sql);

			sql = "UPDATE WpFolders SET FolderNumbering = '5.5' WHERE WpDefaultFolderId = '015416CF-A37E-463C-9115-78FF2E18A4F6' AND FolderNumbering = '5.4'";
			this.ExecuteNativeCommand(sql);


			sql = "UPDATE WpDefaultFolders SET FolderName = 'Prüfungsbericht (Hauptteil und Erl.-teil inkl. aller Anlagen)', Position = 600, FolderNumbering = '5.6', Comment = FolderName WHERE Id = '52606E17-F175-4015-BFE3-FBFFDA10CC02'";
			this.ExecuteNativeCommand(sql);

			// Here the old number is 5.8, not 5.5, so only rows still numbered 5.8 move to 5.6.
			sql = "UPDATE WpFolders SET FolderNumbering = '5.6' WHERE WpDefaultFolderId = '52606E17-F175-4015-BFE3-FBFFDA10CC02' AND FolderNumbering = '5.8'";
			this.ExecuteNativeCommand(sql);


			// For each removed default folder, the WpFolders rows that point at it are deleted
			// first, so no folder row is left referring to a deleted default folder.
			sql = "DELETE FROM WpFolders WHERE WpDefaultFolderId = 'EEDDDB2C-AC5A-4609-9A32-DF414265E986'";
			this.ExecuteNativeCommand(sql);
			sql = "DELETE FROM WpDefaultFolders WHERE Id = 'EEDDDB2C-AC5A-4609-9A32-DF414265E986'";
			this.ExecuteNativeCommand(sql);

			sql = "DELETE FROM WpFolders WHERE WpDefaultFolderId = '4772EF28-B0CD-4FF6-87F6-22F6323404C2'";
			this.ExecuteNativeCommand(sql);
			sql = "DELETE FROM WpDefaultFolders WHERE Id = '4772EF28-B0CD-4FF6-87F6-22F6323404C2'";
			this.ExecuteNativeCommand(sql);

			sql = "DELETE FROM WpFolders WHERE WpDefaultFolderId = 'F26F381C-80D9-4293-B5A7-7AD23111C205'";
			this.ExecuteNativeCommand(sql);
			sql = "DELETE FROM WpDefaultFolders WHERE Id = 'F26F381C-80D9-4293-B5A7-7AD23111C205'";
			this.ExecuteNativeCommand(sql);


			// This shorter call leaves out the last two arguments the other inserts pass. The
			// three placeholders take positions 700 to 900 and numbers 5.7 to 5.9.
			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("F88ADEFD-B14D-451D-8A74-C6AB8561A6AB"), "", 700, "5.7", false, true, false, true, new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"));
			this.ExecuteNativeCommand(sql);
			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("337E627C-66D3-49BD-9A27-A037F3FE65D9"), "", 800, "5.8", false, true, false, true, new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"));
			this.ExecuteNativeCommand(sql);
			sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("1C745015-97FE-4A16-AA75-5810CE699EEF"), "", 900, "5.9", false, true, false, true, new Guid("BF79B1B4-CC11-468B-9B8E-D6B126021A88"));
			this.ExecuteNativeCommand(sql);
		}

		public override void Down()
		{

		}
	}
}
