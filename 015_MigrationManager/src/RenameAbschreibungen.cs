/*
 * Rewrites the three texts of the row that AddGuvPositions inserted as C1F12240-..., changing
 * their ending from Sachanlage to Sachanlagen.
 */
#region References

using System;
using System.ComponentModel;
using GarlaLio.Interface;

#endregion


namespace MigrationManager
{
  [Mindscape.LightSpeed.Migrations.Migration("20120423152355")]
  [Description("RenameAbschreibungen")]
  public class RenameAbschreibungen : Mindscape.LightSpeed.Migrations.Migration
  {
    public override void Up()
    {
      try
      {
        // Matches by id only, so the row is found whatever its current texts are.
        ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Name = 'auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlagen', ShortName = 'auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlagen', Hint = 'auf immaterielle Vermögensgegenstände des Anlagevermögens und Sachanlagen' WHERE Id = 'C1F12240-7E00-45AB-9794-0C548D1C0ED5' ");
      }
      catch (Exception loException)
      {
        // The exception is printed and swallowed, so Up completes even if the update fails.
        Console.WriteLine(loException);
      }
    }

    public override void Down()
    {

    }
  }
}
