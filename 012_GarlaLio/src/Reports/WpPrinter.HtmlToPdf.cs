namespace GarlaLio.Reports;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Markup;
using HTMLConverter;
using MinoTia;
using EO.Pdf;
using EO.Pdf.Acm;
using GarlaLio.Models.Entities;
using GarlaLio.Properties;

public partial class WpPrinter
{
	/// <summary>
	/// Wraps one HTML page in a list so the batch Print path can be reused with a 30000 ms timeout,
	/// and returns the key of the first result.
	/// </summary>
	private string RenderPageToPdf(string HtmlContent, GarlaLio.Documents.WpBasicPage myPage)
	{
		List<string> paper = new List<string>();
		paper.Add(HtmlContent);
		KeyValuePair<string, HtmlToPdfResult> pdfProcess = Print(paper, myPage, 30000).ElementAt(0);
		return pdfProcess.Key;
	}

	/// <summary>
	/// Renders each HTML file into a PDF file beside it (same name, .pdf) in the printer's
	/// orientation and margins; gives the PDF files with their conversion results, in order.
	/// </summary>
	private List<KeyValuePair<string, HtmlToPdfResult>> Print(List<string> htmlFiles, GarlaLio.Documents.WpBasicPage myPage, int timeout)
	{
		var results = new List<KeyValuePair<string, HtmlToPdfResult>>();
		foreach (string htmlFile in htmlFiles)
		{
			SizeF a4 = PdfPageSizes.A4;
			WpPrintMargin margin = Options.Margin ?? new WpPrintMargin(0.5f, 0.5f, 0.5f, 0.5f);
			if (Options.Orientation == GarlaLio.Documents.PageOrientation.Landscape)
			{
				// The output area of a landscape page is taken from the portrait size turned.
				HtmlToPdf.Options.PageSize = new SizeF(a4.Height, a4.Width);
				HtmlToPdf.Options.OutputArea = margin.GetEOPdfOutputArea(a4);
			}
			else
			{
				HtmlToPdf.Options.PageSize = a4;
				HtmlToPdf.Options.OutputArea = new RectangleF(margin.Left, margin.Top, a4.Width - margin.Left - margin.Right, a4.Height - margin.Top - margin.Bottom);
			}
			HtmlToPdf.Options.MaxLoadWaitTime = timeout;

			var pdf = new PdfDocument();
			HtmlToPdfResult result = HtmlToPdf.ConvertUrl(htmlFile, pdf);
			string pdfFile = Path.ChangeExtension(htmlFile, ".pdf");
			pdf.Save(pdfFile);
			results.Add(new KeyValuePair<string, HtmlToPdfResult>(pdfFile, result));
		}
		return results;
	}

	/// <summary>
	/// Writes the page's text (its rich text boxes, as HTML) into an HTML file in the output folder
	/// and hands it to the print action; the page has one layout, so no landscape file is given.
	/// </summary>
	private bool Print(GarlaLio.Documents.WpBasicPage page, PrintDelegate printDelegate)
	{
		page.PrePrint();
		try
		{
			PreparePage(page);
			var html = new StringBuilder("<!DOCTYPE html><html><body>");
			foreach (SynRichTextBox box in UIHelper.FindLogicalChildren<SynRichTextBox>(page))
			{
				html.Append(HtmlFromXamlConverter.ConvertXamlToHtml(XamlWriter.Save(box.Document)));
			}
			html.Append("</body></html>");

			string htmlFile = Path.Combine(BuildOutputPath(), page.GetUniquePrintName() + ".html");
			File.WriteAllText(htmlFile, html.ToString(), Encoding.UTF8);
			return printDelegate(htmlFile, null, page);
		}
		finally
		{
			page.PostPrint();
		}
	}

	private string ReadFileText(string result)
	{
		// Stays empty when the extension has no ".docx" at a position past zero, or when the path
		// cannot be parsed.
		string fileExt = string.Empty;
		try
		{
			FileInfo fileInfo = new FileInfo(result);
			string destination = fileInfo.Extension;
			// FileInfo.Extension starts with the dot, so a plain ".docx" extension gives position
			// 0 and is not matched by the check below.
			int pos = destination.IndexOf(".docx");
			if (pos > 0)
			{
				fileExt = destination.Substring(0, pos);
			}
		}
		catch (Exception ex)
		{
			Log.Debug(ex);
		}
		return fileExt;
	}
}
