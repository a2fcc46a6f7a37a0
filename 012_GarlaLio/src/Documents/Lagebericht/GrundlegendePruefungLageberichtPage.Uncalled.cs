using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Documents.Helpers;

// Members of GrundlegendePruefungLageberichtPage that nothing calls and that need names existing
// nowhere in this build (PruefungLageberichtRisiken.IsSummarized/IsUberarbeitete/IsUeberpruefte); kept out of the build.
namespace GarlaLio.Documents.Lagebericht
{
    public partial class GrundlegendePruefungLageberichtPage
    {
        public void UpdateDependencyGroups()
        {
            var main = Parent as LageberichtMainPage;
            if (main != null)
            {
                main.visibleDependencyGroups.Clear();
                var RiskControllPart = this.FindLogicalChildren<PruefungLageberichtRisiken>()
                    .Where(l => l.IsVisible);
                foreach (var item in RiskControllPart)
                {
                    // Only risks with a name are stored. Each entry holds the three flags in the
                    // order summarized, reworked, reviewed.
                    var tag = item.Name;
                    if (!string.IsNullOrEmpty(tag))
                    {
                        main.visibleDependencyGroups[tag] = new[]
                        {
                            item.IsSummarized,
                            item.IsUberarbeitete,
                            item.IsUeberpruefte
                        };
                    }
                }
            }
        }
    }
}
