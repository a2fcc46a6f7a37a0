/*
 * Base for reports that load an existing Word file through Syncfusion DocIO, change it and save
 * it. Open loads the file, records its protection state and makes its last section current; the
 * Add methods then append to that section, and Save writes the document with the recorded
 * protection applied again. Document variables hold values in the file, and helpers convert
 * booleans and integers to and from their stored text. Close drops the document, and Dispose calls
 * Close, so a using block closes it.
 */
namespace GarlaLio.Reports.WordReports
{
  using System;
  using System.IO;
  using System.Windows;
  using System.Windows.Documents;
  using HTMLConverter;
  using Syncfusion.DocIO;
  using Syncfusion.DocIO.DLS;
  using MinoTia;

  public abstract class WordReportBase : IDisposable
  {
    /// <summary>
    /// Null while no file is open; IsDocumentOpen and every Add method depend on it.
    /// </summary>
    private WordDocument document;
    /// <summary>
    /// Current paragraph used by AddText and AddXHTMLText; AddParagraph replaces it.
    /// </summary>
    private WParagraph paragraph;
    /// <summary>
    /// Current section for appends; Open sets it to the file's last section, so new content lands
    /// at the end of the document.
    /// </summary>
    private IWSection section;

    public abstract string ReportFilename { get; }
    public abstract string ReportName { get; }

    public bool IsDocumentOpen { get { return document != null; } }
    /// <summary>
    /// Filled by Open from the loaded file and applied again by Save.
    /// </summary>
    public bool IsDocumentProtected { get; set; }
    public ProtectionType DocumentProtectionType { get; set; }
    public JapAttachmentManager.JapAttachmentType japAttachmentType { get; set; }

    public void Dispose()
    {
      Close();
    }

    /// <summary>
    /// Appends clones of paragraphs from sourceStart up to but not including targetEnd, bounded by
    /// the source's paragraph count, to the end of the current section.
    /// </summary>
    protected void CopyFromParaIntoDoc(WSection sourceSection, int sourceStart, int targetEnd)
    {
      for (int i = sourceStart; i < targetEnd && i < sourceSection.Paragraphs.Count; i++)
      {
        section.Paragraphs.Add((IWParagraph)sourceSection.Paragraphs[i].Clone());
      }
    }

    /// <summary>
    /// Returns the first paragraph index from startIndex on whose items include a field with
    /// "1HEADER1_" in its FieldValue, or -1.
    /// </summary>
    protected int FindNextHeader(IWSection sec, int startIndex)
    {
      for (int i = startIndex; i < sec.Paragraphs.Count; i++)
      {
        for (int j = 0; j < sec.Paragraphs[i].Items.Count; j++)
        {
          IWParagraph p = sec.Paragraphs[i];
          if (p.Items[j].EntityType == EntityType.Field)
          {
            WField field = (WField)p.Items[j];
            if (field.FieldValue.Contains("1HEADER1_"))
            {
              return i;
            }
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Appends a new section that lists each variable, as name and value, on its own paragraph;
    /// does nothing when no document is open.
    /// </summary>
    protected void PrintDocVars()
    {
      if (document != null)
      {
        AddSection();
        AddParagraph();
        AddText("--------------------[ DOCUMENT VARIABLES ]----------------------");
        for (int i = 0; i < document.Variables.Count; i++)
        {
          AddParagraph();
          AddText("Name: " + document.Variables.GetNameByIndex(i));
          AddText(" Value: " + document.Variables.GetValueByIndex(i));
        }
      }
    }

    /// <summary>
    /// Writable means the file can be opened for writing, which fails with IOException while
    /// another program holds it; other exception types are not caught.
    /// </summary>
    private bool IsWriteable(string filename)
    {
      bool result = true;

      try
      {
        FileStream file = File.OpenWrite(filename);
        file.Close();
      }
      catch (IOException)
      {
        result = false;
      }

      return result;
    }

    /// <summary>
    /// Exact, case-sensitive linear search; returns -1 when the name is absent or no document is
    /// open.
    /// </summary>
    protected int GetDocVarIndex(string name)
    {
      if (IsDocumentOpen)
      {
        DocVariables docVars = document.Variables;
        for (int i = 0; i < docVars.Count; i++)
        {
          string varName = docVars.GetNameByIndex(i);
          if (varName == name)
          {
            return i;
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Returns an empty string both for a missing variable and when no document is open, so here an
    /// empty value cannot be told apart from absence.
    /// </summary>
    protected string GetDocVarValue(string name)
    {
      int i = GetDocVarIndex(name);
      if (i >= 0)
      {
        return document.Variables.GetValueByIndex(i);
      }

      return string.Empty;
    }

    /// <summary>
    /// Returns the paragraph index, not the item index, of the first field whose FieldValue equals
    /// name.
    /// </summary>
    protected int FindFieldIndex(IWSection sec, string name)
    {
      for (int i = 0; i < sec.Paragraphs.Count; i++)
      {
        for (int j = 0; j < sec.Paragraphs[i].Items.Count; j++)
        {
          if (sec.Paragraphs[i].Items[j].EntityType == EntityType.Field)
          {
            if (((WField)sec.Paragraphs[i].Items[j]).FieldValue == name)
            {
              return i;
            }
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Uses ReportFilename, a bare file name in the shown subclass, so the path resolves against
    /// the current directory.
    /// </summary>
    protected virtual bool Save()
    {
      return this.Save(ReportFilename);
    }

    /// <summary>
    /// Returns false when no document is open; otherwise writes the protection setting and saves.
    /// </summary>
    protected virtual bool Save(string filename)
    {
      bool result = false;

      if (!IsDocumentOpen)
      {
        return result;
      }

      document.UpdateFields = true;
      // A protected file is saved with the protection type captured by Open or set since then;
      // otherwise protection is explicitly cleared.
      if (IsDocumentProtected)
      {
        document.ProtectionType = DocumentProtectionType;
      }
      else
      {
        document.ProtectionType = Syncfusion.DocIO.ProtectionType.NoProtection;
      }

      if (IsDocumentOpen)
      {
        document.Save(filename);
        result = true;
      }

      return result;
    }

    /// <summary>
    /// Searches only the open document's sections; returns the first section holding a field whose
    /// FieldValue equals name, or null.
    /// </summary>
    protected WSection FindFieldSection(string name)
    {
      for (int i = 0; i < document.Sections.Count; i++)
      {
        WSection sec = document.Sections[i];

        for (int j = 0; j < sec.Paragraphs.Count; j++)
        {
          IWParagraph p = sec.Paragraphs[j];

          for (int k = 0; k < p.Items.Count; k++)
          {
            if (p.Items[k].EntityType == EntityType.Field)
            {
              if (((WField)p.Items[k]).FieldValue == name)
              {
                return sec;
              }
            }
          }
        }
      }

      return null;
    }

    protected virtual bool Open()
    {
      return this.Open(ReportFilename);
    }

    /// <summary>
    /// Returns false without a message when a document is already open or the file is missing; a
    /// locked file or a load error is reported in a message box and also gives false.
    /// </summary>
    protected virtual bool Open(string filename)
    {
      bool result = false;

      if (!IsDocumentOpen && File.Exists(filename))
      {
        bool isWriteable = IsWriteable(filename);
        if (isWriteable)
        {
          try
          {
            document = new WordDocument(filename);

            if (document != null)
            {
              // The last section becomes current, so later appends go to the end of the loaded
              // document.
              section = document.LastSection;
              IsDocumentProtected = document.ProtectionType != Syncfusion.DocIO.ProtectionType.NoProtection;
              DocumentProtectionType = document.ProtectionType;
              result = true;
            }
          }
          catch (Exception ex)
          {
            SynMessageBox.Show("Es ist ein Fehler beim Öffnen von " + filename + " aufgetreten : " + "\n\n" + ex,
              "Fehler beim Öffnen", SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
          }
        }
        else
        {
          SynMessageBox.Show("Das Dokument " + filename + " ist bereits geöffnet.\n\nUm fortzufahren Schließen Sie bitte das externe Bearbeitungsprogramm (z.B. Schreibprogramm).",
            "Dokument bereits geöffnet", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
        }
      }

      return result;
    }

    /// <summary>
    /// The document reference is cleared after Close, so IsDocumentOpen reports false.
    /// </summary>
    protected virtual bool Close()
    {
      bool result = false;

      if (IsDocumentOpen)
      {
        document.Close();
        document = null;
        result = true;
      }

      return result;
    }

    /// <summary>
    /// An existing variable with the same name is removed first, so the call replaces its value; a
    /// document must be open.
    /// </summary>
    protected DocVariables AddDocVar(string name, string value)
    {
      if (GetDocVarIndex(name) != -1)
      {
        RemoveDocVar(name);
      }

      DocVariables docVars = document.Variables;
      docVars.Add(name, value);

      return docVars;
    }

    /// <summary>
    /// The header text is stored in a document variable named key, and the new, styled paragraph
    /// refers to it through a DOCVARIABLE field instead of holding the text.
    /// </summary>
    protected WParagraph AddFieldHeader(string key, string header, BuiltinStyle style)
    {
      AddDocVar(key, header);
      AddParagraph();
      paragraph.ApplyStyle(style);
      paragraph.AppendField(key, FieldType.FieldDocVariable);

      return paragraph;
    }

    protected WParagraph AddParagraph()
    {
      WParagraph result = this.section.AddParagraph() as WParagraph;
      paragraph = result;

      return result;
    }

    /// <summary>
    /// The new section gets one paragraph that becomes the current paragraph.
    /// </summary>
    protected IWSection AddSection()
    {
      section = document.AddSection();
      AddParagraph();

      return section;
    }

    /// <summary>
    /// The table goes into the document's last paragraph and covers heading levels 1 to 3.
    /// </summary>
    protected TableOfContent AddTableOfContent()
    {
      WParagraph par = document.LastParagraph;
      TableOfContent tok = par.AppendTOC(1, 3);
      tok.UseHeadingStyles = true;

      return tok;
    }

    protected TableOfContent AddTableOfContent(BuiltinStyle style)
    {
      WParagraph par = document.LastParagraph;
      TableOfContent tok = par.AppendTOC(1, 3);
      par.ApplyStyle(style);

      return tok;
    }

    /// <summary>
    /// Creates a paragraph in the current section when none is current yet, for example right after
    /// Open.
    /// </summary>
    protected IWTextRange AddText(string text)
    {
      if (paragraph == null)
      {
        paragraph = AddParagraph();
      }

      return paragraph.AppendText(text);
    }

    /// <summary>
    /// HTML is appended to the current paragraph, not to a new one, with transitional validation.
    /// </summary>
    protected void AddXHTMLText(string text)
    {
      if (paragraph == null)
      {
        paragraph = AddParagraph();
      }

      this.document.XHTMLValidateOption = XHTMLValidationType.Transitional;
      this.paragraph.AppendHTML(text);
    }

    protected string ConvertFlowDocumentToXHTML(FlowDocument fd)
    {
      string sXamlFlowdoc = System.Windows.Markup.XamlWriter.Save(fd);

      return (HtmlFromXamlConverter.ConvertXamlToHtml(sXamlFlowdoc));
    }

    /// <summary>
    /// Case-insensitive: "true", "True" and "TRUE" give true, "false" gives false, and anything
    /// else, including an empty string, gives null.
    /// </summary>
    protected bool? ConvertDocVarValueToBool(string value)
    {
      if (value.ToUpper() == "TRUE")
      {
        return true;
      }
      else if (value.ToUpper() == "FALSE")
      {
        return false;
      }

      return null;
    }

    /// <summary>
    /// Writes the upper-case form that ConvertDocVarValueToBool reads back.
    /// </summary>
    protected string ConvertDocVarBoolToValue(bool value)
    {
      if (value)
      {
        return "TRUE";
      }

      return "FALSE";
    }

    /// <summary>
    /// Parses with the current culture's rules: "12" gives 12, while "abc" or an empty string gives
    /// null.
    /// </summary>
    protected int? ConvertDocVarValueToInt(string value)
    {
      int i;
      bool success = Int32.TryParse(value, out i);

      if (success)
      {
        return i;
      }

      return null;
    }

    protected string ConvertDocVarIntToValue(int value)
    {
      return value.ToString();
    }

    /// <summary>
    /// Example: "a / b" becomes "a_/_b", then "a__b" once the slash is removed, then "a_b" after
    /// underscores are collapsed, and finally "A_B".
    /// </summary>
    protected string ConvertName(string name)
    {
      return name.Replace(" ", "_")
          .Replace(":", string.Empty)
          .Replace("ü", "ue")
          .Replace("ä", "ae")
          .Replace("ö", "oe")
          .Replace(",", string.Empty)
          .Replace("-", string.Empty)
          .Replace(";", string.Empty)
          .Replace("/", string.Empty)
          .Replace(".", string.Empty)
          .Replace("___", "_").Replace("__", "_")
          .ToUpper()
          ;
    }

    protected void RemoveDocVar(string name)
    {
      document.Variables.Remove(name);
    }

    public enum DocVarType
    {
      Integer,
      Boolean,
      String,
      Null
    }
  }
}
