using System;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    // Nothing calls these members; they need WpBasicPage.SetTitle, ContextInstance, WPStatic,
    // WpSoftDatabase.Connect and ZusammenfassenderBerichtWesentlicherMaengel, which exist nowhere.
    public partial class AnleitungTeilbereichsprueferPage
    {
        public override void SetTitle()
        {
            ZusammenfassenderBerichtWesentlicherMaengel();
            using (var db = WpSoftDatabase.Connect(ContextInstance.Context))
            {
                // Finds the entry for the current employee in the current Beteiligung. If there is
                // none, the header text stays unchanged.
                var myPruefungsTeamMitglied = db.PruefungsTeamMitgliedes.FirstOrDefault(
                    member =>
                        member.MitarbeiterID == WPStatic.MitarbeiterId &&
                        member.BeteiligungId == ContextInstance.Context.Beteiligung.ID);
                if (myPruefungsTeamMitglied != null)
                {
                    // Only appends when the header already has text, so the reference is never the
                    // only content.
                    if (!string.IsNullOrEmpty(this.StatusTextBlock.Text))
                    {
                        // The Contains check keeps the reference from being appended again each
                        // time SetTitle runs.
                        if (!this.StatusTextBlock.Text.Contains(myPruefungsTeamMitglied.TeilbereichsprueferAbschlChrono))
                        {
                            this.StatusTextBlock.Text += Environment.NewLine + "(Abschl. " + myPruefungsTeamMitglied.TeilbereichsprueferAbschlChrono;
                        }
                    }
                }
            }
        }

    }
}
