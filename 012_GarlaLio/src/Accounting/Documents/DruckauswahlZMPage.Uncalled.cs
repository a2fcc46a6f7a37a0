using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Documents
{
    // Members of DruckauswahlZMPage that nothing calls, moved here verbatim; they need
    // GenericAttachmentManager, WpSettingsManager.GetInstance/containsSetting/getSetting,
    // LicenseManager.ProdGuid, Service.TranslationManager and FindLogicalChildByTag, which exist nowhere.
    public partial class DruckauswahlZMPage
    {
        private static readonly GenericAttachmentManager manager = GenericAttachmentManager.GetInstance();

        /// <summary>
        /// True only when the setting exists for the current product and is true. A missing setting
        /// counts as off.
        /// </summary>
        private bool IsErlaeuterungsbericht => WpSettingsManager.GetInstance().containsSetting("Wp.Zahlenmodul.Chapters.Erlaeuterungsbericht", LicenseManager.ProdGuid)
            && WpSettingsManager.GetInstance().getSetting<bool>("Wp.Zahlenmodul.Chapters.Erlaeuterungsbericht", LicenseManager.ProdGuid) == true;

        protected virtual void SetCheckBoxText()
        {
            DraftLabel.Text = Service.TranslationManager.Text("SELECT_DRAFT");
            AttachmentsLabel.Text = Service.TranslationManager.Text("SELECT_ALL_ATTACHMENTS");
        }

        /// <summary>
        /// When the setting is absent, the document is placed in the next free slot and the
        /// advanced counter is returned. When the setting is present, its stored value replaces the
        /// row's position and the counter is returned unchanged, so later documents are not shifted
        /// by it.
        /// </summary>
        private int CalculatePosition(WpSettingsManager settings, string settingName, Guid document, int position)
        {
            if (!settings.containsSetting(settingName))
            {
                return getPosition(document, position);
            }
            int? setting = settings.getSetting<int>(settingName);
            if (setting.HasValue)
            {
                RowTag rowTag = rowTags.FirstOrDefault(_ => _.WpDefaultDocumentId == document);
                if (rowTag != null)
                {
                    rowTag.Position = setting.Value;
                }
            }
            return position;
        }

        private void loadAttachments(WpSettingsManager settings)
        {
            if (IsErlaeuterungsbericht)
            {
                RowTag parent = null;
                // Only visible group boxes are searched, so a hidden cover-page row never receives
                // the explanatory chapters.
                foreach (SynGroupBox item in from x in CheckBoxContainer.FindLogicalChildren<SynGroupBox>() where x.Visibility == Visibility.Visible select x)
                {
                    SynRadioCheckBox synRadioCheckBox = item.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault();
                    // The row holding the explanatory cover page becomes the parent. The chapters
                    // loaded below are appended to its Documents, so they print together with that
                    // row.
                    if (synRadioCheckBox?.Tag is RowTag rowTag && rowTag.Documents.Any((WpDocument x) => x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilDeckblatt))
                    {
                        parent = rowTag;
                        break;
                    }
                }
                // Without a visible cover-page row there is nowhere to attach the chapters, so
                // nothing is loaded.
                if (parent == null)
                {
                    return;
                }
                using (WpSoftDatabase db = Service.DbService.GetDb())
                {
                    Expression<Func<WpDocument, object>> loadWith = (WpDocument x) => x.WpDefaultDocument;
                    // Ordering by the stored Position keeps the chapters in document order once
                    // they are appended after the cover page.
                    List<WpDocument> list = (from x in db.WpDocuments.LoadWith(loadWith)
                                             where x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && (x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAnlagen
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV)
                                             orderby x.Position
                                             select x).ToList();
                    // The abbreviation chapter is kept only when the license-dependent flag exists
                    // and is true. If the flag is missing, it is treated as false.
                    if (!(settings.containsSetting("Wp:Lizenzabhaengig", LicenseManager.ProdGuid)
                        && settings.getSetting<bool>("Wp:Lizenzabhaengig", LicenseManager.ProdGuid) == true))
                    {
                        list.RemoveAll((WpDocument x) => x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis);
                    }
                    // An empty result leaves the parent's document list untouched.
                    if (list.Any())
                    {
                        parent.Documents.AddRange(list);
                    }
                }
            }
        }

        /// <summary>
        /// Levels 0 and 1 only set the header of an existing group box. Any other level also binds
        /// the tag to that box's first checkbox. A disabled row is collapsed, so the bulk handlers
        /// skip it.
        /// </summary>
        public void AddRow(object tag, string name, int level, bool isEnabled)
        {
            SynGroupBox node;
            if (level == 0)
            {
                node = (SynGroupBox)this.FindLogicalChildByTag(Service.TranslationManager.Text(29897));
            }
            else if (level == 1)
            {
                node = (SynGroupBox)this.FindLogicalChildByTag(Service.TranslationManager.Text(29927));
            }
            else
            {
                node = (SynGroupBox)this.FindLogicalChildByTag(Service.TranslationManager.Text("rbDefaultDocument"));
                // First() throws if the group box holds no checkbox.
                SynRadioCheckBox synRadioCheckBox = node.FindLogicalChildren<SynRadioCheckBox>().First();
                synRadioCheckBox.Tag = tag;
                if (!isEnabled)
                {
                    synRadioCheckBox.IsEnabled = isEnabled;
                    synRadioCheckBox.Visibility = Visibility.Collapsed;
                }
            }
            node.SetValue(HeaderedContentControl.HeaderProperty, name);
        }
    }
}
