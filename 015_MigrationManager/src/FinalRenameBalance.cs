/*
 * Renames sixteen balance and income statement positions, each with one SQL command run in turn.
 * Each command is built by GetSQLRenameDefaultDocumentAndDocument from a default document id, a
 * previous name and a new name. Thirteen of the calls only turn the first letter to upper case,
 * and three also change the wording, as noted where they occur. Down makes no changes.
 */
namespace MigrationManager
{
  using System.ComponentModel;
  using Mindscape.LightSpeed.Migrations;
  using GarlaLio.Interface.Constants;

  /// <summary>
  /// This version number is lower than AddGewinnvortrag's, so the migration framework applies this
  /// rename first when both are pending.
  /// </summary>
  [Migration("20120927151200")]
  [Description("Rename Balance Positions")]
  public class FinalRenameBalance : Migration
  {
    public override void Up()
    {
      // The next call passes the same two names with a different id, so two separate positions end
      // up named Geleistete Anzahlungen.
      var cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("78CA0959-6EA5-4074-A17D-158359D018BC", "geleistete Anzahlungen", "Geleistete Anzahlungen");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("6D89F0A1-373C-4140-8517-D768E3FF206D", "geleistete Anzahlungen", "Geleistete Anzahlungen");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("5F37F9AF-CCDF-4099-9D87-E1CE581B75CD", "technische Anlagen und Maschinen", "Technische Anlagen und Maschinen");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("4250E37F-1203-4431-ACEE-9EA143355486", "andere Anlagen, Betriebs- und Geschäftsausstattung", "Andere Anlagen, Betriebs- und Geschäftsausstattung");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("C12E6A5C-30E4-4D8D-94F3-1920B59CF060", "geleistete Anzahlungen und Anlagen im Bau", "Geleistete Anzahlungen und Anlagen im Bau");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("DB386E88-CFF9-4EDF-A4A2-3959C055B17E", "sonstige Ausleihungen", "Sonstige Ausleihungen");
      ExecuteNativeCommand(cmd);

      // Only the leading word is capitalised; the second unfertige stays lower case.
      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("26BAF2D5-DE8B-43D4-8106-3276509F1441", "unfertige Erzeugnisse, unfertige Leistungen", "Unfertige Erzeugnisse, unfertige Leistungen");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("E09A7F03-12D9-4655-A1FD-5BC745A2E22F", "fertige Erzeugnisse und Waren", "Fertige Erzeugnisse und Waren");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("5040E90C-FC88-4AD7-A5B0-B8403EF77683", "sonstige Vermögensgegenstände", "Sonstige Vermögensgegenstände");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("FAE46E1B-1311-4663-92D8-8319521998D6", "sonstige Wertpapiere", "Sonstige Wertpapiere");
      ExecuteNativeCommand(cmd);

      // Besides the casing, this call turns the plural Gewinnrücklagen into the singular
      // Gewinnrücklage.
      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("D6369818-78AB-4527-828C-677F59245D66", "Gewinnrücklagen", "Gewinnrücklage");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("299EE4F0-2BFF-45D8-AA9F-39EA699FDFFB", "sonstige Rückstellungen", "Sonstige Rückstellungen");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("55A6354A-941B-4974-926C-AD8CA82954BD", "erhaltene Anzahlungen auf Bestellungen", "Erhaltene Anzahlungen auf Bestellungen");
      ExecuteNativeCommand(cmd);

      // Drops the /Verminderung part, so the new name mentions only the increase in stock.
      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("0E4561B1-B792-4F4D-B646-A42936DBFA0B", "Erhöhung/Verminderung des Bestands an fertigen und unfertigen Erzeugnissen", "Erhöhung des Bestands an fertigen und unfertigen Erzeugnissen");
      ExecuteNativeCommand(cmd);

      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("E51B45D9-3A5D-4256-99C4-D047505AB4AC", "sonstige betriebliche Erträge", "Sonstige betriebliche Erträge");
      ExecuteNativeCommand(cmd);

      // Changes the wording to the singular form Sonstiger betrieblicher Aufwand rather than only
      // capitalising it.
      cmd = DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("6C292A83-BB71-4400-A27F-B7004F7AE3F6", "sonstige betriebliche Aufwendungen", "Sonstiger betrieblicher Aufwand");
      ExecuteNativeCommand(cmd);
    }

    public override void Down()
    {
    }
  }
}
