/*
 * Sets up shared printing state for the class: the static constructor creates the logger, sets the
 * default timeout, builds a cache folder path beside the assembly and registers the EO.Pdf
 * license, while each instance holds a printer name and print options. PrintJob hands a document
 * and ActionPrint to PrintDocumentPages.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using EO.Pdf;
using log4net;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Reflection;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports;
public partial class WpPrinter
{
    public readonly Dictionary<string, int> Destinations = new();

    private static readonly ILog Log;

    /// <summary>
    /// PDF measures in points, 72 per inch, so an 8.5-inch page width is 612 points.
    /// </summary>
    private const int PointsPerInch = 72;

    public static int THREAD_TIMEOUT;

    private static readonly string AssemblyDirectory;

    private string printerName;

    private WpPrintOptions options;

    private PdfDocument pdfDocument;

    private static DateTime ReferenceDate => new DateTime(2019, 7, 15);

    public string PrinterName
    {
        get => printerName;
        set => printerName = value;
    }

    public WpPrintOptions Options
    {
        get => options;
        private set => options = value;
    }

    static WpPrinter()
    {
        Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        THREAD_TIMEOUT = 20000;
        Assembly assembly = Assembly.GetExecutingAssembly();
        string location = assembly.Location;
        // A library at bin\GarlaLio.dll yields bin\cache.
        AssemblyDirectory = Path.Combine(Path.GetDirectoryName(location), "cache");
        EO.Pdf.Runtime.AddLicense("YOUR_EO_PDF_LICENSE_KEY");
    }

    public WpPrinter()
    {
        // The setter is private, so outside code can change this default but not replace it, and
        // Options is non-null from construction.
        Options = new WpPrintOptions();
    }

    public void PrintJob(WpDocument document)
    {
        PrintDocumentPages(document, ActionPrint);
    }
}
