using System;
using System.Linq;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

#nullable enable

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    // Nothing calls these members; they need PageData, Texts and WpBasicPage.SetTitle, which exist nowhere.
    public partial class EigenschaftenTeilbereichsprueferPage
    {
        public override void SetTitle()
        {
            base.SetTitle();

            // The context is disposed when the method ends; only the first team entry for the
            // current user is read.
            using var dbContext = this.PageData.ResolveDatabaseContext();

            var pruefungsteamMitglied = dbContext.PruefungsTeams.FirstOrDefault(ptm => ptm.WpUserId == this.PageData.CurrentWpUser.WpUserId);

            if(pruefungsteamMitglied is not null)
            {
                // Nothing changes while the title is empty; the Contains check stops the section
                // name from being put in a second time.
                if(!string.IsNullOrEmpty(this.TitleTextBlock.Text))
                {
                    if(!this.TitleTextBlock.Text.Contains(pruefungsteamMitglied.Abschnitt))
                    {
                        this.TitleTextBlock.Text = this.TitleTextBlock.Text.Replace(Texts.Default.EigenschaftenTeilbereichsprueferTitel, pruefungsteamMitglied.Abschnitt);
                    }
                }
            }
        }

    }
}
