/*
 * Builds Open XML wordprocessing paragraph formatting: paragraph property elements and custom
 * paragraph style definitions. The ParagraphProperties overloads return an empty element, one
 * holding only a Justification, or one holding a ParagraphStyleId ahead of a Justification by
 * reusing the justification overload. CreateAndAddParagraphStyle creates the Styles root on the
 * given part if it has none, builds one Style with mostly fixed settings and run formatting, and
 * appends it there.
 */
namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
    using System;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Wordprocessing;

    public static partial class WordHelper
    {
        /// <summary>
        /// Returns a ParagraphProperties with no children, leaving callers to add every element
        /// themselves.
        /// </summary>
        public static ParagraphProperties CreateParagraphProperties()
        {
            var paragraphProperties = new ParagraphProperties();
            return paragraphProperties;
        }


        /// <summary>
        /// Builds properties holding a ParagraphStyleId and then a Justification; justification
        /// defaults to Left when omitted.
        /// </summary>
        public static ParagraphProperties CreateParagraphProperties(String ParagraphStyleId,
            JustificationValues justification=JustificationValues.Left)
        {
            // Delegates to the justification overload, then places the ParagraphStyleId before
            // the Justification element.
            var paragraphProperties = CreateParagraphProperties(justification);

            var paragraphStyleId = new ParagraphStyleId() {Val = ParagraphStyleId};
            // PrependChild is needed because the schema sequence puts pStyle first inside pPr;
            // appending would place it after the Justification and give out-of-order XML.
            paragraphProperties.PrependChild(paragraphStyleId);
            return paragraphProperties;
        }

        /// <summary>
        /// Produces a pPr whose single child is a Justification with the given value; the style-id
        /// overload builds on this result.
        /// </summary>
        public static ParagraphProperties CreateParagraphProperties(JustificationValues justification)
        {

            var paragraphProperties = new ParagraphProperties();
            var jstf = new Justification() {Val = justification};
            paragraphProperties.AppendChild(jstf);
            return paragraphProperties;
        }

        public static void CreateAndAddParagraphStyle
            (StyleDefinitionsPart styleDefinitionsPart,
                string styleid, string stylename,string aliases="")
        {
            // A fresh StyleDefinitionsPart can have a null Styles root, so one is created here to
            // give the final Append a target.
            Styles styles = styleDefinitionsPart.Styles;

            if (styles == null)
            {
                styleDefinitionsPart.Styles = new Styles();
                styles = styleDefinitionsPart.Styles;
            }

            // Create a new paragraph style and specify some of the properties.
            Style style = new Style()
            {
                Type = StyleValues.Paragraph,
                StyleId = styleid,
                CustomStyle = true,
                Default = false
            };
            // Always built, but only appended when the aliases argument is not the empty string.
            Aliases aliases2 = new Aliases()
            {
                Val = aliases
            };
            AutoRedefine autoRedefine1 = new AutoRedefine()
            {
                Val = OnOffOnlyValues.Off
            };
            BasedOn basedOn1 = new BasedOn()
            {
                Val = "Normal"
            };
            // The linked style id is fixed and does not depend on the styleid argument.
            LinkedStyle linkedStyle1 = new LinkedStyle()
            {
                Val = "Titre1Car"
            };
            Locked locked1 = new Locked()
            {
                Val = OnOffOnlyValues.Off
            };
            // Fixed flags: based on and followed by "Normal", marked primary, priority 1, and not
            // hidden, locked or auto-redefined.
            PrimaryStyle primaryStyle1 = new PrimaryStyle()
            {
                Val = OnOffOnlyValues.On
            };
            StyleHidden styleHidden1 = new StyleHidden()
            {
                Val = OnOffOnlyValues.Off
            };
            SemiHidden semiHidden1 = new SemiHidden()
            {
                Val = OnOffOnlyValues.Off
            };
            StyleName styleName2 = new StyleName()
            {
                Val = stylename
            };
            NextParagraphStyle nextParagraphStyle1 = new NextParagraphStyle()
            {
                Val = "Normal"
            };
            UIPriority uIPriority1 = new UIPriority()
            {
                Val = 1
            };
            UnhideWhenUsed unhideWhenUsed1 = new UnhideWhenUsed()
            {
                Val = OnOffOnlyValues.Off
            };
            // Append order becomes XML child order, which the schema fixes: name, aliases,
            // basedOn, next, link, then the remaining flags in this sequence.
            style.Append(styleName2);

            // Only the empty string skips Aliases, so a null argument still appends an Aliases
            // element with a null Val.
            if (aliases != "")
                style.Append(
                    aliases2);

            style.Append(
                basedOn1,
                nextParagraphStyle1,
                linkedStyle1,
                autoRedefine1,
                styleHidden1,
                uIPriority1,
                semiHidden1,
                unhideWhenUsed1,
                primaryStyle1,
                locked1);


            // Run formatting for every paragraph using the style: bold, italic, theme Accent1
            // colour and a fixed Ascii font.
            StyleRunProperties styleRunProperties1 = new StyleRunProperties();
            Bold bold1 = new Bold();
            Color color1 = new Color()
            {
                ThemeColor = ThemeColorValues.Accent1
            };
            RunFonts runFonts1 = new RunFonts()
            {
                Ascii = "Arial Narrow"
            };
            Italic italic1 = new Italic();
            // FontSize is measured in half-points, so "22" gives 11 points.
            FontSize fontSize1 = new FontSize()
            {
                Val = "22"
            };

            styleRunProperties1.Append(
                bold1,
                color1,
                runFonts1,
                fontSize1,
                italic1);
            style.Append(styleRunProperties1);
            // Nothing checks for an existing StyleId, so two calls with the same styleid append
            // two styles sharing that id.
            styles.Append(style);
        }
    }
}
