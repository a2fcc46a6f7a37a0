using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;

using LinqToDB;

using MinoTia;

using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Extensions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaction logic for GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
        private void PresetButton_OnPresetClicked(object sender, System.EventArgs e)
        {
            // Nothing is loaded or changed unless the user answers Yes.
            var result = SynMessageBox.ShowMB(TextRes.PresetFrage, TextRes.Attention, SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
            if (result == SynMessageBoxResult.Yes)
            {
                var firmaId = this.QueryLinkedId<WpFirma>();
                if (firmaId != null)
                {
                    var db = new WpSoftDatabase(SettingsViewModel.ConnectionString);
                    try
                    {
                        // The stored document is looked up by the firm id, so a missing row gives
                        // null and the page is built from the default template alone.
                        var document = db.GetTable<WpDocument>().FirstOrDefault(x => x.Id == firmaId.Value);
                        var defdoc = db.GetTable<WpDefaultDocument>().FirstOrDefault(x => x.Id == this.WpDefaultDocument.Id);

                        // A fresh page built from the stored document and its default template
                        // supplies the preset values; it is read only as a source and never shown.
                        var page = WpDocumentsTypes.DocumentForPage(document, defdoc, typeof(GrundsatzfragenPage)) as GrundsatzfragenPage;
                        page.FirmaId = firmaId;
                        page.Title = this.Title;
                        // Only sections with an empty Id are matched; sections carrying an Id are
                        // skipped on both pages.
                        IList<SynGroupBox> groupBoxes = page.FindLogicalChildren<SynGroupBox>().Where(gb => gb.Id.IsEmpty()).ToList();
                        IList<SynGroupBox> groupBoxesDest = this.FindLogicalChildren<SynGroupBox>().Where(gb => gb.Id.IsEmpty()).ToList();
                        foreach (var groupBox in groupBoxes)
                        {
                            SynGroupBox gbox = null;
                            var radioChecks = groupBox.FindLogicalChildren<SynRadioCheckBox>().Where(rcb => rcb.GroupName != null);
                            var textboxes = groupBox.FindLogicalChildren<System.Windows.Controls.TextBox>().Where(tb => tb.Name != null);
                            var combos = groupBox.FindLogicalChildren<System.Windows.Controls.ComboBox>().Where(cb => cb.Name != null);
                            var printMarginEditors = groupBox.FindLogicalChildren<PrintMarginEditor>().Where(pme => pme.Name != null);
                            var textStyleEditors = groupBox.FindLogicalChildren<TextStyleEditor>().Where(tse => tse.Name != null).ToList();

                            var objRadioChecks = new List<SynRadioCheckBox>();
                            var objTextBoxes = new List<TextBox>();
                            var objCombos = new List<ComboBox>();
                            var objPrintMargins = new List<PrintMarginEditor>();
                            var objTextStyles = new List<TextStyleEditor>();

                            foreach (var radioCheck in radioChecks)
                            {
                                // The destination section is chosen once, from the first control
                                // that has a match; later controls are assumed to live in that
                                // same section and are only collected.
                                if (gbox is null)
                                    gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<SynRadioCheckBox>().Any(rcb => rcb.GroupName == radioCheck.GroupName && rcb.Value == radioCheck.Value));
                                objRadioChecks.Add(radioCheck);
                            }

                            foreach (var tse in textStyleEditors)
                            {
                                if (gbox is null)
                                    gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<TextStyleEditor>().Any(t => t.Name == tse.Name));
                                objTextStyles.Add(tse);
                            }

                            // When the section holds a text style editor, its loose text boxes,
                            // combos and margin editors are not copied; only radio checks and text
                            // styles carry over.
                            if (textStyleEditors.Count == 0)
                            {
                                foreach (var textbox in textboxes)
                                {
                                    if (gbox is null)
                                        gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<TextBox>().Any(tb => tb.Name == textbox.Name));
                                    objTextBoxes.Add(textbox);
                                }

                                foreach (var combo in combos)
                                {
                                    var parent = UIHelper.TryFindLogicalParent<TextStyleEditor>(combo);
                                    // special case: combos owned by a TextStyleEditor are not handled here
                                    if (parent is not null)
                                        continue;
                                    if (gbox is null)
                                        gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<ComboBox>().Any(cb => cb.Name == combo.Name));
                                    objCombos.Add(combo);
                                }

                                foreach (var pme in printMarginEditors)
                                {
                                    if (gbox is null)
                                        gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<PrintMarginEditor>().Any(p => p.Name == pme.Name));
                                    objPrintMargins.Add(pme);
                                }
                            }

                            // A section with no matching destination is skipped silently, so a
                            // renamed control on either page drops that section's preset.
                            if (gbox is not null)
                            {
                                foreach (var rChecks in objRadioChecks)
                                {
                                    // Radio checks pair by group name plus value, since one group
                                    // holds several boxes that differ only by value.
                                    var replace = gbox.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(rcb =>
                                        rcb.GroupName.IsUndefined() == false
                                        && rcb.GroupName == rChecks.GroupName
                                        && rcb.Value == rChecks.Value);
                                    if (replace is not null)
                                    {
                                        // Setting IsChecked only when it differs avoids raising
                                        // change events for boxes that already agree.
                                        if (replace.IsChecked != rChecks.IsChecked)
                                        {
                                            replace.IsChecked = rChecks.IsChecked;
                                        }
                                    }
                                }

                                foreach (var objTextBox in objTextBoxes)
                                {
                                    var replace = gbox.FindLogicalChildren<TextBox>().FirstOrDefault(tb =>
                                        tb.Name.IsUndefined() == false
                                        && tb.Name == objTextBox.Name);
                                    if (replace is not null)
                                    {
                                        if (replace.Text != objTextBox.Text)
                                        {
                                            replace.Text = objTextBox.Text;
                                        }
                                    }
                                }

                                foreach (var objCombo in objCombos)
                                {
                                    var replace = gbox.FindLogicalChildren<ComboBox>().FirstOrDefault(cb =>
                                        cb.Name.IsUndefined() == false
                                        && cb.Name == objCombo.Name);
                                    if (replace is not null)
                                    {
                                        // Combos are matched by name and copied through Text, so
                                        // an entry absent from the destination's items may not
                                        // select anything.
                                        if (replace.Text != objCombo.Text)
                                        {
                                            replace.Text = objCombo.Text;
                                        }
                                    }
                                }

                                foreach (var pme in objPrintMargins)
                                {
                                    var replace = gbox.FindLogicalChildren<PrintMarginEditor>().FirstOrDefault(p =>
                                        p.Name.IsUndefined() == false
                                        && p.Name == pme.Name);
                                    if (replace is not null)
                                    {
                                        if (replace.PrintMargin != pme.PrintMargin)
                                        {
                                            replace.PrintMargin = pme.PrintMargin;
                                        }
                                    }
                                }

                                foreach (var tse in objTextStyles)
                                {
                                    var replace = gbox.FindLogicalChildren<TextStyleEditor>().FirstOrDefault(t => t.Name.IsUndefined() == false
                                        && t.Name == tse.Name);
                                    if (replace is not null)
                                    {
                                        // Text styles are assigned without comparison, so every
                                        // matched editor is rewritten even when unchanged.
                                        replace.TextStyle = tse.TextStyle;
                                    }
                                }
                                // Raised once per copied section, after all its controls were
                                // updated.
                                gbox.FireDataChanged();
                            }
                        }
                        // Raised after all sections are copied, still inside the try so the
                        // connection stays open until saving handlers return.
                        this.DocumentSaved(this, System.EventArgs.Empty);
                    }
                    finally
                    {
                        // The connection is released here even when building or copying throws.
                        db.Dispose();
                    }
                }
                // Runs for any confirmed reset, including when no firm id is linked and nothing
                // was copied.
                this.OnDataChanged();
            }
        }
    }
}
