/*
 * Builds, when constructed, the list of printable form documents for the current annual closing.
 * The constructor opens a database for the closing's balance-type country, reads that closing's
 * formal fields and loads the document tree. It then walks the tree with ConstructTreeItemHandler,
 * which collects the qualifying leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;

namespace GarlaLio.Reports {

    /// <summary>
    /// Sammlung des Abschlusses Formulare
    /// </summary>
    public class WpDocumentList {

        /// <summary>
        /// Liste der Formularinstanzen im Abschluss
        /// </summary>
        public readonly List<WpDocument> AllPrintableDocuments;

        private readonly IEnumerable<WpFormalfeld> _wpFormalfelder;
        private readonly WpDocumentsTree _wpDocumentsTree;

        /// <summary>
        /// Wp Standardkonstruktor
        /// </summary>
        public WpDocumentList() {

            // Created before the tree walk, because the handler adds documents to it during
            // Construct.
            AllPrintableDocuments = new List<WpDocument>();
            using (var wpSoftDb = new WpSoftDatabase(WpRepositoryFactory.Instance.CurrentJahresabschluss.WpBilanztyp.Country)) {

                var standardformalfelder = wpSoftDb.WpFormalfelders;
                // ToList runs the filter once, so every handler call checks against the same field
                // list.
                _wpFormalfelder = standardformalfelder.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();
                _wpDocumentsTree = new WpDocumentsTree();
                // The tree has to be loaded before Construct can walk it.
                WpDocument.LoadTreeForAll(_wpDocumentsTree, wpSoftDb);
                _wpDocumentsTree.Construct(ConstructTreeItemHandler);
            }
        }

        private void ConstructTreeItemHandler(WpDocument document, int rootID, int leaveID, bool isLeave) {

            // Only leaves are added, and only if they are enabled, have at least one version, have
            // a file name and are printable for the closing's formal fields. rootID and leaveID
            // are not read here.
            if (isLeave) {
                if (document.Enabled) {
                    if (document.WpDocumentVersions.Any()) {
                        if (!String.IsNullOrEmpty(document.FileName)) {
                            var printable = document.IsPrintableByJahresabschluss(_wpFormalfelder);
                            if (printable) {
                                AllPrintableDocuments.Add(document);
                            }
                        }
                    }
                }
            }
        }               
    }
}
