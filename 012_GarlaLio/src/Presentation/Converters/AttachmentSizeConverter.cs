using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using GarlaLio.Models.Entities;

namespace GarlaLio.Presentation.Converters
{
    /// <summary>
    /// Wandelt ein Attachment in den – ggf. formatierten – Dateigrößentext um.
    /// </summary>
    public sealed class AttachmentSizeConverter : IValueConverter
    {
        /// <summary>
        /// Cache für bereits ermittelte Dateigrößen, um wiederholte I/O-Zugriffe zu vermeiden.
        /// Der Schlüssel ist die UniqueID; der Wert ist der (formatierte) Größentext.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, string> SizeTextCache = new();

        /// <summary>
        /// Konvertiert das Attachment in den Größentext.
        /// </summary>
        /// <param name="value">Das Quell-Attachment.</param>
        /// <param name="targetType">Erwarteter Zieltyp (string).</param>
        /// <param name="parameter">(Nicht verwendet).</param>
        /// <param name="culture">Ausgabekultur.</param>
        /// <returns>Dateigröße als Text (z. B. "1,23 MB") oder null, falls nicht ermittelbar.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var attachment = value as Attachment;
            if (attachment is null)
            {
                return null;
            }

            // Falls bereits eine Größe gesetzt ist, diese bevorzugen.
            var attachmentSize = attachment.AttachmentSize;
            // A size already present on the attachment wins and is formatted with the current
            // culture every time, so it bypasses the cache entirely.
            if (attachmentSize is not null)
            {
                return FormatWithCulture(attachmentSize.Value, culture ?? CultureInfo.CurrentCulture);
            }

            // Prüfen, ob für die UniqueID bereits eine Größe im Cache liegt.
            if (SizeTextCache.TryGetValue(attachment.UniqueID, out var cachedText))
            {
                // The cached text keeps the culture of its first formatting; a later call with
                // another culture still gets that text until the process ends, since entries are
                // never removed.
                return cachedText;
            }

            // Dateigröße ermitteln und formatieren.
            var computedSize = TryGetFileSize(attachment);
            // A null result is not cached, so an attachment whose size cannot be found is retried
            // on every conversion, including the database round trip.
            if (computedSize is null)
            {
                return null;
            }

            var sizeText = FormatWithCulture(computedSize.Value, culture ?? CultureInfo.CurrentCulture);
            // Concurrent conversions for the same UniqueID may both compute; the indexer lets the
            // last writer win, which is harmless because both texts are equal.
            SizeTextCache[attachment.UniqueID] = sizeText;
            return sizeText;
        }

        /// <summary>
        /// Ermittelt die Dateigröße für ein Attachment.
        /// - Priorität: Länge der bereits geladenen Dateidaten
        /// - Fallback: Dateigröße per FileInfo, sofern die Datei existiert
        /// - Finaler Fallback: gespeicherte Länge aus der Datenbank
        /// </summary>
        /// <param name="source">Das Quell-Attachment.</param>
        /// <returns>Die Dateigröße in Bytes oder null, falls nicht ermittelbar.</returns>
        private static long? TryGetFileSize(Attachment source)
        {
            // Loaded data wins over disk and database; an empty array gives 0 and is shown as "0
            // Bytes".
            if (source.Data is not null)
            {
                return source.Data.Length;
            }

            if (!string.IsNullOrWhiteSpace(source.WebPath))
            {
                // If the path is set but the file is missing, the lookup falls through to the
                // database rather than returning null.
                if (File.Exists(source.WebPath))
                {
                    try
                    {
                        return new FileInfo(source.WebPath).Length;
                    }
                    catch (IOException)
                    {
                        // Only IOException is handled here; other exceptions from FileInfo, such
                        // as access or path-format errors, propagate to the binding.
                        return null;
                    }
                }
            }

            // Runs synchronously on the calling thread, which for a binding is the UI thread, and
            // opens a new connection per uncached attachment.
            return TryGetSizeFromDb(source.UniqueID);
        }

        /// <summary>
        /// Ermittelt – als Fallback – die gespeicherte Attachment-Länge direkt aus der Datenbank.
        /// </summary>
        /// <param name="uniqueId">Die eindeutige ID des Attachments.</param>
        /// <returns>Die Länge in Bytes oder null bei Fehler/n.v.</returns>
        private static long? TryGetSizeFromDb(Guid uniqueId)
        {
            try
            {
                using var connection = new SqlConnection(ConnectionManager.Instance.CurrentConnectionString);
                using var command = new SqlCommand(UdSpAttachment.SelectCommandById, connection);
                command.Parameters.AddWithValue("UniqueID", uniqueId);

                connection.Open();
                var result = command.ExecuteScalar();
                // No row gives null and a NULL column gives DBNull; both mean the size is unknown.
                if (result is null or DBNull)
                {
                    return null;
                }

                // ToInt64 accepts int, bigint or numeric column types alike.
                return System.Convert.ToInt64(result, CultureInfo.InvariantCulture);
            }
            catch
            {
                // Leise ignorieren; Konverter soll UI nicht hart blockieren.
                return null;
            }
        }

        /// <summary>
        /// Formatiert Bytes in einen menschenlesbaren Textwert (1024-basiert).
        /// </summary>
        /// <param name="bytes">Anzahl Bytes.</param>
        /// <param name="culture">Ausgabekultur für Dezimalzeichen.</param>
        /// <returns>Formatierter Text (z. B. "1,23 MB").</returns>
        private static string FormatWithCulture(long bytes, CultureInfo culture)
        {
            double size;

            // Thresholds are powers of 1024 checked from largest down; e.g. 1,572,864 bytes is 1.5
            // MiB and prints "1.50 MB" in an English culture.
            if (bytes >= 1024L * 1024 * 1024)
            {
                size = bytes / (1024.0 * 1024 * 1024);
                return string.Concat(size.ToString("N2", culture), " GB");
            }

            if (bytes >= 1024L * 1024)
            {
                size = bytes / (1024.0 * 1024);
                return string.Concat(size.ToString("N2", culture), " MB");
            }

            // KB uses N0, so 1,536 bytes shows "2 KB" (1.5 rounded), while MB and GB keep two
            // decimals.
            if (bytes >= 1024L)
            {
                size = bytes / 1024.0;
                return string.Concat(size.ToString("N0", culture), " KB");
            }

            return string.Concat(bytes.ToString("N0", culture), " Bytes");
        }

        /// <summary>
        /// TwoWay wird nicht unterstützt.
        /// </summary>
        /// <param name="value">(Nicht verwendet).</param>
        /// <param name="targetType">(Nicht verwendet).</param>
        /// <param name="parameter">(Nicht verwendet).</param>
        /// <param name="culture">(Nicht verwendet).</param>
        /// <returns>(Ignoriert).</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "<Ausstehend>")]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
