/*
 * Static helpers for building and adjusting WordprocessingML elements. They set fonts and size on
 * a style, set auto line spacing on a paragraph, create runs and run properties, switch bold or
 * italic on, compute numeric ids, and create breaks and numbering elements. The editing methods
 * share one get-or-create pattern: find the first matching child, create and attach it if it is
 * missing, then overwrite its value. That pattern lets repeated calls on the same element reuse
 * that child instead of adding duplicates. No state is kept between calls; each method works only
 * on what it is passed.
 */
using System;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
    public static partial class WordHelper
    {
        #region Document
        /// <summary>
        /// 配置整个Document文档的基本样式
        /// </summary>
        /// <param name="mainPart">主体文档对象</param>
        /// <param name="styleId">StyleId名字</param>
        /// <param name="fontname">样式名称</param>
        /// <param name="fontsize">默认的字号大小</param>
        public static void ApplyDocumentStyle(MainDocumentPart mainPart,
            string styleId, string fontname, string fontsize= "" /*default fontsize */)
        {
            // If GetStyle yields null, the method returns without changing the document.
            Style style = GetStyle(mainPart, styleId);
            if(style != null)
            { 
                // Missing StyleRunProperties and RunFonts containers are created first, so the
                // assignments below never dereference null.
                if (style.StyleRunProperties == null)
                {
                    style.StyleRunProperties = new StyleRunProperties();
                }

                if (style.StyleRunProperties.RunFonts == null)
                {
                    style.StyleRunProperties.RunFonts = new RunFonts();
                }

                // Only the Ascii and EastAsia slots are set; HighAnsi and ComplexScript keep
                // whatever the style already had.
                style.StyleRunProperties.RunFonts.Ascii = fontname; //英文字体
                style.StyleRunProperties.RunFonts.EastAsia = fontname; //中文字体
                
                // An empty fontsize leaves any existing FontSize untouched. Otherwise the value is
                // in half-points, so "24" gives 12 pt.
                if (!string.IsNullOrEmpty(fontsize))
                {
                    var fontSize = new FontSize
                    {
                        Val = fontsize
                    };
                    // Assigning through the property replaces an existing FontSize rather than
                    // adding a second one.
                    style.StyleRunProperties.FontSize = fontSize;
                }
            }
        }

        /// <summary>
        /// 独立配置指定样式的行间距
        /// </summary>
        /// <param name="para">段落元素对象</param>
        /// <param name="height">文字高度，比如设置1.5?</param>
        public static void ApplyParagraphLineHeight(Paragraph para, string height)
        {
            // A null or empty height returns before any ParagraphProperties is created, so the
            // paragraph stays unchanged.
            if (string.IsNullOrEmpty(height))
            {
                return;
            }
            ParagraphProperties paraProp = para.Elements<ParagraphProperties>().FirstOrDefault();
            if (paraProp == null)
            {
                paraProp = new ParagraphProperties();
                // Paragraph properties are prepended because the schema requires them to be the
                // paragraph's first child.
                para.PrependChild<ParagraphProperties>(paraProp);
            }

            SpacingBetweenLines spacing = paraProp.Elements<SpacingBetweenLines>().FirstOrDefault();
            if (spacing == null)
            {
                spacing = new SpacingBetweenLines();
                var pre = paraProp.AppendChild<SpacingBetweenLines>(spacing);
            }

            // With LineRule Auto, Line is read in 240ths of a line, so "360" gives 1.5-line
            // spacing and "240" gives single spacing.
            spacing.Line = height;
            spacing.LineRule = new EnumValue<LineSpacingRuleValues>(LineSpacingRuleValues.Auto);
        }
        #endregion

        #region Runs
        /// <summary>
        /// 创建Run对象元素
        /// </summary>
        /// <param name="text">文字</param>
        /// <returns></returns>
        public static Run CreateRun(string text)
        {
            Run run = new Run();
            // Preserve writes xml:space="preserve", so leading, trailing and repeated spaces in
            // the text survive in Word.
            Text t = new Text(text)
            {
                Space = new EnumValue<SpaceProcessingModeValues>(SpaceProcessingModeValues.Preserve)
            };
            run.AppendChild(t);
            return run;
        }

        /// <summary>
        /// 创建Run对象，并且需要带RunProperties
        /// </summary>
        /// <param name="text">文字</param>
        /// <param name="runProperties">run属性</param>
        /// <returns></returns>
        public static Run CreateRun(string text, RunProperties runProperties)
        {
            Run run = new Run();

            // Add run properties to run.
            RunProperties rPr = run.AppendChild(runProperties);

            Text t = new Text(text)
            {
                Space = new EnumValue<SpaceProcessingModeValues>(SpaceProcessingModeValues.Preserve)
            };
            run.AppendChild(t);
            return run;
        }

        /// <summary>
        /// 创建Run，并带RunProperties
        /// </summary>
        /// <param name="runProperties">RunProperties对象元素</param>
        /// <returns></returns>
        public static Run CreateRun(RunProperties runProperties)
        {
            Run run = new Run();
            // Only the properties are added; the caller appends text, breaks or drawings after
            // them.
            run.Append(runProperties);
            return run;
        }

        /// <summary>
        /// 创建Run对象
        /// </summary>
        /// <returns></returns>
        public static Run CreateRun()
        {
            return new Run();
        }
        #endregion

        #region RunProperties
        /// <summary>
        /// 指定粗体
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        public static Bold ApplyParagraphPropertiesBold(OpenXmlElement run, bool bold)
        {
            // Any element is accepted, but only its direct RunProperties child is looked up. A new
            // one is prepended so it stays ahead of existing run content.
            RunProperties prop = run.Elements<RunProperties>().FirstOrDefault();
            if (prop == null)
            {
                prop = new RunProperties();
                var first = run.PrependChild(prop);
            }

            // An existing Bold is reused, so calling this repeatedly on one run never stacks Bold
            // elements.
            Bold bod = prop.Elements<Bold>().FirstOrDefault();

            if (bod == null)
            {
                bod = new Bold();
                var firstBold = prop.AppendChild<Bold>(bod);
            }

            // False is written as an explicit off value instead of removing the element. This
            // overrides bold that the run would otherwise inherit from its style.
            bod.Val = new OnOffValue(bold);

            return bod;
        }

        /// <summary>
        /// 设置是否为斜体
        /// </summary>
        /// <param name="run"></param>
        /// <param name="italic"></param>
        /// <returns></returns>
        public static Italic ApplyParagraphPropertiesItalic(OpenXmlElement run, bool italic)
        {
            RunProperties prop = run.Elements<RunProperties>().FirstOrDefault();
            if (prop == null)
            {
                prop = new RunProperties();
                var first = run.PrependChild(prop);
            }
            // Same get-or-create steps as the bold helper, so repeated calls update one Italic
            // element.
            Italic isalic = prop.Elements<Italic>().FirstOrDefault();
            if (isalic == null)
            {
                isalic = new Italic();
                var second = prop.AppendChild<Italic>(isalic);
            }
            // The Italic element is returned so the caller can adjust it further without searching
            // the run again.
            isalic.Val = new OnOffValue(italic);
            return isalic;
        }

        /// <summary>
        /// 创建RunProperties
        /// </summary>
        /// <returns></returns>
        public static RunProperties CreateRunProperties()
        {
            return new RunProperties();
        }

        /// <summary>
        /// 生成Run网段对象
        /// </summary>
        /// <param name="bold">加粗？</param>
        /// <param name="italic">倾斜？</param>
        /// <param name="underline">下划线意思</param>
        /// <param name="strikeThrough">中横意思</param>
        /// <param name="colorCode">颜色值，如="FF0000"</param>
        /// <returns></returns>
        public static RunProperties CreateRunProperties(bool bold, bool italic, bool underline, 
            bool strikeThrough, string colorCode)
        {
            var runProp = new RunProperties();

            // The colour is trimmed and every '#' is removed, so " #FF0000" is stored as "FF0000".
            if (!string.IsNullOrEmpty(colorCode))
            {
                runProp.AppendChild(new Color() { Val = colorCode.Trim().Replace("#", "") });
            }
                
            // Only true flags add an element. A false flag adds nothing, so the run keeps whatever
            // its style gives rather than being forced off.
            if(bold == true)
            {
                runProp.AppendChild(new Bold() { Val = bold == true ? OnOffValue.FromBoolean(true) :
                    OnOffValue.FromBoolean(false) });
            }
            if (italic == true)
            {
                runProp.AppendChild(new Italic() { Val = italic == true ? OnOffValue.FromBoolean(true) :
                    OnOffValue.FromBoolean(false) });
            }
            if (underline == true)
            {
                // Underline is always the single style; other underline kinds need a different
                // path.
                runProp.AppendChild(new Underline() { Val = new EnumValue<UnderlineValues>(UnderlineValues.Single) });
            }
            if (strikeThrough == true)
            {
                runProp.AppendChild(new Strike() { Val = strikeThrough == true ? OnOffValue.FromBoolean(true) : 
                    OnOffValue.FromBoolean(false) });
            }

            return runProp;
        }
        #endregion

        #region Id
        /// <summary>
        /// 生成Id（一般用于图形等）
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static UInt32Value CreateUId(Document doc)
        {
            // The id is the count of every element under the main part's root plus one: a body
            // with 40 descendant elements gives 41.
            return new UInt32Value((uint)doc.MainDocumentPart.RootElement.Descendants().Count() + 1);
        }

        /// <summary>
        /// 生成Id（一般用于图形等）
        /// </summary>
        /// <param name="mainpart"></param>
        /// <returns></returns>
        public static UInt32Value CreateUId(MainDocumentPart mainpart)
        {
            // Takes the largest Id among drawing DocProperties (wp:docPr). With no drawings, Max
            // over these reference values yields null.
            var sectPrss = (from e in
                             mainpart.RootElement.Descendants<DocProperties>() select e.Id)
                             .Max(x => x);
            // A null maximum is treated as 0, so a document without drawings still gets an id.
            uint id = sectPrss != null ? sectPrss.Value : 0u;
            id = id + 1;
            // Adds 100 to the incremented maximum: a largest existing Id of 5 gives 106, and an
            // empty document gives 101.
            return new UInt32Value(uint.Parse((id + 100).ToString()));
        }
        #endregion

        #region Other Obj
        /// <summary>
        /// 产生line break
        /// </summary>
        /// <returns></returns>
        public static Break CreateLineBreak()
        {
            Break br = new Break();
            // TextWrapping is an ordinary line break inside the run, not a page or column break.
            br.Type = new EnumValue<BreakValues>(BreakValues.TextWrapping);
            return br;
        }

        /// <summary>
        /// 产生换页容器对象
        /// </summary>
        /// <returns></returns>
        public static Break CreatePageBreak()
        {
            return new Break() { Type = new EnumValue<BreakValues>(BreakValues.Page) };
        }

        /// <summary>
        /// 产生line break
        /// </summary>
        /// <returns></returns>
        public static Break CreateLineBreak(BreakValues values)
        {
            Break br = new Break();
            // Lets the caller pick any break kind, such as Column, through the same element.
            br.Type = new EnumValue<BreakValues>(values);
            return br;
        }
        #endregion

        #region Numbering
        /// <summary>
        /// 报数方面的容器
        /// </summary>
        /// <param name="numId">指向Numbering.xml文件里面的某个id，格式是：<w:num w:numId="ABC"/>"</param>
        /// <param name="levelRef">上一个numbering.xml内数字样式特定层级</param>
        /// <returns></returns>
        public static NumberingProperties CreateNumbering(Int32Value numId, Int32Value levelRef)
        {
            // The level reference is placed before the numbering id, the order the schema expects
            // inside numPr. levelRef is the zero-based list level.
            NumberingProperties numPr = new NumberingProperties(new NumberingLevelReference() { Val = levelRef },
                                                                new NumberingId() { Val = numId });
            return numPr;
        }

        public static NumberingInstance CreateNumberingInstance1(int numberId, int abstractNumId)
        {
            // numberId is the value that paragraphs point to through CreateNumbering's numId
            // argument.
            NumberingInstance numberingInstance1 = new NumberingInstance() { NumberID = numberId };
            // AbstractNumId links this instance to the abstract numbering definition that holds
            // the actual level formats.
            AbstractNumId abstractNumId1 = new AbstractNumId() { Val = abstractNumId };
            numberingInstance1.Append(abstractNumId1);
            return numberingInstance1;
        }
        #endregion
    }
}
