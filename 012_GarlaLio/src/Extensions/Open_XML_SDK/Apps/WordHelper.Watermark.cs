/*
 * Adds a text watermark to a Word header part. When the flag is set, it first gives the header
 * part a Header root if it has none, declaring the namespace prefixes a header normally carries.
 * It then builds a content control tagged for the "Watermarks" building-block gallery, whose one
 * paragraph holds a VML picture: a shape template plus a rotated, red text-path shape that uses
 * it. The finished control is appended to the end of the header.
 */
using System;
using System.IO;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Vml.Wordprocessing;
using DocumentFormat.OpenXml.Vml.Office;
using V = DocumentFormat.OpenXml.Vml;
using O = DocumentFormat.OpenXml.Vml.Office;

namespace GarlaLio.Extensions.Open_XML_SDK.Apps
{
	public static partial class WordHelper
	{
		/// <summary>
		/// With addWatermark false this returns without touching the header part. Nothing checks
		/// for an existing watermark, so two calls with true append two watermark blocks.
		/// </summary>
		private static void AddWatermarkHeader(MainDocumentPart mainDocumentPart, HeaderPart headerPart, bool addWatermark)
		{
			if (addWatermark)
			{
				// The header part has no header yet: create one with the namespaces Word uses
				if (headerPart.Header == null)
				{
					// An existing Header is left exactly as it is, so a header that already has
					// content keeps it and only gains the watermark below.
					Header header = new Header();
					MarkupCompatibilityAttributes markupCompatibilityAttributes = new MarkupCompatibilityAttributes();
					// mc:Ignorable lets readers that don't know the w14 and wp14 prefixes skip
					// their content; both prefixes are declared below, as markup compatibility
					// requires.
					markupCompatibilityAttributes.Ignorable = new StringValue("w14 wp14");
					header.MCAttributes = markupCompatibilityAttributes;

					Header h0005 = header;
					h0005.AddNamespaceDeclaration("wpc", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
					h0005.AddNamespaceDeclaration("cx", "http://schemas.microsoft.com/office/drawing/2014/chartex");
					h0005.AddNamespaceDeclaration("cx1", "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex");
					h0005.AddNamespaceDeclaration("cx2", "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex");
					h0005.AddNamespaceDeclaration("cx3", "http://schemas.microsoft.com/office/drawing/2016/5/9/chartex");
					h0005.AddNamespaceDeclaration("cx4", "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex");
					h0005.AddNamespaceDeclaration("cx5", "http://schemas.microsoft.com/office/drawing/2016/5/11/chartex");
					h0005.AddNamespaceDeclaration("cx6", "http://schemas.microsoft.com/office/drawing/2016/5/12/chartex");
					h0005.AddNamespaceDeclaration("cx7", "http://schemas.microsoft.com/office/drawing/2016/5/13/chartex");
					h0005.AddNamespaceDeclaration("cx8", "http://schemas.microsoft.com/office/drawing/2016/5/14/chartex");
					h0005.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
					h0005.AddNamespaceDeclaration("aink", "http://schemas.microsoft.com/office/drawing/2016/ink");
					h0005.AddNamespaceDeclaration("am3d", "http://schemas.microsoft.com/office/drawing/2017/model3d");
					h0005.AddNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
					h0005.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
					h0005.AddNamespaceDeclaration("m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
					h0005.AddNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
					h0005.AddNamespaceDeclaration("wp14", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
					h0005.AddNamespaceDeclaration("wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
					h0005.AddNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
					h0005.AddNamespaceDeclaration("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					h0005.AddNamespaceDeclaration("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
					h0005.AddNamespaceDeclaration("w15", "http://schemas.microsoft.com/office/word/2012/wordml");
					h0005.AddNamespaceDeclaration("w16cex", "http://schemas.microsoft.com/office/word/2018/wordml/cex");
					h0005.AddNamespaceDeclaration("w16cid", "http://schemas.microsoft.com/office/word/2016/wordml/cid");
					h0005.AddNamespaceDeclaration("w16", "http://schemas.microsoft.com/office/word/2018/wordml");
					h0005.AddNamespaceDeclaration("w16sdtdh", "http://schemas.microsoft.com/office/word/2020/wordml/sdtdatahash");
					h0005.AddNamespaceDeclaration("wpg", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
					h0005.AddNamespaceDeclaration("wpi", "http://schemas.microsoft.com/office/word/2010/wordprocessingInk");
					h0005.AddNamespaceDeclaration("wne", "http://schemas.microsoft.com/office/word/2006/wordml");
					h0005.AddNamespaceDeclaration("wps", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
					// Assigning the root here is what makes the later read of headerPart.Header
					// non-null.
					headerPart.Header = h0005;
				}

				// Watermark content control
				SdtBlock sdtBlock3 = new SdtBlock();
				SdtProperties sdtProperties26 = new SdtProperties();
				SdtId sdtId2 = new SdtId();
				// The id is a constant, so repeated calls produce content controls that share the
				// same id.
				sdtId2.Val = new Int32Value {
					Value = 220868
				};
				SdtContentDocPartObject sdtContentDocPartObject1 = new SdtContentDocPartObject();
				DocPartGallery docPartGallery1 = new DocPartGallery();
				// The gallery name marks the control as a watermark building block rather than
				// ordinary header content.
				docPartGallery1.Val = new StringValue("Watermarks");
				DocPartUnique docPartUnique1 = new DocPartUnique();
				sdtContentDocPartObject1.Append(new OpenXmlElement[] {
					docPartGallery1,
					docPartUnique1
				});
				sdtProperties26.Append(new OpenXmlElement[] {
					sdtId2,
					sdtContentDocPartObject1
				});

				SdtContentBlock sdtContentBlock2 = new SdtContentBlock();
				Paragraph paragraph0005 = new Paragraph();
				// These revision and paragraph identifiers are fixed strings, so every generated
				// watermark paragraph carries the same values.
				paragraph0005.RsidParagraphAddition = "00120321";
				paragraph0005.RsidRunAdditionDefault = "00120321";
				paragraph0005.ParagraphId = "00000001";
				paragraph0005.TextId = "00000001";
				
				ParagraphProperties paragraphProperties0005 = new ParagraphProperties();
				ParagraphStyleId paragraphStyleId1 = new ParagraphStyleId();
				// The style is referenced only by its id; nothing in this method adds a definition
				// for it to the styles part.
				paragraphStyleId1.Val = new StringValue("Web-BaralttWarningWatermark");
				paragraphProperties0005.Append(new OpenXmlElement[] {
					paragraphStyleId1
				});

				Run run3 = new Run();
				RunProperties runProperties5 = new RunProperties();
				// NoProof keeps the watermark run out of spelling and grammar checking.
				NoProof noProof1 = new NoProof();
				runProperties5.Append(new OpenXmlElement[] {
					noProof1
				});

				Picture picture = new Picture();
				picture.AnchorId = "00000001";
				// The template id must match shape3.Type below, which refers to it with a leading
				// "#"; changing one without the other leaves the shape without its template.
				Shapetype shapetype = new Shapetype();
				shapetype.Id = "_x0000_t75";
				// Template coordinates run from 0 to 21600 on each axis, independent of the
				// shape's size in points.
				shapetype.CoordinateSize = "21600,21600";
				shapetype.OptionalNumber = 75;
				shapetype.Adjustment = "0";
				// The edge path uses formula results by index (@4, @5, @9, @11), so reordering the
				// list below changes the outline.
				shapetype.EdgePath = "m@4@5l@4@11@9@11@9@5xe";

				// VML formulas are evaluated in order and @n refers to the n-th earlier result;
				// with a one-pixel line, @0 is 1, "sum @0 1 0" gives @1 = 2, "sum 0 0 @1" gives @2
				// = -2 and "prod @2 1 2" gives @3 = -1.
				Formulas formulas3 = new Formulas();
				Formula formula0005 = new Formula();
				formula0005.Equation = "if lineDrawn pixelLineWidth 0";
				Formula formula0006 = new Formula();
				formula0006.Equation = "sum @0 1 0";
				Formula formula0007 = new Formula();
				formula0007.Equation = "sum 0 0 @1";
				Formula formula0008 = new Formula();
				formula0008.Equation = "prod @2 1 2";
				Formula formula0009 = new Formula();
				formula0009.Equation = "prod @3 21600 pixelWidth";
				Formula formula0010 = new Formula();
				formula0010.Equation = "prod @3 21600 pixelHeight";
				Formula formula0011 = new Formula();
				formula0011.Equation = "sum @0 0 1";
				Formula formula0012 = new Formula();
				formula0012.Equation = "prod @6 1 2";
				Formula formula0013 = new Formula();
				formula0013.Equation = "prod @7 21600 pixelWidth";
				Formula formula0014 = new Formula();
				formula0014.Equation = "sum @8 21600 0";
				Formula formula0015 = new Formula();
				formula0015.Equation = "prod @7 21600 pixelHeight";
				Formula formula0016 = new Formula();
				formula0016.Equation = "sum @10 21600 0";
				Formula formula0017 = new Formula();
				formula0017.Equation = "sum @0 23 0";
				Formula formula0018 = new Formula();
				formula0018.Equation = "prod @16 1 2";
				formulas3.Append(new OpenXmlElement[] {
					formula0005,
					formula0006,
					formula0007,
					formula0008,
					formula0009,
					formula0010,
					formula0011,
					formula0012,
					formula0013,
					formula0014,
					formula0015,
					formula0016,
					formula0017,
					formula0018
				});

				V.Path path3 = new V.Path();
				path3.AllowGradientShape = true;
				path3.ConnectionPointType = O.ConnectValues.Rectangle;
				path3.ConnectionPoints = "0,0";
				// Eight connection angles at 45-degree steps around the shape.
				path3.ConnectAngles = "0,45,90,135,180,225,270,315";
				TextPath textPath3 = new TextPath();
				// With the text path on and FitShape set, the text is stretched to fill the shape
				// rather than drawn at its font size.
				textPath3.On = true;
				textPath3.FitShape = true;
				ShapeHandles handles3 = new ShapeHandles();
				ShapeHandle shapeHandle3 = new ShapeHandle();
				shapeHandle3.Position = "#0,bottomRight";
				// The handle's horizontal movement is bounded inside the 21600-unit template
				// space.
				shapeHandle3.XRange = "6629,14971";
				handles3.Append(shapeHandle3);
				O.Lock lock3 = new O.Lock();
				// The lock stops the text and the shape type from being edited through the user
				// interface.
				lock3.Extension = new EnumValue<ExtensionHandlingBehaviorValues>(ExtensionHandlingBehaviorValues.Edit);
				lock3.TextLock = true;
				lock3.ShapeType = true;
				shapetype.Append(new OpenXmlElement[] {
					formulas3,
					path3,
					textPath3,
					handles3,
					lock3
				});

				Shape shape3 = new Shape();
				shape3.Id = "PowerPlusWaterMarkObject1";
				// The shape is 415.3pt by 138.45pt, turned 315 degrees and centred on the page
				// margins both ways; its negative z-index places it behind the document text.
				shape3.Style = "position:absolute;left:0;text-align:left;margin-left:0;margin-top:0;width:415.3pt;height:138.45pt;rotation:315;z-index:-251657216;mso-wrap-edited:f;mso-width-percent:0;mso-height-percent:0;mso-position-horizontal:center;mso-position-horizontal-relative:margin;mso-position-vertical:center;mso-position-vertical-relative:margin;mso-width-percent:0;mso-height-percent:0";
				shape3.OptionalString = "_x0000_s1096";
				shape3.AllowInCell = false;
				shape3.FillColor = "red";
				// The text is filled red and drawn without an outline.
				shape3.Stroked = false;
				shape3.Type = "#_x0000_t75";
				Fill fill3 = new Fill();
				fill3.Opacity = "1.9";
				TextPath textPath0005 = new TextPath();
				// The 1pt size is only a base; FitShape scales the glyphs up to the shape's box.
				textPath0005.Style = "font-family:&quot;calibri&quot;;font-size:1pt";
				// This string is the visible watermark text.
				textPath0005.String = "This cannot be printed";
				shape3.Append(new OpenXmlElement[] {
					fill3,
					textPath0005
				});

				// The template is placed before the shape that refers to it.
				picture.Append(new OpenXmlElement[] {
					shapetype,
					shape3
				});
				
				run3.Append(new OpenXmlElement[] {
					runProperties5,
					picture
				});
				paragraph0005.Append(new OpenXmlElement[] {
					paragraphProperties0005,
					run3
				});

				// Create SdtContentBlock section
				sdtContentBlock2.Append(new OpenXmlElement[] {
					paragraph0005
				});
				// Schema order requires the properties to come before the content block.
				sdtBlock3.Append(new OpenXmlElement[] {
					sdtProperties26,
					sdtContentBlock2
				});

				Header hdr = headerPart.Header;
				// The control goes after any content the header already had.
				hdr.Append(new OpenXmlElement[] {
					sdtBlock3
				});
			}
		}
	}
}
