/*
 * Lists the keywords (tags) of the current Jahresabschluss as one flat list in which each keyword
 * is followed by the documents its attachments belong to and by those attachments. On page
 * initialisation the owned DocumentLoader reads tags and documents from the database, fills
 * Results, and only then becomes the DataContext.
 */
using LinqToDB;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Holders;

using GarlaLio;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;


namespace GarlaLio.Documents.Reports.AuflistungSchlagworte
{
    // <summary>
    // Interaction logic for AuflistungSchlagworte.xaml
    // </summary>
    public partial class AuflistungSchlagworte : WpBasicPageWrapper
    {
        private readonly DocumentLoader context = new DocumentLoader();

        public AuflistungSchlagworte()
        {
            InitializeComponent();
        }


        public override void InitPage()
        {
            base.InitPage();

            // Loading runs before DataContext is set, and it clears the lists first, so repeated
            // InitPage calls rebuild them rather than append.
            context.LoadDocuments();

            DataContext = context;
        }
    }
}

namespace Holders
{
    internal class DocumentLoader : GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente.AuflistungDerDateianhangsDokumenteViewModel
    {
        // The rows the page lists: keywords, their documents and attachments.
        public System.Collections.ObjectModel.ObservableCollection<object> Results { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
        public System.Collections.ObjectModel.ObservableCollection<object> DocumentResults { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
        public System.Collections.ObjectModel.ObservableCollection<object> MissingResults { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();

        public void LoadDocuments()
        {
            // This method fills only Results; the other two collections are just emptied here.
            Results.Clear();
            DocumentResults.Clear();
            MissingResults.Clear();

            using WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            // Tags come ordered by title with their attachments eagerly loaded, so the loops below
            // need no further queries.
            List<Tag> tags = db.Tags.LoadWith(x => x.Attachments).Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).OrderBy(x => x.Title).ToList();
            // All documents of the same Jahresabschluss are fetched once and searched in memory
            // for each attachment.
            List<WpDocument> defaultDocuments = db.WpDocuments
                                                  .LoadWith(x => x.WpDefaultDocument)
                                                  .Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id)
                                                  .ToList();

            foreach (Tag tag in tags)
            {
                // Created per tag, so a document heading appears once within a tag but repeats
                // under each tag that references it. Example: tag A with attachments x1 and x2 of
                // document D yields A, D, x1, x2.
                List<Guid> handledTags = new List<Guid>();

                Results.Add(
                            new LeafNodeViewModel
                            {
                                Title = tag.Title
                            });

                foreach (Attachment attachment in tag.Attachments)
                {
                    if (!handledTags.Contains(attachment.WpDocumentId.Value))
                    {
                        WpDocument wpDocument = defaultDocuments.FirstOrDefault(x => x.Id == attachment.WpDocumentId.Value);

                        if (wpDocument != null)
                        {
                            Results.Add(
                                        new DocumentNodeViewModel
                                        {
                                            Title = wpDocument.UserdefinedNameOrDefault,
                                            WpDocument = wpDocument,
                                        });
                        }

                        // The id is recorded even when no document was found, so that lookup is
                        // not repeated for later attachments of the same document.
                        handledTags.Add(attachment.WpDocumentId.Value);
                    }

                    // Each attachment gets its own row, whether or not a document heading was
                    // added.
                    Results.Add(GetAttachmentViewModel(attachment));
                }
            }

            // Every tag adds a heading row, so Results is empty only when there are no tags; a
            // single message row is shown instead.
            if (Results.Count == 0)
            {
                Results.Add(
                            new DocumentNodeViewModel
                            {
                                Title = "Alle vorhandene Schlagworte sind jeweils einem Dokument zugeordnet"
                            });
            }
        }
    }
}
