using MinoTia; using Holders; using A=System.Windows.Controls; using D=System.Linq; using J=System.Windows.Input; using M=System; using Q=System.Collections.Generic; using Y=System.Windows; using ag=System.Text.StringBuilder; using al=System.Windows.Visibility;

namespace GarlaLio.Documents
{
  public partial class GrundsaetzeOrdnungsmaessigerAbschlusspruefungPage
  {
    /// <summary>
    /// This resolves to the first rule that matches: the explicit KMU standard box, then the
    /// context-specific Firma choices, then the detail answers. It returns null when no rule
    /// decides.
    /// </summary>
    private bool? IsKmuStandard {
      get {
        if (CheckStateReader.IsChecked(KmuStandardCheckBox)) {
          return new bool?(EmbeddedData.ReadInt32(60952) != 0);
        }
        if (GroupModeInactiveCheck.IsKonzernModusInactive(ProgramContext.GetCurrentContext())) {
          if (CheckStateReader.IsChecked(KmuFirmaCheckBox)) {
            if (CheckStateReader.IsChecked(FirmaOptionOne) || CheckStateReader.IsChecked(FirmaOptionThree) || CheckStateReader.IsChecked(FirmaOptionFive)) {
              return new bool?(EmbeddedData.ReadInt32(60956) != 0);
            }
          }
        }
        // Compared with the branch above, this context also accepts GroessenklasseOptionOne and
        // GrundlegendeOptionOne as deciding answers.
        if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext())) {
          if (CheckStateReader.IsChecked(KmuFirmaCheckBox)) {
            if (CheckStateReader.IsChecked(FirmaOptionOne) || CheckStateReader.IsChecked(FirmaOptionThree) || CheckStateReader.IsChecked(FirmaOptionFive) || CheckStateReader.IsChecked(GroessenklasseOptionOne) || CheckStateReader.IsChecked(GrundlegendeOptionOne)) {
              return new bool?(EmbeddedData.ReadInt32(60960) != 0);
            }
          }
        }
        if (RadioCheckBoxScan.AnyChecked(this)) {
          // The first set is every checked box in DetailPanel. The second set is limited to
          // visible groups that pass the tag filter, so hidden groups and excluded tags cannot
          // block the result.
          var rRBs1__ = D.Enumerable.Where<SynRadioCheckBox>(UIHelper.FindLogicalChildren<SynRadioCheckBox>(DetailPanel), rb => CheckStateReader.IsChecked(rb));
          var rGBs2__ = D.Enumerable.ToList<SynGroupBox>(D.Enumerable.Where<SynGroupBox>(UIHelper.FindLogicalChildren<SynGroupBox>(DetailPanel), gb => {
            if (VisibleCheck.IsVisible(gb)) {
              if (!object.Equals(StringPool.ReadPackedString(543085), TagReader.GetTag(gb))) {
                if (!object.Equals(StringPool.ReadPackedString(543122), TagReader.GetTag(gb))) {
                  if (!object.Equals(StringPool.ReadPackedString(543155), TagReader.GetTag(gb))) {
                    if (!object.Equals(StringPool.ReadPackedString(543188), TagReader.GetTag(gb))) {
                      return (object.Equals(StringPool.ReadPackedString(543229), TagReader.GetTag(gb)) ? 1 : 0) == EmbeddedData.ReadInt32(125604);
                    }
                  }
                }
              }
            }
            return EmbeddedData.ReadInt32(125608) != 0;
          }));
          var rRBs2__ = PartHost.CreateList();
          var rGBEnumerator__ = ListEnumeratorFactory.GetEnumerator(rGBs2__);
          try {
            while (ListEnumeratorStepper.MoveNext(ref rGBEnumerator__)) {
              var rGB2__ = CyvaTec.GetCurrent(ref rGBEnumerator__);
              ListRangeAdder.AddRange(rRBs2__, D.Enumerable.Where<SynRadioCheckBox>(UIHelper.FindLogicalChildren<SynRadioCheckBox>(rGB2__), rb => CheckStateReader.IsChecked(rb)));
            }
          } finally {
            rGBEnumerator__.Dispose();
          }
          // All() is true on an empty sequence. A panel with nothing checked therefore satisfies
          // this test.
          if (D.Enumerable.All<SynRadioCheckBox>(rRBs1__, rb => InstanceHolder13012.Evaluate(rb))) {
            return new bool?(EmbeddedData.ReadInt32(60964) != 0);
          }
          if (D.Enumerable.All<SynRadioCheckBox>(rRBs2__, rb => InstanceHolder13012.Evaluate(rb))) {
            return new bool?(EmbeddedData.ReadInt32(60968) != 0);
          }
          // Reading this property also changes ResultStatementBox visibility as a side effect.
          if (CheckStateReader.IsChecked(ResultStatementYes) || CheckStateReader.IsChecked(ResultStatementNo)) {
            VisibilitySetter.SetVisibility(ResultStatementBox, (al)EmbeddedData.ReadInt32(60972));
            return new bool?(CheckStateReader.IsChecked(ResultStatementYes));
          }
        }
        bool? bResult__ = null;
        NullableBoolResetter.ResetNullableBool(ref bResult__);
        return bResult__;
      }
    }
  }
}
