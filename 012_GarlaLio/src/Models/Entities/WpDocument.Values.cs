/*
 * Loads a document's values and child documents from the database on first read, each through its
 * own short-lived connection, and caches them. Later reads return the cached lists.
 * GetWpDocumentValue looks up a value by persistence id in the cached list and can add a new one,
 * without saving it. The relevance setters change IsJobRelevant on this document or on every
 * document up the parent chain.
 */
using LinqToDB;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities;

public partial class WpDocument : Entity, IWpTreeItem
{
    public List<WpDocumentValue> WpDocumentValues
    {
        get
        {
            // The query runs only while the cache is null, so assigning null through the setter
            // makes the next read load the values again.
            if (documentValuesCache == null)
            {
                using var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
                documentValuesCache = db.WpDocumentValues
                    .Where(item => item.WpDocumentId == Id)
                    .ToList();
            }
            return documentValuesCache;
        }
        set => documentValuesCache = value;
    }

    /// <summary>
    /// True while a value of this document still waits for confirmation (NeedsConfirmation).
    /// </summary>
    public bool HasPendingState => WpDocumentValues.Any(v => v.NeedsConfirmation);


    public static WpDocumentValue? GetWpDocumentValue(WpDocument wpDocument, string persistenceId, bool create)
    {
        // Only the first value with a matching id is returned. Without a match and with create
        // false, the method returns null.
        var value = wpDocument.WpDocumentValues.FirstOrDefault(c => c.PersistenceId == persistenceId);
        if (value == null && create)
        {
            value = new();
            wpDocument.WpDocumentValues.Add(value);
        }
        // Both keys are written to found and new values alike, so any value returned belongs to
        // this document.
        if (value != null)
        {
            value.WpDocumentId = wpDocument.Id;
            value.PersistenceId = persistenceId;
        }
        return value;
    }


    public List<WpDocument> WpDocuments
    {
        get
        {
            if (childDocuments == null)
            {
                using var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
                // LoadWith fills each child's WpDefaultDocument in the same query.
                childDocuments = db.WpDocuments
                    .LoadWith(item => item.WpDefaultDocument)
                    .Where(item => item.ParentWpDocumentId == Id)
                    .ToList();
            }
            return childDocuments;
        }
        set => childDocuments = value;
    }

    private bool MatchesDefaultDocument(WpDefaultDocument wpDefaultDocument)
    {
        var referencedPartner = wpDefaultDocument.Id;
        var documentsPartner = WpDefaultDocumentId;
        // A document without WpDefaultDocumentId never matches.
        if (documentsPartner == null) return false;
        // For example, an Id of 5 and a WpDefaultDocumentId of 5 give true.
        return referencedPartner.Equals(documentsPartner.Value);
    }
    private bool HasFormalfeld(WpFormalfeld wpFormalfeld)
    {
        return wpFormalfeld.WpDocumentId.Equals(Id);
    }
    private bool MatchesFormalfeld(WpFormalfeld wpFormalfeld)
    {
        return wpFormalfeld.WpDocumentId.Equals(Id);
    }

    public void SetIsNotRelevant(bool isNotRelevant)
    {
        // The flag is stored inverted: SetIsNotRelevant(true) leaves IsJobRelevant false.
        IsJobRelevant = !isNotRelevant;
    }

    /// <summary>
    /// The documents above this one take the same relevance.
    /// </summary>
    public void SetIsNotRelevantParentFolders(bool isNotRelevant)
    {
        // The walk ends at the first missing parent and leaves this document's own flag unchanged.
        for (var parent = ParentWpDocument; parent != null; parent = parent.ParentWpDocument)
        {
            parent.SetIsNotRelevant(isNotRelevant);
        }
    }

    public void SetIsVisible(bool isVisible)
    {
        IsVisible = isVisible;
    }
}
