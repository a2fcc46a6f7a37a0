using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Documents
{
    public partial class BestaetigungenDritterPage
    {
        /// <summary>
        /// Shared handler for both refresh buttons. The source chooses which text pair is
        /// overwritten: RichTextInput11/12 for one value, RichTextInput67/68 for the other.
        /// </summary>
        private void UpdatePage(RefreshSource source)
        {
            // Any source that is not equal to this embedded value takes the second branch, not
            // only the second button's source.
            if (source == (RefreshSource)Holders.EmbeddedData.ReadInt32(55316))
            {
                // ElementAt throws when its index is not below Count, so this guard holds only if
                // the index values read from embedded data stay below the count value read here.
                if (this.GetJsonObjectList() != null &&
                    this.GetJsonObjectList().Count() > Holders.EmbeddedData.ReadInt32(55320) &&
                    this.GetJsonObjectList().ElementAt(Holders.EmbeddedData.ReadInt32(55324)) != null)
                {
                    // The box is prepared before its blocks are cleared. The whole document
                    // content is replaced by a single paragraph, and anything typed there before
                    // is lost.
                    Holders.SingletonHolder523.Invoke(this.RichTextInput12);
                    this.RichTextInput12.Document.Blocks.Clear();
                    this.RichTextInput12.Document.Blocks.Add(new Paragraph(new Run(
                        this.GetJsonObjectList().ElementAt(Holders.EmbeddedData.ReadInt32(55328)))));
                    // Both boxes of the pair get their visibility from embedded integers that are
                    // cast to Visibility.
                    this.RichTextInput12.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55332);
                    this.RichTextInput11.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55336);
                    Holders.InstanceHolder0303.Invoke(this.RichTextInput12);
                    // A refresh that fills the text also sets the signature's finished checkbox to
                    // a configured value.
                    Holders.RadioCheckBoxCheckedSetter.SetChecked(this.DocumentSignature.isFinishedCheckBox,
                        Holders.EmbeddedData.ReadInt32(55340) != 0);
                }
                else if (Holders.InstanceHolder0773.Invoke())
                {
                    // Reached only when the list check fails and InstanceHolder0773 returns true.
                    // Otherwise a failed check changes no text and shows nothing.
                    Holders.MessageBoxDisplay.ShowMessage(Holders.StringPool.ReadPackedString(232602),
                        Holders.StringPool.ReadPackedString(232954), Holders.OkButtonSet.GetButtons(),
                        (SynMessageBoxIcons)Holders.EmbeddedData.ReadInt32(55344));
                }
            }
            else
            {
                // Mirrors the first branch for RichTextInput67/68, with its own embedded values
                // for count, index, visibility and checkbox.
                if (this.GetJsonObjectList() != null &&
                    this.GetJsonObjectList().Count() > Holders.EmbeddedData.ReadInt32(55348) &&
                    this.GetJsonObjectList().ElementAt(Holders.EmbeddedData.ReadInt32(55352)) != null)
                {
                    Holders.SingletonHolder523.Invoke(this.RichTextInput68);
                    this.RichTextInput68.Document.Blocks.Clear();
                    this.RichTextInput68.Document.Blocks.Add(new Paragraph(new Run(
                        this.GetJsonObjectList().ElementAt(Holders.EmbeddedData.ReadInt32(55356)))));
                    this.RichTextInput68.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55360);
                    this.RichTextInput67.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(55364);
                    Holders.InstanceHolder0303.Invoke(this.RichTextInput68);
                    Holders.RadioCheckBoxCheckedSetter.SetChecked(this.DocumentSignature.isFinishedCheckBox,
                        Holders.EmbeddedData.ReadInt32(55368) != 0);
                }
                else if (Holders.InstanceHolder0773.Invoke())
                {
                    Holders.MessageBoxDisplay.ShowMessage(Holders.StringPool.ReadPackedString(232602),
                        Holders.StringPool.ReadPackedString(232954), Holders.OkButtonSet.GetButtons(),
                        (SynMessageBoxIcons)Holders.EmbeddedData.ReadInt32(55372));
                }
            }

            // Runs after either branch, whether or not text was filled.
            Holders.InstanceHolder1388.Invoke(this, Holders.EmbeddedData.ReadInt32(55376) != 0);
            // Raised last, after the page call above, on every refresh regardless of which branch
            // ran or whether text was filled.
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        private void ZMRefreshButton_RefreshClicked_Debitoren(object sender, EventArgs e)
        {
            // The branch taken depends only on whether this embedded value equals the one compared
            // at the top of UpdatePage.
            this.UpdatePage((RefreshSource)Holders.EmbeddedData.ReadInt32(55384));
        }

        private void ZMRefreshButton_OnRefreshClicked_Kreditoren(object sender, EventArgs e)
        {
            this.UpdatePage((RefreshSource)Holders.EmbeddedData.ReadInt32(55388));
        }
    }
}
