/*
 * Adds default-document rows, plus the documents derived from each, for fifteen Komplementär and
 * fifteen Kommanditist capital-share entries, two negative-capital entries and three GuV entries,
 * and moves several existing entries down by raising their Position. Every new row goes through
 * AddPosition, which inserts at the given slot and returns the next slot 100 higher. Up threads
 * one running position value through each block and resets it where a new block starts. UpdateName
 * renames three entries on the default table and copies the new text into document hints that
 * still hold the old text.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System;

namespace MigrationManager
{
  [Description("Update KG Positions")]
  [Migration("20141212093200")]
  public class UpdateKgPositions : Migration
  {
    public override void Up()
    {
      // Slots start at 100 and step by 100, so Komplementär 1 lands at 100 and Komplementär 15 at
      // 1500.
      int position = 100;

      #region Kapitalanteile Komplementäre

      // Each call uses mapping 2 and is not accounting relevant. The returned value feeds the next
      // call, so reordering these lines reorders the entries.
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer1, "Komplementär 1",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer2, "Komplementär 2",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer3, "Komplementär 3",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer4, "Komplementär 4",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer5, "Komplementär 5",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer6, "Komplementär 6",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer7, "Komplementär 7",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer8, "Komplementär 8",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer9, "Komplementär 9",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer10, "Komplementär 10",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer11, "Komplementär 11",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer12, "Komplementär 12",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer13, "Komplementär 13",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer14, "Komplementär 14",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKomplementaer15, "Komplementär 15",
        position, WpDefaultDocumentGuid.KapitalanteileKomplementaer, 2, false);

      #endregion

      // Reset because the Kommanditist entries sit under a different parent and get their own 100
      // to 1500 sequence; without it they would start at 1600.
      position = 100;

      #region Kapitalanteile Kommanditisten

      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist1, "Kommanditist 1",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist2, "Kommanditist 2",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist3, "Kommanditist 3",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist4, "Kommanditist 4",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist5, "Kommanditist 5",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist6, "Kommanditist 6",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist7, "Kommanditist 7",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist8, "Kommanditist 8",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist9, "Kommanditist 9",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist10, "Kommanditist 10",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist11, "Kommanditist 11",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist12, "Kommanditist 12",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist13, "Kommanditist 13",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist14, "Kommanditist 14",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);
      position = AddPosition(WpDefaultDocumentGuid.KapitalanteileKommanditist15, "Kommanditist 15",
        position, WpDefaultDocumentGuid.KapitalanteileKommanditisten, 2, false);

      #endregion

      #region Kapitalanteile des Fonds

      // Each pair of statements updates the default row by its Id and the derived documents by
      // WpDefaultDocumentId. The two tables can be shifted by different amounts, here 275 and 300.
      string sql =
          @"UPDATE WpDefaultDocuments SET Position = Position + 275 WHERE Id = '" + WpDefaultDocumentGuid.AktiverUnterschiedsbetrag + "'";
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDocuments SET Position = Position + 300 WHERE WpDefaultDocumentId = '" + 
          WpDefaultDocumentGuid.AktiverUnterschiedsbetrag + "'";
      ExecuteNativeCommand(sql);

      // This pair shifts the default row by 350 and its documents by 400. The two pairs after it
      // shift both tables by 400.
      sql =
          @"UPDATE WpDefaultDocuments SET Position = Position + 350 WHERE Id = '" + WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragAktiv + "'";
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDocuments SET Position = Position + 400 WHERE WpDefaultDocumentId = '" +
          WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragAktiv + "'";
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDefaultDocuments SET Position = Position + 400 WHERE Id = '" + WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv + "'";
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDocuments SET Position = Position + 400 WHERE WpDefaultDocumentId = '" +
          WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv + "'";
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDefaultDocuments SET Position = Position + 400 WHERE Id = '" + WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv + "'";
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDocuments SET Position = Position + 400 WHERE WpDefaultDocumentId = '" +
          WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv + "'";
      ExecuteNativeCommand(sql);

      // The two negative-capital entries go under MenuV at 1100 and 1200 with mapping 1. The value
      // returned by the second call is overwritten before it is read.
      position = 1100;

      position = AddPosition(WpDefaultDocumentGuid.NegativesKapitalPhg, "Durch Entnahmen entstandenes negatives Kapital der persönlich haftenden Gesellschafter",
        position, WpDefaultDocumentGuid.MenuV, 1, false);

      position = AddPosition(WpDefaultDocumentGuid.NegativesKapitalKommanditisten, "Durch Entnahmen entstandenes negatives Kapital der Kommanditisten",
        position, WpDefaultDocumentGuid.MenuV, 1, false);

      #endregion

      // The first argument is the new text and the last is the old one. For example, documents of
      // this entry whose hint is still Entnahmen aus der Rücklage get Gutschrift auf
      // Rücklagenkonten.
      UpdateName("Gutschrift auf Rücklagenkonten", WpDefaultDocumentGuid.GutschriftRuecklagenkonten, "Entnahmen aus der Rücklage");

      UpdateName("Belastung auf Rücklagenkonten", WpDefaultDocumentGuid.BelastungRuecklagenkonten, "Einstellungen in die Rücklage");

      UpdateName("Gutschrift auf Kapitalkonten", WpDefaultDocumentGuid.GutschriftKapitalkonten, "Gutschrift auf Verrechnungskonten Gesellschafter");

      // Three GuV entries land at 2500, 2600 and 2700 with mapping 3.
      position = 2500;

      position = AddPosition(WpDefaultDocumentGuid.BelastungKapitalkonten, "Belastung auf Kapitalkonten",
        position, WpDefaultDocumentGuid.GuV, 3, false);

      position = AddPosition(WpDefaultDocumentGuid.GutschriftVerbindlichkeitenkonten, "Gutschrift auf Verbindlichkeitenkonten",
        position, WpDefaultDocumentGuid.GuV, 3, false);

      position = AddPosition(WpDefaultDocumentGuid.BelastungVerbindlichkeitenkonten, "Belastung auf Verbindlichkeitenkonten",
        position, WpDefaultDocumentGuid.GuV, 3, false);

      // Raises the Bilanzgewinn entry by 100 on the default row and by 300 on its documents.
      sql =
          @"UPDATE WpDefaultDocuments SET Position = Position + 100 WHERE Id = '" + WpDefaultDocumentGuid.BilanzgewinnVerlustGuV + "'";
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDocuments SET Position = Position + 300 WHERE WpDefaultDocumentId = '" +
          WpDefaultDocumentGuid.BilanzgewinnVerlustGuV + "'";
      ExecuteNativeCommand(sql);
    }

    /// <summary>
    /// Inserts one default-document row at _position under _parentGuid, using _name for all three
    /// text fields, then inserts the document derived from it. It returns _position + 100 as the
    /// next slot; for example, 2500 in gives 2600 out. The remaining literal arguments are the same
    /// for every entry this migration creates.
    /// </summary>
    private int AddPosition(Guid _guid, string _name, int _position, Guid _parentGuid, int _mapping, bool _isAccountingRelevant)
    {
      int pos = _position;

      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
      _guid,
      _name,
      _name,
      _name,
      "",
      _position,
      string.Empty,
      string.Empty,
      false,
      true,
      true,
      _parentGuid,
      false,
      string.Empty,
      false,
      _mapping,
      _isAccountingRelevant));

      // Runs second, after the statement above has inserted the default row with this Id.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(_guid.ToString()));

      pos += 100;

      return pos;
    }

    /// <summary>
    /// Writes _newName into Name, ShortName and Hint of the default row, whatever they held before.
    /// It then replaces the Hint of derived documents only where it still equals _oldName, so
    /// documents with any other hint keep theirs.
    /// </summary>
    private void UpdateName(string _newName, Guid _docId, string _oldName)
    {
      string sql =
          @"UPDATE WpDefaultDocuments SET Name = '{0}', ShortName = '{1}', Hint = '{2}' WHERE Id = '{3}'";
      // The Id is formatted with Guid.ToString, the same form produced by the string
      // concatenations in Up.
      sql = String.Format(sql, _newName, _newName, _newName, _docId.ToString());
      ExecuteNativeCommand(sql);

      sql =
          @"UPDATE WpDocuments SET Hint = '{0}' WHERE WpDefaultDocumentId = '{1}' AND Hint = '{2}'";
      sql = String.Format(sql, _newName, _docId.ToString(), _oldName);
      ExecuteNativeCommand(sql);
    }

    /// <summary>
    /// Has no statements, so reverting this migration leaves the rows and positions as Up left
    /// them.
    /// </summary>
    public override void Down()
    {
    }
  }
}
