/*
 * Asks the user where to save an exported report and checks that the chosen path can be written by
 * creating the file at once. It returns that path, or an empty string when the dialog is cancelled
 * or the file cannot be created, so an empty result means nothing should be saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Constants;
using GarlaLio.Models.Entities;
using Microsoft.Win32;

using Holders;

namespace GarlaLio
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    internal partial class MainWindow
    {
        /// <summary>
        /// Shows the save file dialog for an export and returns the chosen file path, or an empty string.
        /// </summary>
        private string ChooseExportFile(string saveFilename, int index)
        {
            var strOutputPath = saveFilename;

            var sfd = new SaveFileDialog();
            sfd.FileName = strOutputPath;
            // Index 6 selects PDF and 7 selects Excel; any other index leaves the dialog without a
            // default extension or filter.
            if (index == 6)
            {
                // Pdf
                sfd.DefaultExt = "pdf";
                sfd.Filter = "PDF documents (.pdf)|*.pdf";
            }
            else if (index == 7)
            {
                // Excel
                sfd.DefaultExt = "xlsx";
                sfd.Filter = "Excel documents (.pdf)|*.xlsx";
            }

            // ShowDialog returns a nullable bool, and only true means a file was confirmed, so
            // false and null both give an empty result.
            var blnShow = sfd.ShowDialog();

            try
            {
                if (blnShow == true)
                {
                    strOutputPath = sfd.FileName;

                    try
                    {

                        // File.Create creates or truncates the file and the using block closes the
                        // handle at once, so a file locked by another program fails here before
                        // any export work starts.
                        using (var _ = File.Create(strOutputPath))
                        {
                           
                        }
                    }
                    catch (IOException ex)
                    {
                        var result = SynMessageBox.Show(
                            "Die Datei" +
                            (index == 12 || index == 16
                                ? " konnte nicht als PDF gespeichert werden. Möglicherweise ist noch ein anderes Programm geöffnet das auf die Datei zugreift."
                                : " konnte nicht als Excel-Datei gespeichert werden. Möglicherweise ist noch ein anderes Programm geöffnet das auf die Datei zugreift."
                            )
                            + "\r\n\r\nVersuche Sie eine frühere Version dieser Datei zu löschen, zum Beispiel die von einem anderen Jahr. Der Bericht wird nicht gespeichert."
                            , "Fehler", SynMessageBoxButton.OK, SynMessageBoxIcons.Error);
                        // The empty path tells the caller to skip saving the report.
                        strOutputPath = string.Empty;
                        Logger.Error(ex);
                    }
                }
                else
                {
                    strOutputPath = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged, and the path is returned as it stood at that
                // point.
                Logger.Error(ex);
            }

            return strOutputPath;
        }

    }
}
