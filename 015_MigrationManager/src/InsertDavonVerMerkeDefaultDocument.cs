/*
 * Inserts the Davon Vermerke default document with WpDefaultDocumentGuid.MenuV as its reference
 * GUID. It then adds one WpDocuments row under every existing WpDocuments row built from MenuV,
 * copying that row's JahresabschlussId.
 */
#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;

#endregion

namespace MigrationManager
{
  [Mindscape.LightSpeed.Migrations.Migration("20120813112500")]
  [Description("Insert Davon Vermerke WpDefaultDocument")]
  public class InsertDavonVerMerkeDefaultDocument : Mindscape.LightSpeed.Migrations.Migration
  {
    public override void Up()
    {
      // Passes null as the sixth argument, where the other inserts pass a number.
      string lsStatement = DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.DavonVermerke
        , "Davon Vermerke"
        , "Davon Vermerke"
        , "Davon Vermerke"
        , ""
        , null
        , ""
        , ""
        , true
        , false
        , false
        , WpDefaultDocumentGuid.MenuV
        , false
        , ""
        , false
        , (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex);
      ExecuteNativeCommand(lsStatement);

      // Emits one row per match. For example, two MenuV rows with different JahresabschlussId
      // values give two new rows, each with ParentWpDocumentId set to its source's Id, a fresh
      // newid() id and Position 9999. No match inserts nothing. The Guid constants are
      // concatenated in their default hyphenated form.
      string lsUpdateWpDocuments = "INSERT INTO WpDocuments (Id, Name, ShortName, Hint, " + Environment.NewLine +
                                   "                    IsChecked, IsEnabled, IsVisible, IsJobRelevant, JahresabschlussId, WpDefaultDocumentId, " + Environment.NewLine +
                                   "                    IsJobOptional, SumUsedHours, CommentForUsedHours, Position, FolderName, " + Environment.NewLine +
                                   "                    ParentWpDocumentId, PrefixFolderNumbering, Mapping)" + Environment.NewLine +
                                   "                SELECT newid(), '', '', '', " + Environment.NewLine +
                                   "                    0, 1, 1, 1, d.JahresabschlussId, '" + WpDefaultDocumentGuid.DavonVermerke + "'," + Environment.NewLine +
                                   "                    1, 0, '', 9999, ''," + Environment.NewLine +
                                   "                    d.Id, '', " + (int)PrefixFolderNumberingEnum.AspartStyleWithParentIndex + Environment.NewLine +
                                   "                FROM WpDocuments d" + Environment.NewLine +
                                   "                WHERE d.WpDefaultDocumentId = '" + WpDefaultDocumentGuid.MenuV + "'";

      // Runs after the default document insert, so the new rows name a WpDefaultDocumentId that
      // already exists.
      ExecuteNativeCommand(lsUpdateWpDocuments);
    }

    public override void Down()
    {

    }
  }
}
