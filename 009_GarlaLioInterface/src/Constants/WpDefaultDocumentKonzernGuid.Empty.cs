namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Beinhaltet die Default-GUIDs für verschiedene Konzern-Elemente (innerhalb eines Plugins). 
    /// </summary>
    public static class WpDefaultDocumentKonzernGuid
    {

        #region Dokument-Start-Buttons

        #endregion

        #region Table-Start-Buttons

        #endregion

        #region Dokument-Arten



        #endregion

    }
}
