using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GongSolutions.Wpf.DragDrop;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    // Nothing calls these members (no view binds the add commands); they need WpDocument.BookmarkName,
    // WpDocument.LinkId and WpDocument.SetPropertyValue, which exist nowhere.
    public partial class AuswirkungenViewModel<T>
    {
        private RelayCommand<T> _addMainPositionCommand;
        private RelayCommand<T> _addMainPositionWoCommand;
        private RelayCommand<T> _addPositionCommand;

        public RelayCommand<T> AddMainPositionCommand => _addMainPositionCommand ?? (_addMainPositionCommand = new RelayCommand<T>(
            x =>
            {
                var viewModel = CreateAuswirkungenViewModel(x, AuswirkungenConstants.DefaultNewMainPositionHeader,
                    AuswirkungenConstants.DefaultNewMainpositionId);
                x.Items.Add(viewModel);
            }));

        public RelayCommand<T> AddMainPositionWoCommand => _addMainPositionWoCommand ?? (_addMainPositionWoCommand = new RelayCommand<T>(
            x =>
            {
                var viewModel = CreateAuswirkungenViewModel(x, AuswirkungenConstants.DefaultNewMainPositionWoHeader,
                    null);
                x.Items.Add(viewModel);
            }));

        public RelayCommand<T> AddPositionCommand => _addPositionCommand ?? (_addPositionCommand = new RelayCommand<T>(
            x =>
            {
                var viewModel = CreateAuswirkungenViewModel(x, AuswirkungenConstants.DefaultNewPositionHeader,
                    null);
                x.Items.Add(viewModel);
            }));
        private T CreateAuswirkungenViewModel(T parent, string generalInfoHeader, string customInfoHeader = null)
        {
            // Level 0 only occurs on the tree roots built in LoadTrees, so a position added
            // directly under a root is stored at level Zwo.
            var level = (int) parent.WpDocument.Level;
            if (level == 0)
            {
                level = (int) Document2Level.Zwo;
            }

            var awWpDocument = new WpDocument();
            awWpDocument.SetPropertyValue(generalInfoHeader);
            awWpDocument.DefinitionId = WpDefaultDocumentGuid.UserDefined;
            awWpDocument.ParentId = parent.WpDocument.Id;
            awWpDocument.BookmarkName = parent.WpDocument.BookmarkName;
            awWpDocument.Level = level;
            // DefaultIfEmpty makes an empty child list yield 0, so the first new position gets
            // SortOrder 1; with children at 1, 2 and 5 the next gets 6. Positions that were
            // deleted but are still held elsewhere do not count.
            awWpDocument.SortOrder = parent.Items.Select(x => x.WpDocument.SortOrder).DefaultIfEmpty().Max() + 1;
            awWpDocument.LinkId = parent.WpDocument.LinkId;

            var awMainVm = new T {WpDocument = awWpDocument, Level = parent.Level + 1};

            if (!string.IsNullOrEmpty(customInfoHeader))
            {
                var awDetailWpDocument = new WpDocument();
                awDetailWpDocument.SetPropertyValue(customInfoHeader);
                awDetailWpDocument.DefinitionId = WpDefaultDocumentGuid.UserDefined;
                // ParentId comes from the new, still unsaved main document, so the detail row must
                // be saved with it; SavePage reaches both because the detail view model sits in
                // the main item's Items.
                awDetailWpDocument.ParentId = awWpDocument.Id;
                awDetailWpDocument.BookmarkName = parent.WpDocument.BookmarkName;
                awDetailWpDocument.Level = level;
                awDetailWpDocument.SortOrder = 1;
                awDetailWpDocument.LinkId = parent.WpDocument.LinkId;

                var awDetailVm = new T {WpDocument = awDetailWpDocument, Level = parent.Level + 2};
                awMainVm.Items = new ObservableCollection<AuswirkungenItemViewModel> {awDetailVm};
            }

            return awMainVm;
        }
    }
}
