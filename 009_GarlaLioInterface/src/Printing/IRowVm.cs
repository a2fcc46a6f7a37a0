namespace GarlaLio.Interface.Printing
{
    /// <summary>
    /// Interface, das eine Mark-Logic für Rows ermöglicht, die mittels WpHtmlExportService gedruckt werden. 
    /// </summary>
    public interface IRowVm
    {

        #region Print-Mark-Logic, die genutzt wird bei WpHtmlExportService

        /// <summary>
        /// Prop, die genutzt wird, um festzustellen, welche Zeilen ausgedruckt werden sollen. Wird benötigt, um zwischen Bilanz-Zeilen, Ergebniszeilen und Überschriften differenzieren zu können.
        /// </summary>
        bool PrintRow { get; }

        #endregion

    }
}
