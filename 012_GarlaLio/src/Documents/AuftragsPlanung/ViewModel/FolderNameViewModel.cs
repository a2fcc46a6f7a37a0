/*
 * Exposes an editable folder number for a tree node. The number is stored on the folder the
 * repository returns for the document, or on the document's prefix numbering when that folder is
 * null. Setting it raises a change notification and, for category nodes, renumbers each job child
 * from the category's folder name.
 */
using System;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
	public class FolderNameViewModel : ViewModelBase
	{
		public FolderNameViewModel(AuftragsPlanungRepository repository, TreeViewModelBase container, WpDocument document)
		{
			folder = repository.GetFolder(document);
			this.container = container;
			this.document = document;
		}

		public void UpdateFolderName(CategoryViewModel parent)
		{
			var parentFolderName = parent.Folder;
			if (!parent.HasFolderName || parentFolderName == null)
			{
				return;
			}
			// Only JobItemViewModel children take numbers, so for parent folder "3" with children
			// job, other and job, the two jobs become "3.1" and "3.2".
			int counter = 1;
			foreach (var child in parent.Children)
			{
				if (child is JobItemViewModel)
				{
					var job = child as JobItemViewModel;
					job.Folder.FolderName = parentFolderName.FolderName + "." + counter++;
				}
			}
		}

		private readonly WpDocument document;
		private readonly TreeViewModelBase container;
		private readonly WpFolder folder;

		private CategoryViewModel Parent
		{
			get { return container.Parent as CategoryViewModel; }
		}

		public String ParentFolderName
		{
			get
			{
				string folderName = FolderName;
				// Keeps the text before the last dot, so "2.4.1" gives "2.4"; a name with no dot
				// gives "".
				int index = folderName.LastIndexOf('.');
				if (index >= 0)
				{
					return folderName.Substring(0, index);
				}
				return "";
			}
		}

		public string FolderName
		{
			get
			{
				if (folder == null)
				{
					// If a category has no stored prefix yet and its first child is a job, the
					// prefix is taken from that job folder's parent part and saved on the
					// document.
					if (string.IsNullOrEmpty(document.PrefixFolderNumbering) && container is CategoryViewModel)
					{
						var parent = container as CategoryViewModel;
						var firstChild = parent.Children.FirstOrDefault();
						if (firstChild != null && firstChild is JobItemViewModel)
						{
							document.PrefixFolderNumbering = (firstChild as JobItemViewModel).Folder.ParentFolderName;
						}
					}
					return document.PrefixFolderNumbering;
				}
				return folder.FolderNumbering;
			}
			set
			{
				if (folder == null)
				{
					document.PrefixFolderNumbering = value;
				}
				else
				{
					folder.FolderNumbering = value;

					if (!string.IsNullOrEmpty(document.FolderName) && document.FolderName.Length > 3)
					{
						// Keeps the first three characters and replaces the rest with the new
						// number, so "ABC1.2" set to "1.3" becomes "ABC1.3".
						document.FolderName = document.FolderName.Substring(0, 3) + value;
					}
				}
				OnPropertyChanged("FolderName");
				if (container is CategoryViewModel)
				{
					UpdateFolderName(container as CategoryViewModel);
				}
			}
		}
	}
}
