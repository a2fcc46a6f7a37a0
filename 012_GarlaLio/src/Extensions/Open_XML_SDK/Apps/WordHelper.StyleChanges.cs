/*
 * Edits the style definitions of a Word document through the Open XML SDK. It can check that a
 * style id exists, set run formatting and line spacing on one named style, and set the
 * document-wide default line spacing. Each editing method looks for the first existing child
 * element, creates and appends it only when it is missing, and then overwrites its value. Repeated
 * calls therefore update the same element instead of adding duplicates.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Linq;

namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
	public static partial class WordHelper
	{
		public static bool ExistsStyleId(MainDocumentPart mainPart, string styleid)
		{
			// The document must already have a style definitions part; this code does not create
			// one.
			var workStyle = mainPart.StyleDefinitionsPart.Styles;
			var styleCount = workStyle.Elements<Style>().Count();
			if (styleCount == 0)
				return false;
			// The match is an exact string comparison on the style id, so ids that differ only in
			// case are different styles.
			var findStyle = workStyle.Elements<Style>().Where(n => n.StyleId == styleid).FirstOrDefault();
			if (findStyle == null)
				return false;
			return true;
		}

		/// <summary>
		/// 修改指定样式的字体属性
		/// </summary>
		public static bool ChangeStyleFont(MainDocumentPart mainPart, string styleid, string fontSize, bool bold, bool italic, bool underline)
		{
			// GetStyle looks the style up by id; a null result means nothing is changed
			// and false is returned.
			var workStyle = GetStyle(mainPart, styleid);
			if (workStyle != null)
			{
				// Run formatting for a style lives in a single StyleRunProperties child, which is
				// created when the style has none.
				var styles = workStyle.Elements<StyleRunProperties>();
				var currentStyle = styles.FirstOrDefault();
				if (currentStyle == null)
				{
					currentStyle = new StyleRunProperties();
					workStyle.Append(currentStyle);
				}

				var styleBold = currentStyle.Elements<Bold>().FirstOrDefault();
				if (styleBold == null)
				{
					styleBold = new Bold();
					// All four properties are always written, so passing false stores an explicit
					// off value that overrides any inherited formatting rather than removing it.
					styleBold.Val = new OnOffValue(bold);
					currentStyle.Append(styleBold);
				}
				else
				{
					styleBold.Val = new OnOffValue(bold);
				}
				var styleItalic = currentStyle.Elements<Italic>().FirstOrDefault();
				if (styleItalic == null)
				{
					styleItalic = new Italic();
					styleItalic.Val = new OnOffValue(italic);
					currentStyle.Append(styleItalic);
				}
				else
				{
					styleItalic.Val = new OnOffValue(italic);
				}
				var styleUnderlined = currentStyle.Elements<Underline>().FirstOrDefault();
				// Underline is limited to two choices: a single line when true, and None
				// otherwise.
				UnderlineValues u1 = underline ? UnderlineValues.Single : UnderlineValues.None;
				if (styleUnderlined == null)
				{
					styleUnderlined = new Underline();
					styleUnderlined.Val = new EnumValue<UnderlineValues>(u1);
					currentStyle.Append(styleUnderlined);
				}
				else
				{
					styleUnderlined.Val = new EnumValue<UnderlineValues>(u1);
				}
				var styleSize = currentStyle.Elements<FontSize>().FirstOrDefault();
				if (styleSize == null)
				{
					styleSize = new FontSize();
					// Under the OOXML standard the size is in half-points, so "24" gives 12 pt
					// text.
					styleSize.Val = fontSize;
					currentStyle.Append(styleSize);
				}
				else
				{
					styleSize.Val = fontSize;
				}
				return true;
			}

			return false;
		}
		/// <summary>
		/// 修改样式的文字行高
		/// </summary>
		public static bool ChangeStyleParagraphLine(MainDocumentPart mainPart, string styleid, string line)
		{
			var workStyle = GetStyle(mainPart, styleid);
			var findStyle = workStyle;
			if (findStyle != null)
			{
				var currentStylePara = findStyle.Elements<StyleParagraphProperties>().FirstOrDefault();
				if (currentStylePara == null)
				{
					currentStylePara = new StyleParagraphProperties();
					findStyle.Append(currentStylePara);
				}
				var spacing = currentStylePara.Elements<SpacingBetweenLines>().FirstOrDefault();
				if (spacing == null)
				{
					spacing = new SpacingBetweenLines();
					spacing.Line = new StringValue(line);
					// With the AtLeast rule the line value is a minimum height in twentieths of a
					// point. For example, "360" keeps each line at least 18 pt tall but lets
					// larger content grow.
					spacing.LineRule = LineSpacingRuleValues.AtLeast;
					currentStylePara.Append(spacing);
				}
				else
				{
					spacing.Line = new StringValue(line);
					spacing.LineRule = LineSpacingRuleValues.AtLeast;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 修改正文样式全局行高
		/// </summary>
		public static void ChangeDefaultStyleParagraphLine(MainDocumentPart mainPart, string newLineHeight)
		{
			// Null or empty input makes the method return silently, since it reports nothing back.
			if (mainPart == null) { return; }
			if (string.IsNullOrEmpty(newLineHeight)) { return; }
			var styles = mainPart.StyleDefinitionsPart.Styles;
			// Descendants finds a DocDefaults element at any depth, not only as a direct child of
			// styles.
			var workDocDefaults = styles.Descendants<DocDefaults>().FirstOrDefault();
			// A new DocDefaults is placed as the first child of styles, where the schema expects
			// it.
			if (workDocDefaults == null)
			{
				workDocDefaults = new DocDefaults();
				styles.PrependChild(workDocDefaults);
			}

			var paprDefault = workDocDefaults.Elements<ParagraphPropertiesDefault>().FirstOrDefault();
			if (paprDefault == null)
			{
				paprDefault = new ParagraphPropertiesDefault();
				workDocDefaults.Append(paprDefault);
			}

			// The chain DocDefaults, ParagraphPropertiesDefault, ParagraphPropertiesBaseStyle is
			// built level by level. This lets spacing be set on a document that has none of these
			// elements yet.
			var paprBase = paprDefault.Elements<ParagraphPropertiesBaseStyle>().FirstOrDefault();
			if (paprBase == null)
			{
				paprBase = new ParagraphPropertiesBaseStyle();
				paprDefault.Append(paprBase);
			}

			var spacing = paprBase.Elements<SpacingBetweenLines>().FirstOrDefault();
			if (spacing == null)
			{
				spacing = new SpacingBetweenLines
				{
					Line = new StringValue(newLineHeight),
					LineRule = LineSpacingRuleValues.AtLeast,
				};
				paprBase.Append(spacing);
			}
			else
			{
				spacing.Line = new StringValue(newLineHeight);
				spacing.LineRule = LineSpacingRuleValues.AtLeast;
			}
		}
	}
}
