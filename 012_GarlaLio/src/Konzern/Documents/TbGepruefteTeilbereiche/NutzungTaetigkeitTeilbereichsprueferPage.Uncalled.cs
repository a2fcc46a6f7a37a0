namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    using System;
    using System.Linq;

    // Moved verbatim from NutzungTaetigkeitTeilbereichsprueferPage.xaml.cs: nothing calls SetTitle
    // (WpBasicPage has no SetTitle to override), and it needs WpDBContext, DocProps, WpContext and
    // PruefungsTeamMitglied.Name, which exist nowhere.
    public partial class NutzungTaetigkeitTeilbereichsprueferPage
    {
        public override void SetTitle()
        {
            base.SetTitle();
            
            // Revisionsmitarbeiter Titel initialisieren
            var wpContext = WpDBContext.CreateWpSoft();
            try
            {
                teamMitglied = wpContext.PruefungsTeamMitglied
                                          .FirstOrDefault(p => p.Datei_ID == DocProps.DateiThisVersionId && p.Aktiv && p.Benutzer_ID == WpContext.Current.Benutzer.ID);
                
                if (teamMitglied != null)
                {
                    if (!String.IsNullOrEmpty(this.nameTextBlock.Text))
                    {
                        // The EndsWith check keeps repeated SetTitle calls from appending the name
                        // a second time.
                        if (!this.nameTextBlock.Text.EndsWith(teamMitglied.Name))
                            this.nameTextBlock.Text = String.Concat(this.nameTextBlock.Text, "", teamMitglied.Name);
                    }
                }
            }
            finally
            {
                if (wpContext != null)
                    wpContext.Dispose();
            }
        }
    }
}
