/*
 * Builds and reads Word numbering and style definitions with the Open XML SDK. CreateAbstract
 * makes a hybrid multilevel abstract definition, and levels from CreateLevelList or
 * CreateLevelBullet are Level elements that can be appended to it. The Get helpers read the last
 * abstract definition or instance from a Numbering element. The style lookups add an empty style
 * part to the main part when it has none.
 */
using System;
using System.Linq;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
	public static partial class WordHelper
	{
		public static Level CreateLevelList(int level, int numStartValue = 1)
		{
			// Levels above 8 are marked tentative. For example, level 9 is tentative and level 8
			// is not.
			var lvl = new Level { LevelIndex = level, Tentative = level > 8 };

			lvl.Append(new StartNumberingValue { Val = numStartValue },
				new NumberingFormat { Val = NumberFormatValues.Decimal },
				new LevelText { Val = $"%{level + 1}." },
				new LevelJustification { Val = LevelJustificationValues.Left },
				new PreviousParagraphProperties()
				{
					Indentation = new Indentation
					{
						Left = $"{(level + 1) * 720}",
						FirstLine = "360"
					}
				}
			);

			return lvl;
		}

		public static Level CreateLevelBullet(int level)
		{
			var lvl = new Level { LevelIndex = level, Tentative = level > 8 };

			lvl.Append(new StartNumberingValue { Val = 1 },
				new NumberingFormat { Val = NumberFormatValues.Bullet },
				new LevelText { Val = "-" },
				new LevelJustification { Val = LevelJustificationValues.Left },
				new PreviousParagraphProperties()
				{
					Indentation = new Indentation
					{
						Left = $"{(level + 1) * 720}",
						FirstLine = "360"
					}
				},
				new NumberingSymbolRunProperties
				{
					RunFonts = new RunFonts()
					{
						Hint = FontTypeHintValues.EastAsia,
						Ascii = "MS Gothic",
						HighAnsi = "MS Gothic",
					}
				}
			);

			return lvl;
		}

		public static AbstractNum GetLastAbstractNum(Numbering numbering)
		{
			var abstractNums = numbering.Elements<AbstractNum>();

			// This returns the last definition only when there are at least two, so a single
			// definition yields null.
			return abstractNums?.Count() > 1 ? abstractNums?.Last() : null;
		}

		public static void CleanNumbering(Numbering numbering)
		{
			numbering.RemoveAllChildren();
		}

		public static NumberingInstance GetLastNumberingInstance(Numbering numbering)
		{
			var numberingInstances = numbering.Elements<NumberingInstance>();

			// Null when there is no numbering instance yet.
			return numberingInstances?.Count() > 0 ? numberingInstances.Last() : null;
		}

		public static AbstractNum CreateAbstract(int abstractId)
		{
			var abs = new AbstractNum { AbstractNumberId = abstractId };
			// The attribute is written by namespace URI with prefix w15 because it sits outside
			// the main wordprocessing schema.
			abs.SetAttribute(new OpenXmlAttribute("w15", "restartNumberingAfterBreak", "http://schemas.microsoft.com/office/word/2012/wordml", "0"));
			abs.Append(new MultiLevelType { Val = MultiLevelValues.HybridMultilevel });

			return abs;
		}

		public static Style GetStyle(MainDocumentPart mainPart, string styleId)
		{
			StyleDefinitionsPart stylePart = mainPart.StyleDefinitionsPart ?? mainPart.AddNewPart<StyleDefinitionsPart>();

			return stylePart.Styles.OfType<Style>().FirstOrDefault(x => x.StyleId == styleId);
		}

		public static string GetStyleId(MainDocumentPart mainPart, string styleName)
		{
			StyleDefinitionsPart stylePart = mainPart.StyleDefinitionsPart ?? mainPart.AddNewPart<StyleDefinitionsPart>();
			// The id comes from the Style that owns the matching name element. Null is returned
			// when no name matches.
			string styleId = stylePart.Styles.Descendants<StyleName>()
											 .Where(x => x.Val.Value.Equals(styleName))
											 .Select(x => ((Style)x.Parent).StyleId)
											 .FirstOrDefault();

			return styleId;
		}
	}
}
