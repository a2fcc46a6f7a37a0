/*
 * Wraps a report page with helpers that look up a per-document numeric setting, use it to find a
 * combined template attachment, load a combined default document for the current Jahresabschluss,
 * and binary-serialize the page. GetReportType and GetAttachment share one lookup: the first
 * setting with a non-empty Value whose DomainId equals the document id. Each database-backed
 * helper opens its own WpSoftDatabase connection per call, so the combined properties query again
 * on every read.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using MinoTia;
using GarlaLio.Accounting.Reports.Excel.Jahresabschluss;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using Attachment = GarlaLio.Models.Entities.Attachment;

namespace GarlaLio.Documents
{
    [Serializable()]
    public partial class CustomizableReport : BilanzBasicPage
    {
        /// <summary>
        /// Assigned only in the constructor, so the base RoundValues getter always returns false
        /// unless a subclass overrides it.
        /// </summary>
        private readonly bool _roundValues;

        public CustomizableReport()
        {
            _roundValues = false;
        }

        public bool HasWpBasicPage { get; set; }

        public Guid CombinedDefaultDocumentId { get; set; }

        public WpDocument CombinedDocument
        {
            get
            {
                // Returns null without touching the database while CombinedDefaultDocumentId is
                // Guid.Empty.
                WpDocument combinedDocument = null;
                if (CombinedDefaultDocumentId != Guid.Empty)
                {
                    combinedDocument = GetCombinedDefaultDocument(CombinedDefaultDocumentId);
                }
                return combinedDocument;
            }
        }

        public Attachment CombinedAttachment
        {
            get
            {
                // Re-runs the settings lookup and a possible database query on every read; no
                // result is cached.
                var attachment = GetCombinedAttachment();
                return attachment;
            }
        }

        public int GetReportType()
        {
            return GetReportType(WpDocument.Id);
        }

        /// <summary>
        /// A setting Value of "3" yields 3, while "abc" yields 0 because TryParse writes 0 to its
        /// out argument on failure; no matching setting also yields 0.
        /// </summary>
        public static int GetReportType(Guid wpDocumentId)
        {
            int reportType = 0;
            var setting = WpSettingsManager.Instance.Settings.FirstOrDefault(x =>
                !string.IsNullOrEmpty(x.Value) && x.DomainId == wpDocumentId);
            if (setting != null)
            {
                int.TryParse(setting.Value, out reportType);
            }

            return reportType;
        }

        private void SetSecondControlsVisibility()
        {
            // Each control is looked up by name, and any that is missing is skipped, so the method
            // works on layouts that lack some of them.
            var wpBasicPage = UIHelper.FindLogicalChildren<DockPanel>(this)
                .FirstOrDefault(c => c.Name == "WpBasicPage");
            if (wpBasicPage != null)
            {
                wpBasicPage.Margin = new Thickness(1);
            }
            var grid = UIHelper.FindLogicalChildren<Grid>(this)
                .FirstOrDefault(c => c.Name == "_grdMain");
            if (grid != null)
            {
                grid.Visibility = Visibility.Collapsed;
            }
            var richTextBox = UIHelper.FindLogicalChildren<RichTextBox>(this)
                .FirstOrDefault(c => c.Name == "_rtbDynamic");
            if (richTextBox != null)
            {
                richTextBox.Visibility = Visibility.Collapsed;
            }
            var stacks = UIHelper.FindLogicalChildren<StackPanel>(this).Where(c => c.Visibility == Visibility.Visible);
            foreach (var stack in stacks)
            {
                // A visible stack panel is hidden when it is named _spButtons or holds a button
                // whose command can currently execute with a null parameter.
                if (stack.Name == "_spButtons" || UIHelper.FindLogicalChildren<Button>(stack).Any(b => b.Command != null && b.Command.CanExecute(null)))
                {
                    stack.Visibility = Visibility.Collapsed;
                }
            }

            // Only the first ScrollViewer found is adjusted; its vertical bar is hidden but
            // scrolling still works.
            var spView = UIHelper.FindLogicalChildren<ScrollViewer>(this).FirstOrDefault();
            if (spView != null)
            {
                spView.Margin = new Thickness(1);
                spView.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }
        }

        public byte[] Serialize()
        {
            var serializer = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                // Serializes the whole object graph reachable from this instance, so every field
                // in it must be of a serializable type or Serialize throws.
                serializer.Serialize(ms, this);
                return ms.ToArray();
            }
        }

        public object? Deserialize(byte[] arrBytes)
        {
            using var memStream = new MemoryStream();
            var binForm = new BinaryFormatter();
            memStream.Write(arrBytes, 0, arrBytes.Length);
            // Write leaves the position at the end of the stream, so it is rewound before reading;
            // the result is returned as object and must be cast by the caller.
            memStream.Seek(0, SeekOrigin.Begin);
            var obj = binForm.Deserialize(memStream);
            return obj;
        }

        private WpDocument? GetCombinedDefaultDocument(Guid wpDocumentId)
        {
            using WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            // LoadWith fills WpDefaultDocument in the same query; the filter needs
            // CurrentJahresabschluss to be set, and the first matching row wins if several exist.
            WpDocument? result = db.WpDocuments.LoadWith(d => d.WpDefaultDocument).FirstOrDefault(d =>
                d.WpDefaultDocumentId == wpDocumentId &&
                d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss!.Id);
            return result;
        }

        private Attachment? GetCombinedAttachment()
        {
            return GetAttachment(WpDocument.Id);
        }

        public static Attachment? GetAttachment(Guid wpDocumentId)
        {
            Attachment? attachment = null;
            var setting = WpSettingsManager.Instance.Settings.FirstOrDefault(x =>
                !string.IsNullOrEmpty(x.Value) && x.DomainId == wpDocumentId);
            int parsedValue;
            if (setting != null)
            {
                if (int.TryParse(setting.Value, out parsedValue))
                {
                    // A parsed value of 0 is treated the same as no setting, and no template is
                    // looked up.
                    if (parsedValue != 0)
                    {
                        var templateSetting = WpSettingsManager.Instance.Settings.GetCombinedTemplateSetting(setting);
                        if (templateSetting != null && !string.IsNullOrEmpty(templateSetting.Value))
                        {
                            // The template value must be a GUID string; new Guid throws
                            // FormatException otherwise, and an unknown id leaves the attachment
                            // null.
                            var value = new Guid(templateSetting.Value!);
                            using WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
                            attachment = db.Attachments.FirstOrDefault(x => x.Id.Equals(value));
                        }
                    }
                }
            }

            return attachment;
        }

        /// <summary>
        /// Virtual so derived reports can turn rounding on; this class always reports false.
        /// </summary>
        public virtual bool RoundValues
        {
            get
            {
                return _roundValues;
            }
        }
    }
}
