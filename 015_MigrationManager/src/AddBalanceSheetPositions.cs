/*
 * Inserts five default documents through DefaultConfigHelpers.GetSQLInsertDefaultDocument, running
 * each built statement at once with ExecuteNativeCommand. Four rows share one GUID in the twelfth
 * argument and the fifth row uses another. All of them pass 2 as the last argument, where
 * AddGuvPositions passes 3.
 */
#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;

#endregion

namespace MigrationManager
{
  /// <summary>
  /// LightSpeed orders migrations by this version string, which sorts after AddGuvPositions and
  /// before UmbuchungslisteIsWorkflow.
  /// </summary>
  [Mindscape.LightSpeed.Migrations.Migration("20120320153542")]
  [Description("Hinzufügen virtueller Bilanz Positionen")]
  public class AddBalanceSheetPositions : Mindscape.LightSpeed.Migrations.Migration
  {
    /// <summary>
    /// There is no try/catch, so an exception from any insert ends Up before the remaining calls
    /// run.
    /// </summary>
    public override void Up()
    {
      // The sixth argument is 100, and the next three rows that share D6369818-... take 200, 300
      // and 400.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("36AC7F3C-D274-40cf-80E3-5640464A7222")
        , "gesetzliche Rücklage"
        , "gesetzliche Rücklage"
        , "gesetzliche Rücklage"
        , null
        , 100
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("D6369818-78AB-4527-828C-677F59245D66")
        , false
        , string.Empty
        , false
        , 2));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("596D3B01-231E-43df-9D26-1223C8EBF90E")
        , "Rücklage für Anteile an einem herrschenden oder mehrheitlich beteiligten Unternehmen"
        , "Rücklage für Anteile an einem herrschenden oder mehrheitlich beteiligten Unternehmen"
        , "Rücklage für Anteile an einem herrschenden oder mehrheitlich beteiligten Unternehmen"
        , null
        , 200
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("D6369818-78AB-4527-828C-677F59245D66")
        , false
        , string.Empty
        , false
        , 2));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("31172AC1-22DA-48fe-A4E0-17BA5B6E3CEC")
        , "satzungsmäßige Rücklagen"
        , "satzungsmäßige Rücklagen"
        , "satzungsmäßige Rücklagen"
        , null
        , 300
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("D6369818-78AB-4527-828C-677F59245D66")
        , false
        , string.Empty
        , false
        , 2));
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("43655FB8-9AED-43fd-9DB1-0002F73D2DEF")
        , "andere Gewinnrücklagen"
        , "andere Gewinnrücklagen"
        , "andere Gewinnrücklagen"
        , null
        , 400
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("D6369818-78AB-4527-828C-677F59245D66")
        , false
        , string.Empty
        , false
        , 2));
      // This is the only row whose twelfth argument is DCF5B37B-..., and its sixth argument is
      // 1100 rather than continuing the 100 to 400 run.
      ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(Guid.Parse("601ACA7D-71FA-4b24-AE3D-229A43253765")
        , "Investitionszuschüsse"
        , "Investitionszuschüsse"
        , "Investitionszuschüsse"
        , null
        , 1100
        , null
        , null
        , false
        , true
        , true
        , Guid.Parse("DCF5B37B-3A36-434D-9C63-147B1455745C")
        , false
        , string.Empty
        , false
        , 2));
    }

    /// <summary>
    /// Executes nothing, so migrating down past this version leaves the five inserted rows in
    /// place.
    /// </summary>
    public override void Down()
    {

    }
  }
}
