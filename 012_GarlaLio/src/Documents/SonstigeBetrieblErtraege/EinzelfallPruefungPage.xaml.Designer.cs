namespace GarlaLio.Documents.SonstigeBetrieblErtraege {
    using System;
    
    
    /// <summary>
    /// EinzelfallPruefungPage
    /// </summary>
    public partial class EinzelfallPruefungPage : GarlaLio.Documents.EinzelfallPruefungBasicPage {
    }
}
