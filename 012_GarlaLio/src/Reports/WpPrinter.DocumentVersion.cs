using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EO.Pdf;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Helpers.Reflection;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports;
// The printing of a stored document version (Documentation60Tage's grid buttons), moved here from WpPrinter.Uncalled.cs.
public partial class WpPrinter
{
    public List<string> PrintDocumentVersion(DocumentVersion documentVersion)
    {
        return PrintDocumentPages(documentVersion, ActionPrintPreview);
    }

    private List<string> PrintDocumentPages(DocumentVersion documentVersion, PrintDelegate actionPrint)
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        // Outside Windows nothing is rendered or printed, and the caller gets an empty list.
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        {
            return list;
        }

        DocumentVersion.MultiDocumentContainer multiDocumentContainer = documentVersion.GetUnpacked();
        if (multiDocumentContainer != null)
        {
            SynXMLDocumentParams synXMLDocumentParams = new SynXMLDocumentParams();
            if (multiDocumentContainer.Documents.Count > 0 && multiDocumentContainer.Documents[0] != null)
            {
                // The index entry takes its title from page 0, whether or not page 0 is skipped.
                RessourceItem item = new RessourceItem { RessourceType = "INDEX",
                    Name = multiDocumentContainer.Documents[0].Title };
                synXMLDocumentParams.Add(item);
            }

            // Page 0 is skipped only when it is an index page; any other first page is output like
            // the rest.
            int num = 1;
            if (multiDocumentContainer.Documents.Count > 0)
            {
                if (multiDocumentContainer.Documents[0].FullClassName.Split('.').Last() != "IndexPage")
                {
                    num = 0;
                }
            }

            for (int i = num; i < multiDocumentContainer.Documents.Count; i++)
            {
                DocumentVersion.SingleDocumentContainer page = multiDocumentContainer.Documents[i];
                string dict = string.Empty;
                WpBasicPage wpBasicPage = null;
                if (page.AsSynXMLPage() != null)
                {
                    wpBasicPage = new SynXMLPage();
                    WpDocument wpDocument = new WpDocument();
                    wpDocument.FromVersion(documentVersion);
                    wpBasicPage.WpDocument = wpDocument;
                    wpBasicPage.SetPageData(page.XmlString);
                    string[] obj3 = new string[5];
                    obj3[0] = page.FullClassName;
                    obj3[1] = "_";
                    DateTime date = documentVersion.UpdatedOn;
                    obj3[2] = date.ToString("d");
                    obj3[3] = "_";
                    int hashCode = documentVersion.GetHashCode();
                    obj3[4] = hashCode.ToString();
                    // This builds a name such as class_date_hash. The short date format follows
                    // the current culture, so its separators can differ between machines. Every
                    // page of one version gets the same date and hash, so only the class name
                    // tells the pages apart.
                    dict = string.Concat(obj3);
                    // Landscape is read from the class name only, and margins are switched on
                    // together with it.
                    if (page.FullClassName.Contains("Landscape"))
                    {
                        wpBasicPage.PrintOptions.Orientation = PageOrientation.Landscape;
                        wpBasicPage.PrintOptions.SetMargins = true;
                    }
                }
                else
                {
                    // The page type is created by reflection from the stored class name, so a
                    // renamed page class no longer loads older versions.
                    wpBasicPage = ActivatorHelper.CreateInstance<WpBasicPage>(page.FullClassName);
                    WpDocument wpDocument2 = new WpDocument();
                    wpDocument2.FromVersion(documentVersion);
                    wpBasicPage.WpDocument = wpDocument2;
                    wpBasicPage.SetPageData(page.XmlString);
                    string[] obj4 = new string[5];
                    // The runtime type name is used here instead of the stored class name, so the
                    // page is named after the type that was actually created.
                    obj4[0] = wpBasicPage.GetType().Name;
                    obj4[1] = "_";
                    DateTime date = documentVersion.UpdatedOn;
                    obj4[2] = date.ToString("d");
                    obj4[3] = "_";
                    int hashCode2 = documentVersion.GetHashCode();
                    obj4[4] = hashCode2.ToString();
                    dict = string.Concat(obj4);
                }

                wpBasicPage.Sources = page.PageSources;
                Dictionary<string, string> names = new Dictionary<string, string>();
                if (page.PrintOptionsExtraParams != null)
                {
                    foreach (DocumentVersion.StringKeyVal keyVal in page.PrintOptionsExtraParams)
                    {
                        // Dictionary.Add throws on a duplicate key, so repeated names in the
                        // stored data stop the whole run.
                        names.Add(keyVal.Key, keyVal.Val);
                    }
                }

                string path = SynXMLTemplate.GetCustomizedOriginFilePath(
                    page.XmlString, dict, names);
                // The shared options are overwritten on every pass, so the merged preview uses the
                // orientation of the last page handled.
                Options.Orientation = wpBasicPage.PrintOptions.Orientation;
                Options.SetMargins = wpBasicPage.PrintOptions.SetMargins;
                Options.Scale = wpBasicPage.PrintOptions.Scale;
                // This is true only when more than one page will be output. With CountPages 2 and
                // an index page, 2 - 1 - 1 = 0, so the single content page is printed directly.
                // With CountPages 2 and no index page, 2 - 1 - 0 = 1, so both pages are rendered
                // and merged.
                if (multiDocumentContainer.Documents.Count - 1 - num > 0)
                {
                    list2.Add(RenderPageToPdf(path, wpBasicPage));
                }
                else
                {
                    actionPrint(path, null, wpBasicPage);
                }

                // The returned list holds a path for every page output, whether it was printed
                // directly or merged.
                list.Add(path);
            }

            if (list2.Count > 0)
            {
                string[] obj5 = new string[8];
                // The merged file goes next to the first rendered page. It is named after page 0,
                // even when page 0 is the skipped index page, so each version gets its own name.
                obj5[0] = Path.GetDirectoryName(list2[0]);
                obj5[1] = "\\";
                obj5[2] = multiDocumentContainer.Documents[0].FullClassName;
                obj5[3] = "_";
                DateTime date = documentVersion.UpdatedOn;
                obj5[4] = date.ToString("d");
                obj5[5] = "_";
                int hashCode = documentVersion.GetHashCode();
                obj5[6] = hashCode.ToString();
                obj5[7] = ".pdf";
                string mergedFile = string.Concat(obj5);
                try
                {
                    PdfDocument[] documents = new PdfDocument[list2.Count];
                    for (int j = 0; j < list2.Count; j++)
                    {
                        documents[j] = new PdfDocument(list2[j]);
                    }

                    PdfDocument mergedDocument = PdfDocument.Merge(documents);
                    mergedDocument.Save(mergedFile);
                }
                catch (Exception ex)
                {
                    // A failed merge is only logged, and the preview below is opened anyway.
                    Log.Error("PrintVersion: Fehler Zusamenführung der Dateien", ex);
                }

                OpenPdfViewer(mergedFile, mergedFile, Options.Orientation, null);
            }
        }

        return list;
    }
}
