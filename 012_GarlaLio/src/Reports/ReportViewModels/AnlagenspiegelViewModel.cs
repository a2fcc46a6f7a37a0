/*
 * Builds a report on top of BilanzViewModel, rooted at the MenuV default document. GenerateReport
 * clears DavonVermerke and then adds regular positions for each top-level document in
 * DocumentDictionary, one document per call, each starting at column 1 and row index 1.
 * CheckReport marks every generated report as valid without checking anything.
 */
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using ReportGenerator.ReportViewModels;
using GarlaLio.Commands;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    using Constants = GarlaLio.Interface.Constants;
    using VirtualMappingType = GarlaLio.Models.Entities.VirtualMappingType;
    internal sealed partial class AnlagenspiegelViewModel : BilanzViewModel
    {


        // **************************************************************************************************
        public AnlagenspiegelViewModel(Jahresabschluss jap) : base(jap)
        {
        }
        // **************************************************************************************************

        protected override void GenerateReport()
        {
            // A new list on each generation, so entries from an earlier run are not carried over.
            DavonVermerke = new List<WpDocument>();

            // Only the keys are used, and ToList takes a copy of them before the loop starts.
            var level1Docs = DocumentDictionary.Select(dd => dd.Key).ToList();
            foreach (var level1Doc in level1Docs)
            {
                AddRegularPositions(currentColumn: 1, rowIndex: 1, wpDocuments: new List<WpDocument> { level1Doc });
            }
        }

        protected override void SetRootGuid()
        {
            RootGuid = Constants.WpDefaultDocumentGuid.MenuV;
        }

        public override void CheckReport()
        {
            ReportIsValid = true;
        }
    }
}
