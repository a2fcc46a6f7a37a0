namespace GarlaLio.Reports
{
   /// <summary>
   /// Strike-through depends only on Spalte1Text containing "&lt;/STRIKE&gt;"; Spalte1Text must not
   /// be null when IstDurchgestrichen is read.
   /// </summary>
   public  class Zeile_Sollvorgaben : Zeile_Reports
   {
      #region Properties...
      /// <summary>
      /// Der Text der 1ten Spalte
      /// </summary>
      public string Spalte1Text { get; set; }
      /// <summary>
      /// Der Text der 2ten Spalte
      /// </summary>
      public string Spalte2Text { get; set; }
      /// <summary>
      /// Wenn wahr, dann soll der Text der Zeile durchgestrichen dargestellt werden
      /// </summary>
      public bool IstDurchgestrichen { get { return Spalte1Text.Contains(@"</STRIKE>"); } }
      #endregion
   }
}
