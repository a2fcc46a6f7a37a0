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
// Nothing calls these members: AppendStampedPages/BuildReportHeader need a letterhead set
// (_View, SignMandatKind, Mandatfooter, Normalfooter), which exist nowhere (kept out of the build).
public partial class WpPrinter
{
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
