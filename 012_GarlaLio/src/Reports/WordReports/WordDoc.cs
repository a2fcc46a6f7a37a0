using Microsoft.Win32;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Documents;

namespace GarlaLio.Reports.WordReports
{
	public class WordDoc
	{
		#region Private vars
		WParagraph para;
		IWSection section;
		string templateFilename = "WPsofttemplate.docx";

		public Dictionary<string, DicObj> DicObjects;

		#endregion

		#region Constructors
		/// <summary>
		/// Used for update document
		/// </summary>
		public WordDoc(AddDocText addtext)
		{
			ResetVars();
		}

		/// <summary>
		/// Open specified document
		/// </summary>
		/// <param name="filename">File name of document to open</param>
		public WordDoc(string filename)
		{
			ResetVars();
			Open(filename);
		}
		#endregion

		#region Public Properties
		static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Get Syncfusion Word Document
		/// </summary xml:space="preserve">
		public WordDocument GetDocumentTemplate { get; private set; }

		/// <summary>
		/// Get the document filename
		/// </summary xml:space="preserve">
		public string DocumentFilename { get; private set; }

		/// <summary>
		/// Get the document used to save a backup latest version 
		/// </summary xml:space="preserve">
		public string DocumentBackupFilename { get; private set; }

		/// <summary>
		/// Get Syncfusion Word Document
		/// </summary xml:space="preserve">
		public WordDocument GetDocument { get; private set; }

		/// <summary>
		/// Returns true/false is the document is to be updated
		/// </summary xml:space="preserve">
		public bool IsUpdate { get; private set; }

		#endregion Public Properties


		#region Public Methods

		/// <summary>
		/// Add new Docuement section to document
		/// </summary>
		public IWSection AddSection()
		{
			// An empty paragraph is added at once so AddText has a current paragraph in the new
			// section.
			section = GetDocument.AddSection();
			WParagraph wParagraph = AddParagraph();
			return section;
		}

		/// <summary>
		/// Add footer to document section
		/// </summary>
		/// <param name="leftFooter">Left of footer text</param>
		/// <param name="middleFooter">Middle of footer text</param>
		/// <param name="rightFooter">Right of footer text</param>
		public IWSection AddFooter(string leftFooter, string middleFooter, string rightFooter)
		{
			// A footer always starts a new section; the document's last paragraph, now in that
			// section, gets the text and page field and is then added to the footer.
			section = GetDocument.AddSection();
			WParagraph wParagraph = GetDocument.LastParagraph;

			wParagraph.AppendText(leftFooter + "\t" + middleFooter + "\t" + rightFooter + "\t");
			wParagraph.ParagraphFormat.Borders.Bottom.BorderType = Syncfusion.DocIO.DLS.BorderStyle.Double;

			IWField field = wParagraph.AppendField("Page Number", Syncfusion.DocIO.FieldType.FieldPageNumber);
			field.Text = " Page No.";
			int index = section.HeadersFooters.Footer.Paragraphs.Add(wParagraph);
			return section;
		}

		/// <summary>
		/// Add new empty paragraph
		/// </summary>
		public WParagraph AddParagraph()
		{
			WParagraph paragraph = section.AddParagraph() as WParagraph;
			para = paragraph;
			return paragraph;
		}

		/// <summary>
		/// Add document table of contents
		/// </summary>
		public TableOfContent AddTableOfContent()
		{
			WParagraph paragraph = section.AddParagraph() as WParagraph;
			TableOfContent toc = paragraph.AppendTOC(1, 3);
			toc.UseHyperlinks = true;
			return toc;
		}

		/// <summary>
		/// Add document table of contents
		/// </summary>
		public TableOfContent AddTableOfContent(BuiltinStyle style)
		{
			WParagraph paragraph = section.AddParagraph() as WParagraph;
			TableOfContent toc = paragraph.AppendTOC(1, 3);
			paragraph.ApplyStyle(style);
			return toc;
		}


		/// <summary>
		/// Addtect to document
		/// </summary>
		/// <param name="text">Text to add to document</param>
		public IWTextRange AddText(string text)
		{
			return para.AppendText(text);
		}

		/// <summary>
		/// Addtect to document with given style
		/// </summary>
		/// <param name="text">Text to add to document</param>
		/// <param name="style">BuiltinStyle to use by this text</param>
		public IWTextRange AddText(string text, BuiltinStyle style)
		{
			IWTextRange txtRange = para.AppendText(text);
			para.ApplyStyle(style);
			return txtRange;
		}

		public void AddXHTMLText(string name, DicObj obj)
		{
			name = UniqueKey(name);
			DicObjects.Add(name, obj);
			WParagraph paragraph = AddParagraph();
			// HTML validation is switched off for the whole document before appending, so loosely
			// formed markup is accepted.
			GetDocument.XHTMLValidateOption = XHTMLValidationType.None;
			para.AppendHTML(obj.Html);
		}

		public string ConvertFlowDocumentToXHTML(FlowDocument fd)
		{
			string xaml = System.Windows.Markup.XamlWriter.Save(fd);
			string xhtml = CommonMethods.Instance.ConvertXamlToXhtml(xaml);
			return xhtml;
		}

		bool IsFileLocked(string filename)
		{
			bool result = false;
			try
			{
				// Opening for write is only a probe; an IOException, such as a sharing violation
				// when Word has the file open, is treated as locked.
				System.IO.FileStream fs = System.IO.File.OpenWrite(filename);
				fs.Close();
			}
			catch (System.IO.IOException ex)
			{
				if (log.IsErrorEnabled)
				{
					log.Error(ex);
				}
				result = true;
			}
			return result;
		}

		void clearBackupFiles(string filename)
		{
			System.IO.DirectoryInfo dinfo = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(filename)));
			FileInfo[] Files;
			// Deletes the oldest backup by last write time, one per pass, until at most ten
			// remain; with ten or fewer the loop body deletes nothing and exits.
			do
			{
				Files = dinfo.GetFiles(System.IO.Path.GetFileName(filename) + ".BAK*");
				FileInfo file = Files.OrderBy(f => f.LastWriteTime).FirstOrDefault();
				if (Files.Count() > 10 && file != null)
				{
					file.Delete();
				}
			} while (Files.Count() > 10);
		}

		/// <summary>
		/// Keys are cleaned by ConvertKey, then "_" is appended until unused, e.g. "My Key" becomes
		/// "MyKey", then "MyKey_" if that is taken.
		/// </summary>
		string UniqueKey(string key)
		{
			string result = ConvertKey(key);
			if (DicObjects != null)
			{
				while (DicObjects.Keys.Contains(result))
				{
					result = result + "_";
				}
			}
			return result;
		}

		/// <summary>
		/// Add a document variable field with the given style
		/// </summary>
		public WParagraph AddFieldHeader(string name, DicObj obj)
		{
			// DicObjects is created by DefaultVars; calling this before a document is opened
			// throws on the Add.
			name = UniqueKey(name);
			DicObjects.Add(name, obj);
			if (obj.IsField)
			{
				// Only fields get a document variable and a DOCVARIABLE field in a new paragraph;
				// otherwise the current paragraph is returned unchanged.
				DocVariables vars = AddDocVar(name, obj.Html);
				WParagraph paragraph = AddParagraph();
				para.ApplyStyle(obj.Style);
				para.AppendField(name, Syncfusion.DocIO.FieldType.FieldDocVariable);
			}
			return para;
		}

		/// <summary>
		/// Add or replace a document variable
		/// </summary>
		public DocVariables AddDocVar(string name, string value)
		{
			// Removing first makes this replace an existing variable instead of adding a second
			// one with the same name.
			if (DocVarIndexByName(name) != -1)
			{
				DelDocVar(name);
			}
			DocVariables vars = GetDocument.Variables;
			vars.Add(name, value);
			return vars;
		}

		/// <summary>
		/// Remove a document variable
		/// </summary>
		public void DelDocVar(string name)
		{
			GetDocument.Variables.Remove(name);
		}

		/// <summary>
		/// Write all document variables into a new section
		/// </summary>
		public void PrintDocVars()
		{
			if (GetDocument != null)
			{
				IWSection sec = AddSection();
				AddParagraph();
				AddText("Document variables");
				for (int i = 0; i < GetDocument.Variables.Count; i++)
				{
					WParagraph paragraph = AddParagraph();
					IWTextRange txtRange = AddText("Name: " + GetDocument.Variables.GetNameByIndex(i));
					AddText(" Value: " + GetDocument.Variables.GetValueByIndex(i));
				}
			}
		}

		/// <summary>
		/// Returns the index of the named document variable or -1
		/// </summary>
		public int DocVarIndexByName(string name)
		{
			if (IsDocumentOpen())
			{
				DocVariables vars = GetDocument.Variables;
				for (int i = 0; i < vars.Count; i++)
				{
					string varName = vars.GetNameByIndex(i);
					if (varName == name)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the index of the paragraph holding the named field or -1
		/// </summary>
		public int FindFieldIndex(IWSection sec, string name)
		{
			for (int i = 0; i < sec.Paragraphs.Count; i++)
			{
				for (int w = 0; w < sec.Paragraphs[i].ChildEntities.Count; w++)
				{
					if (sec.Paragraphs[i].ChildEntities[w].EntityType == EntityType.Field)
					{
						if (((WField)sec.Paragraphs[i].ChildEntities[w]).Text == name)
						{
							return i;
						}
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Strips whitespace and characters such as "@#!,^[]|()$&lt;&gt;" so the name can be used
		/// as a document variable field name.
		/// </summary>
		public string ConvertKey(string key)
		{
			return key.Trim().Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("\n", "").Replace("@", "").Replace("#", "").Replace(Environment.NewLine, "")
			.Replace("!", "").Replace(",", "").Replace("^", "").Replace("[", "").Replace("]", "").Replace("|", "")
			.Replace("(", "").Replace(")", "").Replace("$", "").Replace("<", "").Replace(">", "");
		}
		/// <summary>
		/// Open selected word document
		/// </summary>
		public bool Open(string filename)
		{
			bool result = true;
			if (this.IsDocumentOpen())
			{
				//erase previous document
				Close();
			}
			// An empty filename falls back to the template name in the current directory.
			if (filename == string.Empty)
			{
				DocumentFilename = templateFilename;
			}
			else
			{
				DocumentFilename = filename;
			}

			if (System.IO.File.Exists(DocumentFilename))
			{
				// A locked existing file leaves the previous document closed and the result false.
				if (!IsFileLocked(DocumentFilename))
				{
					DefaultVars();

					// The opened file is kept only as a template for copying blocks; content is
					// written to a new empty document created by DefaultVars.
					GetDocumentTemplate = new WordDocument(DocumentFilename);
					// Always true at this point because the file was just found to exist; an
					// update save therefore goes through the backup path.
					IsUpdate = System.IO.File.Exists(DocumentFilename);
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				DefaultVars();
				IsUpdate = System.IO.File.Exists(DocumentFilename);
				result = false;
			}
			return result;
		}

		void DefaultVars()
		{
			GetDocument = new Syncfusion.DocIO.DLS.WordDocument();

			GetDocument.EnsureMinimal();
			section = GetDocument.Sections[0];
			DicObjects = new Dictionary<string, DicObj>();
		}
		
		int NextFieldSection(Syncfusion.DocIO.DLS.IWSection _section, int pos)
		{
			int result = -1;
			// The search starts at pos itself, so a "Table of Contents" field in the start
			// paragraph ends the block at once and nothing is copied.
			for (int i = pos; i < _section.Paragraphs.Count; i++)
			{
				for (int w = 0; w < _section.Paragraphs[i].ChildEntities.Count; w++)
				{
					IWParagraph para = _section.Paragraphs[i];
					if (para.ChildEntities[w].EntityType == Syncfusion.DocIO.DLS.EntityType.Field)
					{
						WField f = (WField)para.ChildEntities[w];
						if (f.Text == "Table of Contents")
						{
							return i;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Find document filed section, this will be a word TOC
		/// </summary>
		public Syncfusion.DocIO.DLS.WSection FindFieldSection(Syncfusion.DocIO.DLS.WordDocument doc, string name)
		{
			for (int index = 0; index < doc.Sections.Count; index++)
			{
				Syncfusion.DocIO.DLS.WSection section = doc.Sections[index];
				for (int x = 0; x < section.Body.Paragraphs.Count; x += 1)
				{
					IWParagraph para = section.Body.Paragraphs[x];
					for (int w = 0; w < para.ChildEntities.Count; w += 1)
					{

						if (para.ChildEntities[w].EntityType == Syncfusion.DocIO.DLS.EntityType.Field)
						{
							if (((WField)para.ChildEntities[w]).Text == name)
							{
								return section;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the template paragraphs that lie between the paragraph whose field text equals
		/// name and the next "Table of Contents" field, excluding both, into the current section.
		/// </summary>
		public void CopyFormattedTextFromTemplate(string name)
		{
			if (GetDocumentTemplate != null)
			{
				WSection sec = FindFieldSection(GetDocumentTemplate, name);
				if (sec != null)
				{
					int firstfld = FindFieldIndex(sec, name);
					if (firstfld != -1)
					{

						int secondparfld = NextFieldSection(sec, firstfld);
						if (secondparfld != -1)
						{
							CopyParagraphs(sec, firstfld + 1, secondparfld);
						}
					}
				}
			}
		}

		void CopyParagraphs(WSection sec, int firstParIndex, int lastParIndex)
		{
			for (int index = firstParIndex; index < lastParIndex && index < sec.Paragraphs.Count; index++)
			{
				var par = sec.Paragraphs[index];
				// Paragraphs are cloned because one entity cannot belong to two documents.
				this.section.Paragraphs.Add((IWParagraph)par.Clone());
			}
		}

		/// <summary>
		/// Close opened word document
		/// No save action performed
		/// </summary>
		public void Close()
		{
			if (this.IsDocumentOpen())
			{
				GetDocument.Close();
				//reset member vars to defaults
				ResetVars();
			}
		}

		/// <summary>
		/// Open selected word document
		/// </summary>
		public void View()
		{
			// Opens the saved file with the program the shell associates with its extension.
			var s = Process.Start(DocumentFilename);
		}

		/// <summary>
		/// Save opened word document to filename
		/// </summary>
		public void Save()
		{
			if (log.IsDebugEnabled)
			{
				log.Debug("Start");
			}

			// Fields are refreshed before saving so page numbers, the table of contents and
			// document variable fields show current values.
			GetDocument.UpdateDocumentFields(true);

			if (!IsUpdate)
			{
				if (log.IsDebugEnabled)
				{
					log.Debug("Run SaveDialog");
				}
				GetDocument.Save(DocumentFilename);
			}
			else //Update current file -----------
			{
				if (log.IsDebugEnabled)
				{
					log.Debug("Updating document using document filename [" + templateFilename);
				}

				// The new document is first saved under the template file name in the target
				// folder (with ".tmp" appended when that is the real file), then renamed over the
				// real file, so any file with that name there is deleted first.
				string folder = Path.GetDirectoryName(Path.GetFullPath(DocumentFilename)) + "\\";
				string tempFilename = folder + templateFilename;
				if (string.Equals(Path.GetFullPath(tempFilename), Path.GetFullPath(DocumentFilename), StringComparison.OrdinalIgnoreCase))
				{
					tempFilename = tempFilename + ".tmp";
				}
				if (File.Exists(tempFilename))
				{
					File.Delete(tempFilename);
				}

				// Date parts are not zero padded, so 9:05:07 gives "_957"; different times can
				// produce the same name, and File.Move throws if that backup already exists.
				DocumentBackupFilename = string.Concat(new string[]
				{
					folder,
					Path.GetFileName(DocumentFilename),
					".BAK",
					DateTime.Now.Year.ToString(),
					DateTime.Now.Month.ToString(),
					DateTime.Now.Day.ToString(),
					"_",
					DateTime.Now.Hour.ToString(),
					DateTime.Now.Minute.ToString(),
					DateTime.Now.Second.ToString(),
					Path.GetExtension(DocumentFilename)
				});

				if (log.IsDebugEnabled)
				{
					log.Debug("Copying temp file to real file [" + this.DocumentBackupFilename);
					log.Debug("Moving " + this.DocumentFilename + " to " + this.DocumentBackupFilename);
				}
				// The current file is moved to a timestamped backup before the new one is written,
				// so a failed save still leaves the previous version on disk under the backup
				// name.
				File.Move(DocumentFilename, DocumentBackupFilename);

				if (log.IsDebugEnabled)
				{
					log.Debug("Saving temp file " + tempFilename);
				}
				GetDocument.Save(tempFilename);

				if (log.IsDebugEnabled)
				{
					log.Debug("Moving " + tempFilename + " to " + this.DocumentFilename);
				}
				File.Move(tempFilename, DocumentFilename);

				if (log.IsDebugEnabled)
				{
					log.Debug("Clearing backup files");
				}
				// Runs after the move so the new backup is counted; the pattern matches every
				// "<name>.BAK*" file in the folder.
				clearBackupFiles(DocumentFilename);
			}

			if (log.IsDebugEnabled)
			{
				log.Debug("End");
			}
		}

		void ResetVars()
		{
			GetDocument = null;
			GetDocumentTemplate = null;
			IsUpdate = false;
			section = null;
			para = null;
			DocumentFilename = string.Empty;
			DocumentBackupFilename = string.Empty;
		}

		/// <summary>
		/// Returns true if the current document is open
		/// </summary>
		/// <returns>True if document is open</returns>
		public bool IsDocumentOpen()
		{
			return (this.GetDocument != null) ? true : false;
		}


		#endregion

		/// <summary>
		/// Shows a folder for the file in explorer for easier filename setting
		/// </summary>
		/// <returns></returns>
		public string SaveDialog()
		{
			string result = string.Empty;
			{
				SaveFileDialog s = new SaveFileDialog();
				s.Filter = "Word Document (*.docx)|*.docx";
				s.InitialDirectory = (Environment.CurrentDirectory);
				s.CheckFileExists = false;

				if (s.ShowDialog() == true)
				{
					result = s.FileName;
				}
			}

			return result;
		}

	}
}
