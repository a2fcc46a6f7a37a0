using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;

namespace Holders
{
    internal partial class FolderItem
    {
        public WpDefaultFolder DefaultFolder { get; private set; }
        public WpFolder Folder { get; private set; }
        public WpDocument Document { get; private set; }
        public WpDefaultDocument DDocument { get; private set; }
        public FolderItem Parent { get; private set; }
        public bool IsUserDefined => DDocument != null && DDocument.IsUserDefined;
        /// <summary>
        /// Path reads and writes Folder, so Folder must not be null.
        /// </summary>
        public string Path { get => Folder.FolderNumbering; set => Folder.FolderNumbering = value; }
        public string Title => Folder.FolderName;
        public bool IsUserDefinedDefaultFolder => DefaultFolder.Id == WpDefaultFolderGuid.UserDefined;
        public bool HasContent => DefaultFolder.HasChangeableFolderName;
        public string Preheader { get; private set; }

        private bool isReset;

        private FolderItem(WpDefaultFolder defaultFolder, WpFolder folder, WpDocument document, WpDefaultDocument ddocument, string preheader, bool reset)
        {
            DefaultFolder = defaultFolder;
            Folder = folder;
            Document = document;
            DDocument = ddocument;
            Preheader = preheader;
            isReset = reset;
        }

        /// <summary>
        /// Parcourt l'élément puis ses enfants, triés par ordre, en appliquant l'action à chacun
        /// </summary>
        private static void Traverse(FolderItem item, List<FolderItem> items, Action<FolderItem> action)
        {
            // Children are matched by reference to this item and fixed in a list before the action
            // runs, so the action can change the positions without reordering this pass.
            var children = items.Where(c => c.Parent == item).OrderBy(c => c.DefaultFolder.Position).ToList();
            // The parent is visited before its children, so a parent's Path is set before a
            // child's label is built from it.
            action?.Invoke(item);
            foreach (var child in children)
                Traverse(child, items, action);
        }

        /// <summary>
        /// Attribue la numérotation de l'élément selon sa position parmi ses frères
        /// </summary>
        private static void AssignPath(FolderItem item, int index, bool reset)
        {
            if (item.Parent == null)
            {
                string[] labels = new string[]
                {
                    "", "", "", "", "", "", "", "", "", "", "", "",
                    "", "", "", "", "", "", "", "", "", "", "", "",
                };
                // Every full pass over the 24 labels adds one leading space. For example, index 30
                // gives one space plus the label at position 6.
                var prefix = new string(' ', index / labels.Length);
                item.Path = prefix + labels[index % labels.Length];
                return;
            }

            if (reset)
            {
                // On reset, a child takes its default folder's label and is not numbered.
                item.Path = item.DefaultFolder.FolderNumbering;
                return;
            }

            var parentPath = item.Parent.Path;
            // The index is zero-based, so the first child gets the parent's path plus "1".
            item.Path = parentPath + "" + (index + 1).ToString();
        }
    }
}
