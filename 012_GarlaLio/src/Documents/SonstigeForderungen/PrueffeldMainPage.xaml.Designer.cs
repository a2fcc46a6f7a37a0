namespace GarlaLio.Documents.SonstigeForderungen {
    using System;
    
    
    /// <summary>
    /// PrueffeldMainPage
    /// </summary>
    public partial class PrueffeldMainPage : GarlaLio.Documents.PrueffeldMainBasicPage {
    }
}
