/*
 * Maps one row of the dbo.WpDocuments table through LinqToDB attributes, with every column
 * property storing its value through the inherited SetProperty helper. A parameterless constructor
 * gives fresh rows empty strings and enabled, visible flags. A copy constructor rebuilds a
 * document from an existing one, choosing its Id from either the source or its default document.
 * Two navigation properties join this row to its default document through WpDefaultDocumentId and
 * to account assignments through Id.
 */
using LinqToDB.Mapping;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities;

[Table(Schema = "dbo", Name = "WpDocuments")]                                            
public partial class WpDocument : Entity, IWpTreeItem                                            
{    
    /// <summary>
    /// Logger bound to the declaring type; in the shown code it is used only when copying the Id
    /// fails in the copy constructor.
    /// </summary>
    private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private string name;
    private string shortName;
    private string hint;
    private bool isChecked;
    private bool isEnabled;
    private bool isVisible;
    private bool isJobRelevant;
    private Guid jahresabschlussId;
    private Guid? wpDefaultDocumentId;
    private bool? isJobOptional;
    private double sumUsedHours;
    private string commentForUsedHours;
    private int position;
    private string folderName;
    private Guid? parentWpDocumentId;
    private string prefixFolderNumbering;
    private int mapping;
    private string accountingNumbering;
    private bool isAccountingRelevant;
    private bool isVisibleForAccounting;
    private int virtualMapping;
    private bool hideAccounts;
    private bool isSumDocument;
    private bool isChangeDocument;
    private bool isBookingValuePositive;
    private decimal? fixedSum;
    private bool isRoundingBlocked;
    private string contextId;
    private WpDefaultDocument defaultDocument;
    private List<AccountToWpDocumentAssignment> assignments;
    private string uniqueKey;
    private Jahresabschluss cachedJahresabschluss;
    private WpDocument parentDocument;
    private ObservableCollection<Attachment> attachmentCache;
    private List<WpDocument> childDocuments;
    private WpDocument linkedDocument;
    private WpDocument sourceDocument;
    private bool? assignmentsCache;
    private bool? cachedSumEnabled;
    private List<WpDocumentValue> documentValuesCache;

    /// <summary>
    /// Name, ShortName, Hint and CommentForUsedHours are NotNull columns, so they start as empty
    /// strings rather than null; FolderName and PrefixFolderNumbering are Nullable columns but are
    /// also set empty. IsChecked and IsJobRelevant start false, while IsEnabled and IsVisible start
    /// true.
    /// </summary>
    public WpDocument()
    {
        Name = string.Empty;
        ShortName = string.Empty;
        Hint = string.Empty;
        FolderName = string.Empty;
        PrefixFolderNumbering = string.Empty;
        CommentForUsedHours = string.Empty;
        IsChecked = false;
        IsEnabled = true;
        IsVisible = true;
        IsJobRelevant = false;
    }
    
    /// <summary>
    /// Delegates with setDefaultDocumentInstance true, so the default document reference is copied
    /// along with its key.
    /// </summary>
    public WpDocument(WpDocument _oldDocument) : this(_oldDocument, true) { }

    /// <summary>
    /// JahresabschlussId, Position, ParentWpDocumentId, Assignments and the cached fields are not
    /// copied, so the new instance keeps their defaults (Guid.Empty, 0, null) until the caller sets
    /// them. When setDefaultDocumentInstance is false, WpDefaultDocument stays null here even
    /// though WpDefaultDocumentId is copied.
    /// </summary>
    public WpDocument(WpDocument _oldDocument, bool setDefaultDocumentInstance)
    {
        Name = _oldDocument.Name;
        ShortName = _oldDocument.ShortName;
        Hint = _oldDocument.Hint;
        IsJobRelevant = _oldDocument.IsJobRelevant;
        IsEnabled = _oldDocument.IsEnabled;
        WpDefaultDocumentId = _oldDocument.WpDefaultDocumentId;
        // use prop for this object (must be done, otherwise DefaultWpDocument is null)
        if (setDefaultDocumentInstance)
            WpDefaultDocument = _oldDocument.WpDefaultDocument;
        IsVisible = _oldDocument.IsVisible;
        IsJobOptional = _oldDocument.IsJobOptional;
        IsChecked = _oldDocument.IsChecked;
        // FolderName is not taken from the source; every copy starts with an empty folder name.
        FolderName = string.Empty;
        PrefixFolderNumbering = _oldDocument.PrefixFolderNumbering;
        Mapping = _oldDocument.Mapping;
        // If anything in this block throws, the exception is logged only when error logging is
        // enabled and then swallowed, so construction goes on with Id still at Guid.Empty.
        try
        {
            // WpDefaultDocument here is this instance's property, set just above only when
            // setDefaultDocumentInstance is true. Example: the source has Id Guid.Empty and a
            // default document whose Id is G; the copy gets Id G. With setDefaultDocumentInstance
            // false, the else branch runs and the copy keeps Guid.Empty.
            if (_oldDocument.Id == default && WpDefaultDocument != null)
            {
                Id = WpDefaultDocument.Id;
            }
            else
            {
                Id = _oldDocument.Id;
            }
        }
        catch (Exception ex)
        {
            if (Log.IsErrorEnabled)
                Log.Error("Documents_DocumentMightBeDeleted", ex);
        }

        // These copies come after the try block, so they run even if copying the Id failed.
        SumUsedHours = _oldDocument.SumUsedHours;
        CommentForUsedHours = _oldDocument.CommentForUsedHours;
        IsAccountingRelevant = _oldDocument.IsAccountingRelevant;
        IsVisibleForAccounting = _oldDocument.IsVisibleForAccounting;
        AccountingNumbering = _oldDocument.AccountingNumbering;
        VirtualMapping = _oldDocument.VirtualMapping;
        HideAccounts = _oldDocument.HideAccounts;
        IsSumDocument = _oldDocument.IsSumDocument;
        IsChangeDocument = _oldDocument.IsChangeDocument;
        IsBookingValuePositive = _oldDocument.IsBookingValuePositive;
        FixedSum = _oldDocument.FixedSum;
        IsRoundingBlocked = _oldDocument.IsRoundingBlocked;
        ContextId = _oldDocument.ContextId;
    }

    #region Database Properties

    /// <summary>
    /// Overrides the base Id and stores it in the inherited _id field; it is the primary key and
    /// also the key that Assignments joins on.
    /// </summary>
    [PrimaryKey, NotNull]
    public override Guid Id
    {
        get => _id;
        set { SetProperty(ref _id, value); }
    }
    
    [Column, NotNull]
    public string Name
    {
        get => name;
        set => SetProperty(ref name, value);
    }
    
    [Column, NotNull]
    public string ShortName
    {
        get => shortName;
        set => SetProperty(ref shortName, value);
    }
    
    [Column, NotNull]
    public string Hint
    {
        get => hint;
        set => SetProperty(ref hint, value);
    }
    
    [Column, NotNull]
    public bool IsChecked
    {
        get => isChecked;
        set => SetProperty(ref isChecked, value);
    }
    
    [Column, NotNull]
    public bool IsEnabled {
        get => isEnabled;
        set => SetProperty(ref isEnabled, value);
    }
    
    [Column, NotNull]
    public bool IsVisible
    {
        get => isVisible;
        set => SetProperty(ref isVisible, value);
    }
    [Column, NotNull]
    public bool IsJobRelevant
    {
        get => isJobRelevant;
        set => SetProperty(ref isJobRelevant, value);
    }

    /// <summary>
    /// Not copied by the copy constructor, so a copy has Guid.Empty here until it is assigned.
    /// </summary>
    [Column, NotNull]
    public Guid JahresabschlussId
    {
        get => jahresabschlussId;
        set => SetProperty(ref jahresabschlussId, value);
    }

    /// <summary>
    /// Nullable foreign key read by the WpDefaultDocument association; null means the association
    /// has no key to join on.
    /// </summary>
    [Column, Nullable]
    public Guid? WpDefaultDocumentId
    {
        get => wpDefaultDocumentId;
        set => SetProperty(ref wpDefaultDocumentId, value);
    }

    [Column, Nullable]
    public bool? IsJobOptional
    {
        get => isJobOptional;
        set => SetProperty(ref isJobOptional, value);
    }

    [Column, NotNull]
    public double SumUsedHours
    {
        get => sumUsedHours;
        set => SetProperty(ref sumUsedHours, value);
    }

    [Column, NotNull]
    public string CommentForUsedHours
    {
        get => commentForUsedHours;
        set => SetProperty(ref commentForUsedHours, value);
    }

    /// <summary>
    /// Not copied by the copy constructor; copies start at position 0.
    /// </summary>
    [Column, NotNull]
    public int Position
    {
        get => position;
        set => SetProperty(ref position, value);
    }

    [Column, Nullable]
    public string FolderName
    {
        get => folderName;
        set => SetProperty(ref folderName, value);
    }

    /// <summary>
    /// Nullable link to another document's Id; the copy constructor leaves it null.
    /// </summary>
    [Column, Nullable]
    public Guid? ParentWpDocumentId
    {
        get => parentWpDocumentId;
        set => SetProperty(ref parentWpDocumentId, value);
    }

    [Column, Nullable]
    public string PrefixFolderNumbering
    {
        get => prefixFolderNumbering;
        set => SetProperty(ref prefixFolderNumbering, value);
    }

    [Column, NotNull]
    public int Mapping
    {
        get => mapping;
        set => SetProperty(ref mapping, value);
    }

    [Column, Nullable]
    public string AccountingNumbering
    {
        get => accountingNumbering;
        set => SetProperty(ref accountingNumbering, value);
    }

    [Column, NotNull]
    public bool IsAccountingRelevant
    {
        get => isAccountingRelevant;
        set => SetProperty(ref isAccountingRelevant, value);
    }

    [Column, NotNull]
    public bool IsVisibleForAccounting
    {
        get => isVisibleForAccounting;
        set => SetProperty(ref isVisibleForAccounting, value);
    }

    [Column, NotNull]
    public int VirtualMapping
    {
        get => virtualMapping;
        set => SetProperty(ref virtualMapping, value);
    }

    [Column, NotNull]
    public bool HideAccounts
    {
        get => hideAccounts;
        set => SetProperty(ref hideAccounts, value);
    }

    [Column, NotNull]
    public bool IsSumDocument
    {
        get => isSumDocument;
        set => SetProperty(ref isSumDocument, value);
    }

    [Column, NotNull]
    public bool IsChangeDocument
    {
        get => isChangeDocument;
        set => SetProperty(ref isChangeDocument, value);
    }

    [Column, NotNull]
    public bool IsBookingValuePositive
    {
        get => isBookingValuePositive;
        set => SetProperty(ref isBookingValuePositive, value);
    }

    /// <summary>
    /// Nullable, so null is stored as NULL in the column instead of a zero amount.
    /// </summary>
    [Column, Nullable]
    public decimal? FixedSum
    {
        get => fixedSum;
        set => SetProperty(ref fixedSum, value);
    }

    [Column, NotNull]
    public bool IsRoundingBlocked
    {
        get => isRoundingBlocked;
        set => SetProperty(ref isRoundingBlocked, value);
    }

    [Column, Nullable]
    public string ContextId
    {
        get => contextId;
        set => SetProperty(ref contextId, value);
    }

    #endregion

    #region Navigation Properties

    /// <summary>
    /// Joins WpDefaultDocumentId to WpDefaultDocument.Id. The setter assigns the field directly
    /// instead of using SetProperty, and setting it does not change WpDefaultDocumentId, so the key
    /// and the reference must be kept in step separately, as the copy constructor does.
    /// </summary>
    [Association(ThisKey = nameof(WpDefaultDocumentId), OtherKey = nameof(Models.Entities.WpDefaultDocument.Id))]
    public WpDefaultDocument WpDefaultDocument
    {
        get => defaultDocument;
        set => defaultDocument = value;
    }

    /// <summary>
    /// Joins this document's Id to AccountToWpDocumentAssignment.WpDocumentId. The setter is a
    /// plain assignment, and neither constructor fills the list, so it stays null until it is
    /// loaded or assigned.
    /// </summary>
    [Association(ThisKey = nameof(Id), OtherKey = nameof(Models.Entities.AccountToWpDocumentAssignment.WpDocumentId))]
    public List<AccountToWpDocumentAssignment> Assignments
    {
        get => assignments;
        set => assignments = value;
    }

    #endregion
}
