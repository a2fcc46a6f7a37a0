namespace GarlaLio.Documents.SonstigeForderungen {
    using System;
    
    
    /// <summary>
    /// KontrollRisikoPage
    /// </summary>
    public partial class KontrollRisikoPage : GarlaLio.Documents.KontrollRisikoBasicPage {
    }
}
