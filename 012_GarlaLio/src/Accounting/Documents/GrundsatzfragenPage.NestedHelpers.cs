using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using GarlaLio.Reports;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Documents
{
    // Names the general-questions page uses that exist nowhere else in the build, nested in the
    // page so they reach no other code. Each does only what its name and the page's calls show.
    public partial class GrundsatzfragenPage
    {
        /// <summary>Captions of the page's line-spacing choices.</summary>
        internal sealed class Strings
        {
            public static readonly Strings Instance = new Strings();

            public string _1Linehalf => "1,5 Zeilen";
            public string _2Line => "2 Zeilen";
            public string _2Linehalf => "2,5 Zeilen";
            public string _3Line => "3 Zeilen";
            public string _3Linehalf => "3,5 Zeilen";
            public string _4Line => "4 Zeilen";
            public string _4Linehalf => "4,5 Zeilen";
            public string _5Line => "5 Zeilen";
            public string _5Linehalf => "5,5 Zeilen";
            public string _6Line => "6 Zeilen";
        }

        /// <summary>
        /// The shareholders' share booked for a page: AcceptAccountIntoBalanceSheet stores it,
        /// CalculateRemainingValue reads it back (0 before anything is stored).
        /// </summary>
        internal static class ShareHolderDataGrid
        {
            private static readonly ConditionalWeakTable<object, object> booked = new ConditionalWeakTable<object, object>();

            public static double CalculateRemainingValue(object page)
            {
                return booked.TryGetValue(page, out var value) ? (double)value : 0d;
            }

            public static void AcceptAccountIntoBalanceSheet(object page, double value)
            {
                booked.Remove(page);
                booked.Add(page, value);
            }
        }

        /// <summary>Marks pages whose company description is printed in English; no code marks one.</summary>
        internal static class FirmaPrintDescrEn
        {
            public static bool hasMarkedFlag(object page)
            {
                return false;
            }
        }

        /// <summary>Texts of the page's messages; the numbered ones are read from the encoded pool.</summary>
        internal static class ExceptionMessages
        {
            public static string AssistantNoteFound => "Die Seite kann nicht geöffnet werden: Die Qualitätssicherung ist diesem Mandanten nicht zugeordnet.";
            public static string AssistantNoteFoundTitle => "Grundsatzfragen";
            public static string DocumentCheckigungspflichtNotFound => "Die Seite kann nicht geöffnet werden: Bitte wählen Sie zuerst die Größenklasse aus.";
            public static string DocumentCheckigungspflichtNotFoundTitle => "Größenklassen";
            public static string AssistantNoteAdvanceWithSadPalmFaceSelection => "Handelt es sich um eine Erstprüfung?";
            public static string Condition => "Diese Auswahl ist gesperrt.";
            public static string TitleWarning => "Warnung";

            public static string _190271() { return Holders.StringPool.ReadPackedString(190271); }
            public static string _192773() { return Holders.StringPool.ReadPackedString(192773); }
            public static string _196920() { return Holders.StringPool.ReadPackedString(196920); }
            public static string _197564() { return Holders.StringPool.ReadPackedString(197564); }
            public static string _200608() { return Holders.StringPool.ReadPackedString(200608); }
            public static string _207358() { return Holders.StringPool.ReadPackedString(207358); }
            public static string _214661() { return Holders.StringPool.ReadPackedString(214661); }
        }

        internal static class KpIntelliDb
        {
            /// <summary>Document type of a yes/no document.</summary>
            public const string DokumentTypeJaNein = "JaNein";

            /// <summary>Put between a selector's caption and its stored choice; no code gives it a value.</summary>
            public const string DateDefault = "";
        }

        internal static class SynchronizedData
        {
            public enum TrueFalse
            {
                False = 0,
                True = 1
            }
        }

        internal static class GeneralHelper
        {
            public static bool IsNull(object value)
            {
                return value == null;
            }
        }

        /// <summary>The program's XAML-held options; none is stored, so each reads its default.</summary>
        internal sealed class Environment
        {
            public static readonly Environment Instance = new Environment();

            private readonly XamlOptions xaml = new XamlOptions();

            public XamlOptions GetXaml()
            {
                return xaml;
            }

            internal sealed class XamlOptions
            {
                private readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

                public bool GetBool(string key, bool defaultValue)
                {
                    return values.TryGetValue(key, out var value) ? value : defaultValue;
                }
            }
        }

        internal static class DocumentHandler
        {
            public static readonly DocumentSettings Settings = new DocumentSettings();

            internal sealed class DocumentSettings
            {
                /// <summary>The open document is the first one; a plain flag nothing sets.</summary>
                public bool IsFirstDocument { get; set; }
            }
        }

        /// <summary>Page formats the margin hint compares.</summary>
        internal sealed class PageDimensions
        {
            public static readonly PageDimensions PAGESIZE_A4 = new PageDimensions();
            public static readonly PageDimensions PAGESIZE_160_X_160 = new PageDimensions();

            /// <summary>The lines the margin leaves to fill.</summary>
            public int GetNumberOfFillableLines(WpPrintMargin margin)
            {
                return margin.NumberOfLines;
            }
        }

        /// <summary>The help-text table; it is not part of this build.</summary>
        internal static class L
        {
            public static string GetString(string key, params object[] args)
            {
                throw new NotSupportedException("The help-text table is not part of this build.");
            }
        }

        /// <summary>Options of the general-questions page.</summary>
        internal sealed class GrundsatzfragenPageOptions
        {
            /// <summary>Visibility of the page's extra section; a plain property with its default.</summary>
            public Visibility ExtraSectionVisibility { get; set; }
        }

        /// <summary>Data the page's PDF output rests on.</summary>
        internal sealed class PdfCreationHelpDataSource
        {
            /// <summary>
            /// Whether the notes are mandatory under MicroBilG. No code or setting of this build
            /// records it, so it is unknown (null).
            /// </summary>
            public bool? IsMicroBilGAnhangMandatory()
            {
                return null;
            }
        }
    }
}
