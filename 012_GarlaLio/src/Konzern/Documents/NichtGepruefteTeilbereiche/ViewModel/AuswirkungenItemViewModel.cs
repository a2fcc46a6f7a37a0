/*
 * Abstract base for tree-shaped view-model items that each wrap a WpDocument and hold child items,
 * a level, a position and a dirty flag. Name and Position are passed through to the wrapped
 * document, so WpDocument must be assigned before either is read or set, and before IsDeletable is
 * read. Root and sub-position status come from the digit count of Position.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Konzern;
using GarlaLio.Konzern.Documents;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel;

public abstract class AuswirkungenItemViewModel : ViewModelBase
{
    private ObservableCollection<AuswirkungenItemViewModel> _children = new();
    private bool _isDirty;
    private WpDocument _wpDocument;
    private int _position;
    private int _level;

    protected AuswirkungenItemViewModel() 
    {

    }

    public abstract System.Collections.Generic.Dictionary<string, string> PrintableColumns { get; set; }

    /// <summary>
    /// Counts the keys of the column map that each subclass supplies.
    /// </summary>
    public int ColumnCount => PrintableColumns.Keys.Count;

    public ObservableCollection<AuswirkungenItemViewModel> Children { get => _children; set => _children = value; }
    public bool IsDirty { get => _isDirty; set => _isDirty = value; }
    public WpDocument WpDocument { get => _wpDocument; set => _wpDocument = value; }
    public int Position
    {
        get => _position;

        set
        {
            // An unchanged value skips the document write, the notification and the dirty flag.
            if (_position == value) return;
            _position = value;
            WpDocument.Position = value;
            RaisePropertyChanged(() => Position);
            IsDirty = true;
        }
    }

    public bool HasChildren => Children is not null && Children.Any() == true;

    public bool IsRoot => (Position == 0) || !IsSubPosition;
    /// <summary>
    /// Position is an int, so a value of three or more characters counts as a sub-position: 105
    /// does, while 12 does not, so IsRoot holds for 0 through 99.
    /// </summary>
    public bool IsSubPosition => ((Position.ToString().Length > 2)) || Position.ToString().Contains(".");

    /// <summary>
    /// Only user-defined entries (default document UserDefined) may be deleted.
    /// </summary>
    public bool IsDeletable => WpDocument.WpDefaultDocumentId == WpDefaultDocumentGuid.UserDefined;

    public int Level { get => _level; set => _level = value; }

    /// <summary>The header shown for the item (set on the balance-sheet root and by editing); a plain value.</summary>
    public string Header { get; set; }

    public override string ToString()
    {
        return Name;
    }

    public string Name
    {
        get => WpDocument.Name;
        set
        {
            // Unlike Position, a name change notifies but leaves IsDirty unchanged.
            if (value != WpDocument.Name)
            {
                WpDocument.Name = value;
                RaisePropertyChanged(() => Name);
            }
        }
    }
}
