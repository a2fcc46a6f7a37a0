using log4net;
using LinqToDB;
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.MVVM.View;

namespace GarlaLio.Documents.AuftragsPlanung.View
{
  public partial class AuftragsPlanungMain
  {
    public bool ApAreAllTasksDone( WpDocumentSignature signature)
    {
      // Passes a fixed 100 to the helper, which alone decides whether the tasks count as done.
      return WpDocumentSignatureHelper.GetWpDocumentSignatureTasksDone(this, signature, 100);
    }
  }
}
