/*
 * Three sealed classes each hold one static field, giving shared process-wide access to a template
 * config, a report page and a shareholder list.
 */
namespace Holders {

internal sealed class TemplateConfigHolder {
    
    /// <summary>
    /// Like the other holder fields, this is null until some code assigns it.
    /// </summary>
    internal static GarlaLio.Models.Entities.TemplateConfig TemplateConfig;
}

internal sealed class BerichtskritikPageHolder {
    
    internal static GarlaLio.Documents.Berichtskritik.BerichtskritikPage BerichtskritikPage;
}

internal sealed class ShareHolderListHolder {
    
    internal static System.Collections.ObjectModel.ObservableCollection<GarlaLio.Models.Entities.ShareHolder> ShareHolders;
}
}
