/*
 * Builds the content shown for a grid command: a German label chosen by command type and, for add
 * and remove commands, by whether a column header raised it. Command types with no label get an
 * empty string. GenerateTextOrImageContent starts from that label and swaps in an image for add
 * and remove commands when the grid provides one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MinoTia.BrimeZoGridInternal
{
    internal class CommandContentGenerator
    {
        public static string GenerateTextContent(BrimeZoGrid parentExcel, BrimeZoCommandType command, BrimeZoCommandSourceType source)
        {
            // Stays empty for any command type not matched below.
            string result = "";

            if (command == BrimeZoCommandType.AddRow)
            {
                // When a column header raises it, the add and remove wording speaks of the whole
                // table; from any other source it speaks of the rows only.
                if (source == BrimeZoCommandSourceType.ColumnHeader)
                    result = "Tabelle um Zeile(n) ergänzen";
                else
                    result = "Zeile(n) ergänzen";
            }
            else if (command == BrimeZoCommandType.RemoveRow)
            {
                if (source == BrimeZoCommandSourceType.ColumnHeader)
                    result = "Tabelle um Zeile(n) reduzieren";
                else
                    result = "Zeile(n) reduzieren";
            }
            else if (command == BrimeZoCommandType.UndoRemoveRow)
            {
                // The undo, reset, settings and refresh labels do not depend on the source.
                result = "Zeile(n) wiederherstellen";
            }
            else if (command == BrimeZoCommandType.AddColumn)
            {
                // The column commands follow the same pattern as the row commands, with column wording.
                if (source == BrimeZoCommandSourceType.ColumnHeader)
                    result = "Tabelle um Spalte(n) ergänzen";
                else
                    result = "Spalte(n) ergänzen";
            }
            else if (command == BrimeZoCommandType.RemoveColumn)
            {
                if (source == BrimeZoCommandSourceType.ColumnHeader)
                    result = "Tabelle um Spalte(n) reduzieren";
                else
                    result = "Spalte(n) reduzieren";
            }
            else if (command == BrimeZoCommandType.UndoAll)
            {
                result = "Tabelle und Zeilen auf Originalzustand zurücksetzen";
            }
            else if (command == BrimeZoCommandType.Table)
            {
                result = "Einstellungen für die Tabelle";
            }
            else if (command == BrimeZoCommandType.SameParent)
            {
                result = "Einstellungen für alle Tabellen";
            }
            else if (command == BrimeZoCommandType.Refresh)
            {
                result = "Aktualisieren";
            }

            return result;

        }

        public static object GenerateTextOrImageContent(BrimeZoGrid parentExcel, BrimeZoCommandType command, BrimeZoCommandSourceType source)
        {
            // The text stays the result for every other command, and also when the grid or its
            // image is null, so callers get either a string or an Image.
            object result = GenerateTextContent(parentExcel, command, source);

            if (command == BrimeZoCommandType.AddRow ||
                command == BrimeZoCommandType.AddColumn)
            {
                if (parentExcel != null && parentExcel.AddButtonImage != null)
                {
                    // A new Image is built on each call, so each caller gets its own element
                    // wrapping the shared image source.
                    result = new Image { Source = parentExcel.AddButtonImage };
                }
            }
            else if (command == BrimeZoCommandType.RemoveRow ||
                command == BrimeZoCommandType.RemoveColumn)
            {
                // Row and column removal share DeleteButtonImage, just as both add commands share
                // AddButtonImage.
                if (parentExcel != null && parentExcel.DeleteButtonImage != null)
                {
                    result = new Image { Source = parentExcel.DeleteButtonImage };
                }
            }

            return result;
        }
    }
}
