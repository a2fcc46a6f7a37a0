/*
 * Maps integer setting-type codes to file and template extensions, and file names back to codes.
 * GetFileExtension and GetTemplateExtension turn a code into an extension and return null for
 * codes with no file form. GetFileType classifies a name by its extension and falls back to
 * WpDocument when nothing matches. The codes are plain int constants, so unknown values reach the
 * default branches.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace GarlaLio.WpSettings
{
    public static class Type
    {
        public const int Undefined = 0;
        public const int String = 1;
        public const int Integer = 2;
        public const int Boolean = 3;
        public const int Date = 4;
        public const int Time = 5;
        public const int DateTime = 6;
        public const int WpDocument = 7;
        public const int Word = 8;
        public const int Excel = 9;
        public const int WpIndividualDocument = 10;
        public const int WordNew = 11;
        public const int ExcelNew = 12;
        public const int Pdf = 13;
        public const int Mail = 14;

        /// <summary>
        /// Word and WordNew share ".docx", and Excel and ExcelNew share ".xlsx". Codes such as
        /// String or Date yield null, so callers must handle a missing extension.
        /// </summary>
        public static string GetFileExtension(int t)
        {
            switch (t)
            {
                case Word:
                case WordNew: return ".docx";
                case Excel:
                case ExcelNew: return ".xlsx";
                case Pdf:
                    return ".pdf";
                case Mail: return Holders.StringPool.GetString2(46055);
                default: return null;
            }
        }
        /// <summary>
        /// Unlike GetFileExtension, old and new codes get separate template extensions here, and
        /// Pdf has no case, so it returns null.
        /// </summary>
        public static string GetTemplateExtension(int t)
        {
            switch (t)
            {
                case Word: return ".dotx";
                case Excel: return ".xltx";
                case WordNew: return Holders.StringPool.GetString2(46078);
                case ExcelNew: return Holders.StringPool.GetString2(46085);
                case Mail: return Holders.StringPool.GetString2(46055);
                default: return null;
            }
        }
        public static int GetFileType(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                // Path.GetExtension keeps the leading dot, so "Report.DOTX" gives ".DOTX", which
                // matches ".dotx" ignoring case and returns Word.
                var ext = Path.GetExtension(fileName);
                if (string.Equals(ext, ".dot", StringComparison.CurrentCultureIgnoreCase) ||
                    string.Equals(ext, ".dotx", StringComparison.CurrentCultureIgnoreCase))
                {
                    return Word;
                }

                if (string.Equals(ext, ".doc", StringComparison.CurrentCultureIgnoreCase) ||
                    string.Equals(ext, ".docx", StringComparison.CurrentCultureIgnoreCase))
                {
                    return WordNew;
                }

                if (string.Equals(ext, ".xlt", StringComparison.CurrentCultureIgnoreCase) ||
                    string.Equals(ext, ".xltx", StringComparison.CurrentCultureIgnoreCase))
                {
                    return Excel;
                }

                if (string.Equals(ext, ".xls", StringComparison.CurrentCultureIgnoreCase) ||
                    string.Equals(ext, ".xlsx", StringComparison.CurrentCultureIgnoreCase))
                {
                    return ExcelNew;
                }

                if (string.Equals(ext, ".txt", StringComparison.CurrentCultureIgnoreCase))
                {
                    return String;
                }

                if (string.Equals(ext, ".pdf", StringComparison.CurrentCultureIgnoreCase))
                {
                    return Pdf;
                }
            }
            
            // Reached both for null or empty names and for any unrecognized or absent extension,
            // for example "notes.odt" or "readme".
            return WpDocument;
        }
    }
}
