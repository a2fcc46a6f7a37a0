/*
 * Turns a WPF TextBlock into Open XML and writes one of its converted elements into the Word body
 * as a paragraph. Heading checks decide page breaks, section starts, which paragraph receives the
 * element and how it is formatted. WriteTextBlock picks one element from ConvertTextBlock's list
 * and, when it has the expected number of Text children, reads its text. MatchesHeadingPattern
 * then tests both that text and the previous heading text held in exportFolder against four
 * regular expressions. The current text is then stored in exportFolder, so each call depends on
 * the one before it.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Holders;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;

namespace GarlaLio.Reports.WordReports
{
	public partial class WordExport : BaseExport
	{
		/// <summary>
		/// Nothing is written when ConvertTextBlock returns null or a list no longer than the
		/// stored minimum count.
		/// </summary>
		private void WriteTextBlock(TextBlock tb, PrintType print_type, int PageNumber)
		{
			List<OpenXmlElement> list = ConvertTextBlock(tb);
			if (list != null && ListCount.Get(list) > EmbeddedData.ReadInt32(21476))
			{
				// flag starts from a stored value and is overridden below for contents,
				// audit-order and appendix pages. When it ends false, the element still goes into
				// paragraph but the body gets no new paragraph.
				bool flag = (byte)EmbeddedData.ReadInt32(21480) != 0;
				Paragraph paragraph = WordParagraphFactory.CreateParagraph();
				OpenXmlElement openXmlElement = ListItemReader.GetItem(list, EmbeddedData.ReadInt32(21484));
				bool only_making_text_bold = EmbeddedData.ReadInt32(21488) != 0;
				bool only_making_text_bold2 = EmbeddedData.ReadInt32(21492) != 0;
				// Only an element with the stored number of Text children gets heading checks and
				// breaks; any other element is written with both bold flags at their stored start
				// values.
				if (openXmlElement.Elements<Text>().Count() == EmbeddedData.ReadInt32(21496))
				{
					Text text = OpenXmlTextElements.GetTexts(openXmlElement).First();
					string text2 = WordTextValue.GetText(text);
					if (!string.IsNullOrEmpty(text2))
					{
						// Breaks are added only for the print type equal to the stored value.
						if ((int)print_type == EmbeddedData.ReadInt32(21500))
						{
							if ((this.basicPage as InhaltsverzeichnisPage) != null)
							{
								// On the contents page a section break uses the cover page margins
								// together with the configured page size and header and footer
								// margins.
								this.wordApp.AddSectionBreak(this.appConfig.Word.CoverPageMarginTop, this.appConfig.Word.CoverPageMarginRight, this.appConfig.Word.CoverPageMarginBottom, this.appConfig.Word.CoverPageMarginLeft, this.appConfig.Word.PageSizeWidth, this.appConfig.Word.PageSizeHeight, this.appConfig.Word.PageMarginHeader, this.appConfig.Word.PageMarginFooter, EmbeddedData.ReadInt32(21504));
								SdtBlock item = this.wordApp.Body.Descendants<SdtBlock>().FirstOrDefault(s => s.SdtProperties?.GetFirstChild<Tag>()?.Val?.Value == this.coverPageTag);
							}
							else if ((this.basicPage as AbkuerzungsVerzeichnisPage) != null || (this.basicPage as AnlagenverzeichnisPage) != null || (this.basicPage as PruefungsauftragPage) != null || (this.basicPage as WiedergabeBestaetigungsvermerkPage) != null || this.appConfig.Word.PageBreakOnMainHeading)
							{
								if (!isDraft)
								{
									// Setting isDraft stops later calls from adding another break
									// while it stays true.
									isDraft = EmbeddedData.ReadInt32(21508) != 0;
									Break item2 = this.wordApp.AddPageBreak();
									// These three page types also start a new section after the
									// break; the reproduction page gets only the page break.
									if ((this.basicPage as AbkuerzungsVerzeichnisPage) != null || (this.basicPage as AnlagenverzeichnisPage) != null || (this.basicPage as PruefungsauftragPage) != null)
									{
										WriteSection(this.appConfig, EmbeddedData.ReadInt32(21512) != 0, EmbeddedData.ReadInt32(21516));
									}
								}
							}
						}
						// One check runs on the previous heading text and one on the current text,
						// each with its own stored trimming flag.
						only_making_text_bold2 = MatchesHeadingPattern(this.exportFolder, EmbeddedData.ReadInt32(21520) != 0);
						only_making_text_bold = MatchesHeadingPattern(text2, EmbeddedData.ReadInt32(21524) != 0);
						if ((this.basicPage as InhaltsverzeichnisPage) != null)
						{
							flag = (((byte)EmbeddedData.ReadInt32(21528) != 0) ? true : false);
						}
						else if ((this.basicPage as PruefungsauftragPage) != null)
						{
							if (MatchesHeadingPattern(this.exportFolder, EmbeddedData.ReadInt32(21532) != 0))
							{
								flag = (((byte)EmbeddedData.ReadInt32(21536) != 0) ? true : false);
								// After a heading match on the audit-order page, the element is
								// added to the body's last paragraph instead of a new one.
								paragraph = this.wordApp.LastParagraph;
							}
						}
						else if ((this.basicPage as AnlagenverzeichnisPage) != null && MatchesHeadingPattern(this.exportFolder, EmbeddedData.ReadInt32(21540) != 0))
						{
							flag = (((byte)EmbeddedData.ReadInt32(21544) != 0) ? true : false);
							// The appendix page does the same and first appends a text element
							// from the string pool to that paragraph.
							paragraph = this.wordApp.LastParagraph;
							Paragraph paragraph2 = paragraph;
							OpenXmlElement[] obj = OpenXmlElementArrayHelper.CreateArray(EmbeddedData.ReadInt32(21548));
							obj[EmbeddedData.ReadInt32(21552)] = WordTextFactory.CreateElement(StringPool.ReadPackedString(95502));
							OpenXmlChildAppender.Append(paragraph2, obj);
						}
						this.exportFolder = text2;
					}
				}
				OpenXmlElement child = paragraph.AppendChild(openXmlElement);
				// paragraph is passed by ref, so the formatting step may replace it before flag
				// decides whether it is appended.
				ApplyParagraphFormatting(print_type, ref paragraph, only_making_text_bold, only_making_text_bold2);
				if (flag)
				{
					this.wordApp.Body.AppendChild(paragraph);
				}
			}
		}

		/// <summary>
		/// Returns the stored result of the first of four patterns that matches. When none matches,
		/// or text is null or empty, it returns the stored fallback.
		/// </summary>
		private bool MatchesHeadingPattern(string text, bool only_making_text_bold = false)
		{
			if (!string.IsNullOrEmpty(text))
			{
				string pattern = StringPool.ReadPackedString(95509);
				string pattern2 = StringPool.ReadPackedString(95530);
				string pattern3 = StringPool.ReadPackedString(95553);
				string pattern4 = StringPool.ReadPackedString(95594);
				if (only_making_text_bold)
				{
					// Each start offset plus the reduced length must stay within the pattern
					// length, or Substring throws.
					pattern = StringSubstring.Get(pattern, EmbeddedData.ReadInt32(21556), StringLength.Get(pattern) - EmbeddedData.ReadInt32(21560));
					pattern2 = StringSubstring.Get(pattern2, EmbeddedData.ReadInt32(21564), StringLength.Get(pattern2) - EmbeddedData.ReadInt32(21568));
					pattern3 = StringSubstring.Get(pattern3, EmbeddedData.ReadInt32(21572), StringLength.Get(pattern3) - EmbeddedData.ReadInt32(21576));
					pattern4 = StringSubstring.Get(pattern4, EmbeddedData.ReadInt32(21580), StringLength.Get(pattern4) - EmbeddedData.ReadInt32(21584));
				}
				// Each Regex is built anew on every call, with its options read from a stored
				// value.
				Regex regex = new Regex(pattern, (RegexOptions)EmbeddedData.ReadInt32(21588));
				if (regex.Match(text).Success)
				{
					return EmbeddedData.ReadInt32(21592) != 0;
				}
				regex = new Regex(pattern2, (RegexOptions)EmbeddedData.ReadInt32(21596));
				if (regex.Match(text).Success)
				{
					return EmbeddedData.ReadInt32(21600) != 0;
				}
				regex = new Regex(pattern3, (RegexOptions)EmbeddedData.ReadInt32(21604));
				if (regex.Match(text).Success)
				{
					return EmbeddedData.ReadInt32(21608) != 0;
				}
				regex = new Regex(pattern4, (RegexOptions)EmbeddedData.ReadInt32(21612));
				if (regex.Match(text).Success)
				{
					return EmbeddedData.ReadInt32(21616) != 0;
				}
			}
			return EmbeddedData.ReadInt32(21620) != 0;
		}
	}
}
