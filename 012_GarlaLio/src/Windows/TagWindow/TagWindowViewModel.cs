/*
 * Lets the user edit which tags are attached to one attachment, and the tag list of the current
 * Jahresabschluss. Creating and deleting tags only change the in-memory list of CheckableEntity
 * wrappers. Save then brings the database in line with that list in one pass and closes the
 * window. Each query scopes tags by WpSingleton's CurrentJahresabschluss Id, read again every time
 * rather than cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LinqToDB;
using GarlaLio.Commands;
using GarlaLio.Models.Entities;
using GarlaLio.Konzern.Windows;
using GarlaLio.Models;

namespace GarlaLio.Windows.TagWindow
{
    public partial class TagWindowViewModel : SelectorWindowViewModel
    {
        /// <summary>
        /// The base class gets an empty collection, which LoadTags then fills. Attachment must be
        /// set first, because Save matches link rows by Attachment.Id.
        /// </summary>
        public TagWindowViewModel(Attachment attachment, Action closeAction) : base(new ObservableCollection<CheckableEntity>(), closeAction)
        {
            Attachment = attachment;
            LoadTags();
        }

        public Attachment Attachment { get; set; }

        public string NewTag { get; set; }

        private DelegateCommand _createTagCommand;
        /// <summary>
        /// The command is built on first access and the same instance is returned afterwards.
        /// </summary>
        public DelegateCommand CreateTagCommand => _createTagCommand ?? (_createTagCommand = new DelegateCommand(CreateTag));
        private void CreateTag()
        {
            // Blank or whitespace-only input does nothing and leaves NewTag as typed.
            if (!string.IsNullOrWhiteSpace(NewTag))
            {
                using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    // The title is trimmed before comparing, so "  Urgent " is matched as "Urgent"
                    // against tags of the current Jahresabschluss only.
                    Tag tag = db.Tags.Where(c => c.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && NewTag.Trim().Equals(c.Title)).FirstOrDefault();
                    // A new tag is only added to the list here; it is written to the database when
                    // Save runs. If a tag with that title already exists, the list is left
                    // unchanged.
                    if (tag == null)
                    {
                        Tag newTag = new Tag();
                        newTag.Title = NewTag.Trim();
                        newTag.JahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
                        tag = newTag;
                        this.CheckableEntities.Add(new CheckableEntity(newTag, nameof(Tag.Title)));
                    }
                }

                // The property change must be raised by hand so the bound input box clears.
                NewTag = "";
                OnPropertyChanged("NewTag");
            }
        }

        private DelegateCommand<CheckableEntity> _deleteTagCommand;
        public DelegateCommand<CheckableEntity> DeleteTagCommand => _deleteTagCommand ?? (_deleteTagCommand = new DelegateCommand<CheckableEntity>(DeleteTag));
        private void DeleteTag(CheckableEntity entity)
        {
            if (entity != null)
            {
                // Only the list changes here; Save later deletes the tag and all its links because
                // it no longer appears in the list.
                CheckableEntities.Remove(entity);
            }
        }

        private DelegateCommand _saveCommand;
        public DelegateCommand SaveCommand => _saveCommand ?? (_saveCommand = new DelegateCommand(Save));
        private void Save()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // This snapshot is taken before any inserts, so it holds only tags already stored
                // when Save began.
                var existingTags = db.Tags.Where(c => c.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();

                foreach(var checkableTag in this.CheckableEntities)
                {
                    var tag = checkableTag.Entity as Tag;

                    if (tag != null)
                    {
                        // A tag whose Id is not in the snapshot counts as new and is inserted.
                        if (!existingTags.Any(c => c.Id == tag.Id))
                        {
                            db.Insert(tag);
                        }

                        var existingTag2Attachment = db.Tag2Attachments.Where(c => c.TagId == tag.Id && c.AttachmentId == this.Attachment.Id).FirstOrDefault();
                        // IsChecked is compared with true, so a null state is handled like
                        // unchecked and removes the link.
                        if(checkableTag.IsChecked == true)
                        {
                            if (existingTag2Attachment == null)
                            {
                                db.Insert(new Tag2Attachment() { TagId = tag.Id, AttachmentId = this.Attachment.Id });
                            }
                        }
                        else
                        {
                            if (existingTag2Attachment != null)
                            {
                                db.Delete(existingTag2Attachment);
                            }
                        }
                    }
                }

                // Each stored tag missing from the list was deleted by the user.
                foreach(var existingTag in existingTags)
                {
                    if (!this.CheckableEntities.Any(c => c.Entity.Id == existingTag.Id))
                    {
                        // Its link rows for every attachment, not just this one, are deleted
                        // before the tag itself, so no link remains that points at a removed tag.
                        foreach(var tag2Attachment in db.Tag2Attachments.Where(c => c.TagId == existingTag.Id).ToList())
                        {
                            db.Delete(tag2Attachment);
                        }

                        db.Delete(existingTag);
                    }
                }

                db.SaveChanges();
            }

            // The window closes only after the database context has been disposed.
            this.Close();
        }
    }
}
