using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Commands;
using GarlaLio.Extensions;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    // Members nothing calls (grep src/, XAML too); they need names that exist nowhere. Kept out of the build.
    public partial class CategoryViewModel
    {
        private static int _maxUserDefined = Holders.EmbeddedData.ReadInt32(81008);
        private static int _maxUserDefinedGuV = Holders.EmbeddedData.ReadInt32(81012);
        private void WpDocDefinitionChange(object sender, double oldvalue, double newvalue)
        {
            base.RaisePropertyChanged(()=>Values.TotalCostMinimum);

        }
        private int GetMaximumLevel()
        {
            return GetMaximumLevel(this);
        }
        public DelegateCommand Delete
        {
            get
            {
                if (_deleteCommand == null)
                {

                    _deleteCommand = new DelegateCommand(()=>
                    {
                        var removeItem = (this as WpDocTreeItem).Root.FindIn(this, true);
                    });
                }
                return _deleteCommand;
            }
        }
        protected void OnAddJobSilently()
        {
            this.AddJobItem();
        }

        protected void OnAddCategory()
        {
            OnAddCategory(Holders.EmbeddedData.ReadInt32(80888) != 0);
        }
        protected void OnAddCategory(bool isPreheader)
        {
            // Categories are only added while the deepest level stays below the fixed maximum;
            // otherwise the user gets a message box and the tree is left unchanged.
            if (GetMaximumLevel() < _maxUserDefined)
            {

                // A new category goes in before the first matching child, or else before the first
                // child marked IsEnd, so it lands ahead of that entry.
                ITreeItem afterGuVitem = Children.OfType<WpDocTreeItem>().FirstOrDefault(f => f.Guid == WpDefaultDocumentGuid.SonderpostenBilanz);
                if (afterGuVitem == null)
                {
                    afterGuVitem = Children.FirstOrDefault(f => f.IsEnd?true:false);
                }
                
                // When neither anchor child exists, position 20 is passed to CreateCategory as the
                // fixed fallback index.
                var position = afterGuVitem == null ? 20 : Children.IndexOf(afterGuVitem);

                // A virtual node hands the new category to its parent category; if that parent is
                // not a CategoryViewModel, nothing is created.
                var parent = (IsVirtual ? Parent.CastOrDefault<CategoryViewModel>() : this);
                if (parent != null)
                {
                    CategoryViewModel current;
                    if (isPreheader)
                    {
                        // For a preheader, only the first name string is given and the second
                        // argument stays null.
                        current = Root.CreateCategory(parent, Holders.StringPool.ReadPackedString(357731), null, position).CastOrDefault<CategoryViewModel>();
                    }
                    else
                    {
                        current = Root.CreateCategory(parent, Holders.StringPool.ReadPackedString(357762), Holders.StringPool.ReadPackedString(357731), position).CastOrDefault<CategoryViewModel>();
                    }

                    // The new category and each job row it already holds are added to the
                    // repository, so they are saved together with the document.
                    _uok.AddEntity(current);
                    foreach (var item in current.Children.OfType<JobItemViewModel>())
                    {
                        _uok.AddEntity(item);
                    }

                    // Undelete runs only after the category and its job rows are registered with
                    // the repository.
                    current.Undelete();

                }
            }
            else
            {
                SynMessageBox.Show("Der Speicher wurde wegen Maximalanzahl freier Kategorien überschritten!", Holders.StringPool.ReadPackedString(357678), Application.Current.MainWindow, (SynMessageBoxIcons)Holders.EmbeddedData.ReadInt32(80896));
            }

            // The change notification is raised on every path, including the rejected one.
            this.OnPropertyChanged(this, new EventArgs());
        }


        public ICommand AddCategory
        {
            get
            {
                if (_addCategory == null)
                {
                    _addCategory = new DelegateCommand(OnAddCategory);
                }
                return _addCategory;
            }
        }
        public bool IsCategoryRenameble
        {
            get
            {
                // Renaming is allowed only for nodes outside HeaderList that are not cost centers;
                // a project node can be renamed only when it sits directly under the root
                // document.
                if (!HeaderList.Contains(Guid))
                {
                    if (!IsCostCenter)
                    {
                        if (IsProject)
                        {
                            return this.CastOrDefault<WpDocTreeItem>().Parent as WpDocument == Root;
                        }
                        else
                        {
                            return true;
                        }
                    }

                }
                return false;
            }
        }

        public bool CanBeDeleted
        {
            // Only a node with the UserDefined guid can be deleted.
            get { return this.Guid == WpDefaultDocumentGuid.UserDefined; }
        }
        public double TotalEstimatedHours
        {
            get
            {
                double estimationTotal = 0.0;
                // This loop reads _teamMemberTimes without a null check, unlike
                // HasTeamMemberTimes.
                foreach (TeamMemberTimeViewModel teamMemberTime in _teamMemberTimes)
                {
                    estimationTotal += teamMemberTime.EstimationTotal;
                }
                return estimationTotal;
            }
        }

        public void UpdateNewJobItems()
        {
            // Nodes without working item children get no job rows added.
            if (!HasWorkingItemChildren())
            {
                return;
            }
            List<JobItemViewModel> vms = GetEmptyNewJobItems();
            // With no empty row present, a fresh one is added; otherwise the existing empty rows
            // are passed back to AddJobItem, with true only for the first.
            if (vms.Count == 0)
            {
                this.AddJobItem();
            }
            else
            {
                // The index steps by two, so only every second empty row is passed on: with five
                // empty rows, indices 0, 2 and 4 are used.
                for (int i = 0; i < vms.Count; i += 2)
                {
                    var item = this.AddJobItem(vms[i],i==0);
                }
            }
            // The ToList copy lets the loop run even if a change handler alters Children during
            // the pass.
            foreach (JobItemViewModel jobItem in Children.OfType<JobItemViewModel>().ToList())
            {
                jobItem.OnPropertyChanged(jobItem);
            }
        }
        public List<JobItemViewModel> GetEmptyNewJobItems()
        {
            List<JobItemViewModel> vms = new List<JobItemViewModel>();
            // Children is copied first, so changes to the tree during the scan do not affect which
            // rows are checked.
            foreach (ITreeItem item in this.Children.ToList())
            {
                if (item.CastOrDefault<JobItemViewModel>() != null)
                {
                    JobItemViewModel jobitem = item.Cast<JobItemViewModel>();
                    if (jobitem.IsEmpty)
                    {
                        vms.Add(jobitem);
                    }
                }
            }
            return vms;
        }

        public CategoryViewModel GetParentCategory()
        {
            return Parent.CastOrDefault<CategoryViewModel>();
        }
        public WpDocument GetNonVirtualDocument()
        {
            // A virtual node has no document of its own, so the parent's model is returned
            // instead.
            if (IsVirtual)
            {
                return Parent.Cast<WpDocTreeItem>().Model;
            }
            return Model;
        }

        public double CategoryNameColumnWidth
        {
            get
            {
                if (IsPreCostObject())
                {
                    return 440;
                }
                else
                {
                    return 200;
                }
            }
        }
        private void AddCategoryItem()
        {
            OnAddCategory(false);
        }
    }
}
