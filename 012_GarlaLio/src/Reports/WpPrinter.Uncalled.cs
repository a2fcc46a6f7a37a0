using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using EO.Pdf;
using System.Drawing;
using System.Text;
using System.Windows.Markup;
using HTMLConverter;
using MinoTia;
using EO.Pdf.Acm;
using GarlaLio.Properties;
using log4net;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Reflection;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports;
// Nothing calls these members: PrintDocumentVersion/PrintDocumentPages(DocumentVersion) need SynXMLPage, SynXMLTemplate
// and the PageData/PageSources/TemplateName of a stored page; AppendStampedPages/BuildReportHeader need a letterhead set
// (_View, SignMandatKind, Mandatfooter, Normalfooter), which exist nowhere (kept out of the build).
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
                    wpBasicPage.SetPageData(page.PageData);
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
                    wpBasicPage.SetPageData(page.PageData);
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
                    page.TemplateName, dict, names);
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

	/// <summary>
	/// Stamps the footer image on every second page starting at index 2, then saves to fileName;
	/// nothing is saved when the foot bar is off.
	/// </summary>
	private void AppendStampedPages(PdfDocument pdfdocument, string fileName)
	{
		if (this._View.ShowFootBar)
		{
			Image pdw;
			if (this._View.DetectSignMandat() == SignMandatKind.Mandat)
			{
				pdw = Mandatfooter.GetMandatTemplatePdfw();
			}
			else
			{
				pdw = Normalfooter.GetNormalTemplatePdfw();
			}
			int pageNumbering = 2;
			while (pageNumbering < pdfdocument.Pages.Count)
			{
				PdfPage page = pdfdocument.Pages[pageNumbering];
				float defHeigth = 810f;
				float bodyhoehe = 635f;
				float headerheigth = 60f;
				float pagewidth = (float)Math.Round(page.Width);
				SizeF paType = PdfPageSizes.A4;
				// A page within 20 points of the A4 width is portrait A4; within 20 points of the
				// A4 height it is landscape A4, which gets a shorter header and body.
				if (Math.Abs(pagewidth - paType.Width) <= 20.0)
				{
					headerheigth = 60f;
					bodyhoehe = 635f;
				}
				else
				{
					pagewidth = (float)Math.Round(page.Width);
					paType = PdfPageSizes.A4;
					if (Math.Abs(pagewidth - paType.Height) <= 20.0)
					{
						headerheigth = 40f;
						bodyhoehe = 470f;
					}
					else
					{
						pagewidth = (float)Math.Round(page.Width);
						paType = PdfPageSizes.A3;
						bool isA3 = Math.Abs(pagewidth - paType.Width) <= 20.0;
						if (!isA3)
						{
							pagewidth = (float)Math.Round(page.Width);
							paType = PdfPageSizes.A3;
							isA3 = Math.Abs(pagewidth - paType.Height) <= 20.0;
						}
						if (isA3)
						{
							// On A3 either way round, the image is enlarged to 950 by 950; the
							// default of 810 leaves the image at its own size.
							defHeigth = 950f;
						}
					}
				}
				AcmRender render = new AcmRender(page, 0f);
				AcmBlock block = new AcmBlock();
				block.Style.Height = bodyhoehe;
				block.Style.Top = headerheigth;
				AcmImage image = new AcmImage(pdw);
				if (Math.Abs(defHeigth - 810f) >= 1.0)
				{
					image.Height = defHeigth;
					image.Width = defHeigth;
				}
				AcmContent imageContent = new AcmContent(new AcmContent[1] { image });
				block.Children.Add(imageContent);
				AcmRender rendtest = render;
				AcmContent[] childContents = new AcmContent[1] { block };
				rendtest.Render(childContents);
				pageNumbering += 2;
			}
			pdfdocument.Save(fileName);
		}
	}

	private string BuildReportHeader(string htmlContent, string headerHtml, bool firstpageheader, bool landscape,
		bool printheaderforeveryPage, int? footerquality, string footerPassword, string footerSignedBy,
		SizeF paperSize, bool asDocx)
	{
		bool printfirstpagewithletter = true;

		RessourceItem ressource = _View.PdfProcess.NumerationOnFirstPage(true);
		if (ressource.CompareByNameTo("no"))
		{
			bool? firstpagewithoutheader = Settings.Default.GetValue("firstpage_without_header", string.Empty).ToBool();
			if (firstpagewithoutheader.GetValueOrDefault())
			{
				printfirstpagewithletter = false;
			}
		}
		// The password is checked only when a password is given and the first page goes without
		// the letterhead; a mismatch returns an empty string.
		if (footerPassword != null && !printfirstpagewithletter)
		{
			if (!string.Equals("f0F17#o", footerPassword, StringComparison.Ordinal))
			{
				if (!string.Equals("f0F20#o", footerPassword, StringComparison.Ordinal))
				{
					return string.Empty;
				}
			}
		}

		float printheightminhtml = 700f;
		int pagelongthtmltimeout = 30000;

		if (_View.PrintForm != null)
		{
			if (_View.DetectSignMandat() == SignMandatKind.Mandat)
			{
				// Leaves 40 plus 240 points of the form height for margins, e.g. a form height of
				// 1000 gives 720.
				printheightminhtml = _View.PrintForm.MandatHeight - 40f - 240f;
			}
			else
			{
				printheightminhtml = _View.PrintForm.NormalHeight - 40f - 240f;
			}
		}

		if (printheightminhtml > 500f)
		{
			// Timeout scales with the printable height over the paper width, e.g. 720 / 595 *
			// 10000 gives about 12101.
			pagelongthtmltimeout = (int)Math.Round(printheightminhtml / paperSize.Width * 10000f);
		}
		string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\pdfWping.html";

		StringBuilder html = new StringBuilder(string.Format("<!DOCTYPE html><html><body>", pagelongthtmltimeout));
		html.Append(htmlContent).Append("</body></html>");
		AppendReportLine(printheightminhtml, firstpageheader, headerHtml, printheaderforeveryPage, footerquality,
			printfirstpagewithletter, path, footerPassword, footerSignedBy, html, landscape, asDocx);
		html.Append("</body></html>");
		return html.ToString();
	}
}
